// Stand-in for Android.OS: only what MelvoNia calls.
namespace Android.OS
{
	public class Bundle
	{
	}
}
