// Stand-in for the Android system resources: only what MelvoNia calls.
namespace Android
{
	public class Resource
	{
		public class Integer
		{
			public const int ConfigLongAnimTime = 17694722;
		}
	}
}
