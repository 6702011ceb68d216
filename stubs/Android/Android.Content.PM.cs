// Stand-in for Android.Content.PM: only what MelvoNia calls.
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Landscape = 0
	}
}
