// Stand-in for Com.Google.Zxing.Client.Android, which MelvoNia only names in a using.
namespace Com.Google.Zxing.Client.Android
{
	internal class Placeholder
	{
	}
}
