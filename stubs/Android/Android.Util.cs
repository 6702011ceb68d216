// Stand-in for Android.Util: only what MelvoNia calls.
namespace Android.Util
{
	public interface IAttributeSet
	{
	}

	public class DisplayMetrics
	{
		public float Density { get; set; }
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
	}
}
