// Stand-in for Android.Webkit: the web view keeps its URL and history; a followed link asks its client first.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebView : View
	{
		readonly List<string> history = new List<string> ();
		int current = -1;
		WebViewClient client;

		public WebView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public WebSettings Settings { get; } = new WebSettings ();

		public string Url {
			get { return current < 0 ? null : history [current]; }
		}

		public void SetWebViewClient (WebViewClient client)
		{
			this.client = client;
		}

		/// <summary>
		/// Loads nothing; the URL only enters history, dropping any forward entries.
		/// </summary>
		public void LoadUrl (string url)
		{
			history.RemoveRange (current + 1, history.Count - current - 1);
			history.Add (url);
			current++;
		}

		public void FollowLink (string url)
		{
			if (client == null || !client.ShouldOverrideUrlLoading (this, url))
				LoadUrl (url);
		}

		public bool CanGoBack ()
		{
			return current > 0;
		}

		public void GoBack ()
		{
			if (CanGoBack ())
				current--;
		}

		public void ClearHistory ()
		{
			if (current >= 0) {
				history.RemoveRange (current + 1, history.Count - current - 1);
				history.RemoveRange (0, current);
				current = 0;
			}
		}

		/// <summary>
		/// Leaves the page and history as they are; Android blanks what is shown.
		/// </summary>
		public void ClearView ()
		{
		}

		public WebBackForwardList CopyBackForwardList ()
		{
			return new WebBackForwardList (history.ConvertAll (url => new WebHistoryItem (url)), current);
		}
	}

	public class WebViewClient
	{
		public virtual bool ShouldOverrideUrlLoading (WebView view, string url)
		{
			return false;
		}
	}

	public class WebSettings
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebBackForwardList
	{
		readonly List<WebHistoryItem> items;

		internal WebBackForwardList (List<WebHistoryItem> items, int currentIndex)
		{
			this.items = items;
			CurrentIndex = currentIndex;
		}

		public int CurrentIndex { get; }

		public WebHistoryItem GetItemAtIndex (int index)
		{
			return items [index];
		}
	}

	public class WebHistoryItem
	{
		internal WebHistoryItem (string url)
		{
			Url = url;
		}

		public string Url { get; }
	}
}
