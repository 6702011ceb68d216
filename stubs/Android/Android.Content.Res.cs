// Stand-in for Android.Content.Res: the app's resources are its Resource class; the system's, its integers.
using System;
using System.Linq;
using Android.Util;
using Android.Views;

namespace Android.Content.Res
{
	public class Resources
	{
		readonly Type r;

		public Resources (Type r)
		{
			this.r = r;
		}

		public DisplayMetrics DisplayMetrics {
			get {
				var metrics = new DisplayMetrics ();
				new Display ().GetMetrics (metrics);
				return metrics;
			}
		}

		public int GetInteger (int id)
		{
			// Only the long animation time is known; any other id throws ArgumentException, where
			// Android throws Resources.NotFoundException.
			if (id != Android.Resource.Integer.ConfigLongAnimTime)
				throw new ArgumentException ("no integer resource " + id);
			return 500;
		}

		public int GetIdentifier (string name, string defType, string defPackage)
		{
			var field = r.GetNestedType (char.ToUpper (defType [0]) + defType.Substring (1))?.GetField (name);
			return field == null ? 0 : (int)field.GetValue (null);
		}

		public string GetResourceEntryName (int resid)
		{
			return r.GetNestedTypes ().SelectMany (t => t.GetFields ()).First (f => (int)f.GetValue (null) == resid).Name;
		}
	}
}
