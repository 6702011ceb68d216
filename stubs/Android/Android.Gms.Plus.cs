// Stand-in for Android.Gms.Plus, which MelvoNia only names in a using.
namespace Android.Gms.Plus
{
	internal class Placeholder
	{
	}
}
