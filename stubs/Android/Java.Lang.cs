// Stand-in for Java.Lang of the Android API: only what MelvoNia calls.
namespace Java.Lang
{
	public class Object
	{
	}

	public class Integer : Object
	{
		readonly int value;

		Integer (int value)
		{
			this.value = value;
		}

		public static Integer ValueOf (int value)
		{
			return new Integer (value);
		}

		public override string ToString ()
		{
			return value.ToString ();
		}
	}
}
