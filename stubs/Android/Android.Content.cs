// Stand-in for Android.Content: the host keeps the intents started and the contacts provider's rows.
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Views;
using Uri = Android.Net.Uri;

namespace Android.Content
{
	public class Context
	{
		public const string WindowService = "window";

		public readonly List<Intent> StartedIntents = new List<Intent> ();

		public Resources Resources {
			get { return new Resources (GetType ().Assembly.GetType (GetType ().Namespace + ".Resource")); }
		}

		public ContentResolver ContentResolver { get; } = new ContentResolver ();

		public Java.Lang.Object GetSystemService (string name)
		{
			// Only the window service is known; every other name gives null.
			return name == WindowService ? new WindowManager () : null;
		}

		public void StartActivity (Intent intent)
		{
			// Only records the intent; nothing is launched, and no ActivityNotFoundException comes
			// when no app can take it, unlike Android.
			StartedIntents.Add (intent);
		}
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";

		public readonly Dictionary<string, object> Extras = new Dictionary<string, object> ();

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Uri uri) : this (action)
		{
			Data = uri;
		}

		public string Action { get; }
		public Uri Data { get; }
		public string Type { get; private set; }

		public Intent PutExtra (string name, object value)
		{
			Extras [name] = value;
			return this;
		}

		public Intent SetType (string type)
		{
			Type = type;
			return this;
		}

		public override string ToString ()
		{
			return "Intent { act=" + Action + (Data == null ? "" : " dat=" + Data) + (Type == null ? "" : " typ=" + Type)
				+ string.Concat (Extras.Select (e => " " + e.Key + "=" + (e.Value is string[] values ? string.Join (",", values) : e.Value))) + " }";
		}
	}

	public class ContentResolver
	{
		public readonly List<(Uri Table, Dictionary<string, object> Values)> Rows = new List<(Uri, Dictionary<string, object>)> ();

		public ContentProviderResult[] ApplyBatch (string authority, IList<ContentProviderOperation> operations)
		{
			var results = new ContentProviderResult [operations.Count];
			for (int i = 0; i < results.Length; i++)
				results [i] = operations [i].Apply (this, results);
			return results;
		}
	}

	public class ContentProviderResult
	{
		public readonly Uri Uri;

		public ContentProviderResult (Uri uri)
		{
			Uri = uri;
		}
	}

	public class ContentProviderOperation
	{
		readonly Uri uri;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		readonly Dictionary<string, int> backReferences = new Dictionary<string, int> ();

		ContentProviderOperation (Uri uri)
		{
			this.uri = uri;
		}

		public static Builder NewInsert (Uri uri)
		{
			return new Builder (new ContentProviderOperation (uri));
		}

		internal ContentProviderResult Apply (ContentResolver resolver, ContentProviderResult[] backRefs)
		{
			var row = new Dictionary<string, object> (values);
			foreach (var reference in backReferences)
				row [reference.Key] = long.Parse (backRefs [reference.Value].Uri.LastPathSegment);
			resolver.Rows.Add ((uri, row));
			// Row ids count rows over all tables in Rows, not per table as a provider's own ids
			// do.
			return new ContentProviderResult (Uri.Parse (uri + "/" + resolver.Rows.Count));
		}

		public class Builder
		{
			readonly ContentProviderOperation operation;

			internal Builder (ContentProviderOperation operation)
			{
				this.operation = operation;
			}

			public Builder WithValue (string key, object value)
			{
				operation.values [key] = value;
				return this;
			}

			public Builder WithValueBackReference (string key, int previousResult)
			{
				operation.backReferences [key] = previousResult;
				return this;
			}

			public ContentProviderOperation Build ()
			{
				return operation;
			}
		}
	}
}
