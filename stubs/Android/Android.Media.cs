// Stand-in for Android.Media, which MelvoNia only names in a using.
namespace Android.Media
{
	internal class Placeholder
	{
	}
}
