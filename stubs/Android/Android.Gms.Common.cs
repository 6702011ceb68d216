// Stand-in for Android.Gms.Common, which MelvoNia only names in a using.
namespace Android.Gms.Common
{
	internal class Placeholder
	{
	}
}
