// Stand-in for Android.Net: only what MelvoNia calls.
using System.Text;

namespace Android.Net
{
	public class Uri
	{
		readonly string uriString;

		Uri (string uriString)
		{
			this.uriString = uriString;
		}

		public string LastPathSegment {
			// Takes all after the last slash, query and fragment included, unlike Android's parsed
			// path.
			get { return uriString.Substring (uriString.LastIndexOf ('/') + 1); }
		}

		public static Uri Parse (string uriString)
		{
			return new Uri (uriString);
		}

		public static string Encode (string s)
		{
			var encoded = new StringBuilder ();
			foreach (byte b in Encoding.UTF8.GetBytes (s))
				encoded.Append (char.IsAsciiLetterOrDigit ((char)b) || "_-!.~'()*".IndexOf ((char)b) >= 0 ? ((char)b).ToString () : "%" + b.ToString ("X2"));
			return encoded.ToString ();
		}

		public override string ToString ()
		{
			return uriString;
		}
	}
}
