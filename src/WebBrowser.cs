/*
 * Keeps navigation inside the WebView by loading each requested URL into the same view and
 * reporting it as handled.
 */
using Android.App;
using Android.Content;
using Android.Webkit;

namespace MelvoNia
{
	public class WebBrowser : WebViewClient
	{
		public WebBrowser ()
		{
		}
		public override bool ShouldOverrideUrlLoading (WebView view, string url)
		{
			view.LoadUrl (url);
			return true;
		}
	}	
}
