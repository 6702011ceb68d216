// Stand-in for Android.Graphics.Drawables: nothing is rendered off a device.
namespace Android.Graphics.Drawables
{
	public class GradientDrawable
	{
		public enum Orientation
		{
			RightLeft
		}

		/// <summary>
		/// The orientation and colors are dropped.
		/// </summary>
		public GradientDrawable (Orientation orientation, int[] colors)
		{
		}

		public Rect Bounds { get; private set; } = new Rect (0, 0, 0, 0);

		public void SetBounds (int left, int top, int right, int bottom)
		{
			Bounds = new Rect (left, top, right, bottom);
		}

		public void Draw (Canvas canvas)
		{
		}
	}
}
