// Stand-in for Com.Google.Zxing, which MelvoNia only names in a using.
namespace Com.Google.Zxing
{
	internal class Placeholder
	{
	}
}
