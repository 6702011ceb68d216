// Stand-in for Google Play services' Analytics: the tracker keeps the hits that it is sent.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Analytics
{
	public class GoogleAnalytics
	{
		public static GoogleAnalytics GetInstance (Context context)
		{
			// Each call gives a new instance, where the real library keeps one per application.
			return new GoogleAnalytics ();
		}

		public Tracker NewTracker (string trackingId)
		{
			return new Tracker (trackingId);
		}
	}

	public class Tracker
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string> ();

		public readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>> ();

		internal Tracker (string trackingId)
		{
			fields ["&tid"] = trackingId;
		}

		public void SetScreenName (string screenName)
		{
			fields ["&cd"] = screenName;
		}

		public void Send (IDictionary<string, string> hit)
		{
			var sent = new Dictionary<string, string> (fields);
			foreach (var parameter in hit)
				sent [parameter.Key] = parameter.Value;
			// Hits are only kept in Hits; nothing is sent anywhere.
			Hits.Add (sent);
		}
	}

	public class HitBuilders
	{
		public class ScreenViewBuilder
		{
			public IDictionary<string, string> Build ()
			{
				return new Dictionary<string, string> { ["&t"] = "screenview" };
			}
		}

		public class EventBuilder
		{
			readonly Dictionary<string, string> hit = new Dictionary<string, string> { ["&t"] = "event" };

			public EventBuilder (string category, string action)
			{
				hit ["&ec"] = category;
				hit ["&ea"] = action;
			}

			public EventBuilder SetLabel (string label)
			{
				hit ["&el"] = label;
				return this;
			}

			public IDictionary<string, string> Build ()
			{
				return new Dictionary<string, string> (hit);
			}
		}
	}
}
