// Stand-in for Android.Runtime: only what MelvoNia calls.
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Parameter)]
	public class GeneratedEnumAttribute : Attribute
	{
	}

	public static class Extensions
	{
		public static T JavaCast<T> (this Java.Lang.Object instance)
		{
			return (T)(object)instance;
		}
	}
}
