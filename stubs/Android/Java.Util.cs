// Stand-in for Java.Util, which MelvoNia only names in a using.
namespace Java.Util
{
	internal class Placeholder
	{
	}
}
