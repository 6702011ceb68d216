/*
 * Converts density-independent units to whole pixels for the display that the context's window
 * manager reports, refilling one shared metrics object on each call.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace MelvoNia
{
    internal static class DensityExtensions
    {
        private static readonly DisplayMetrics displayMetrics = new DisplayMetrics();
        
		public static int ToPixels (this Context ctx, int dp)
        {
            IWindowManager windowManager = ctx.GetSystemService (Context.WindowService).JavaCast<IWindowManager> ();
            windowManager.DefaultDisplay.GetMetrics (displayMetrics);
            var scale = displayMetrics.Density;
            // Adding 0.5 before the cast rounds to the nearest pixel: 30 dp at density 1.33 gives
            // 39.9 + 0.5 = 40.4, so 40.
            return (int)(dp * scale + 0.5f);
        }
    }
}
