/*
 * Checks how back behaves across panels: inside the web view it walks the page history, from a
 * Good Sam page it returns to the Good Sam panel, and on the home screen it finishes the activity.
 */
using Android.Views;
using Android.Webkit;
using Xunit;

namespace MelvoNia.Tests
{
	public class WebAndBackTests
	{
		[Fact]
		public void FollowedLinkStaysInTheWebViewAndBackWalksItsHistory ()
		{
			var phone = Device.Launch ();
			var web = phone.View<WebView> ("webView1");

			phone.Do ("tap btnRVSales");
			Assert.True (web.IsShown);
			Assert.False (phone.View<View> ("homeButtons").IsShown);
			phone.Do ("link http://m.melvonia.com/rvsales/42");
			Assert.Equal ("http://m.melvonia.com/rvsales/42", web.Url);

			// Back first steps back to the page that was first loaded, and only a second back
			// leaves the web view for home.
			phone.Do ("back");
			Assert.Equal (new Globals ().RvSalesUrl, web.Url);
			phone.Do ("back");
			Assert.False (web.IsShown);
			Assert.True (phone.View<View> ("homeButtons").IsShown);
		}

		[Fact]
		public void BackFromAGoodSamPageReturnsToThePanelThenHome ()
		{
			var phone = Device.Launch ();
			var glob = new Globals ();
			var pages = new[] {
				("btnGoodSamClub", glob.GoodSamClubUrl), ("btnRoadside", glob.GSRoadsideUrl), ("btnTravelAssist", glob.GSTravelAssistUrl),
				("btnExtendedServicePlan", glob.GSESPUrl), ("btnInsurance", glob.GSInsuranceUrl), ("btnGoodSamVisa", glob.GSVisaUrl)
			};

			phone.Do ("tap btnGoodSam");
			// Every Good Sam page must return to the panel on back, and only the back after the
			// loop reaches home.
			foreach (var (button, url) in pages) {
				phone.Do ("tap " + button);
				Assert.Equal (url, phone.View<WebView> ("webView1").Url);
				Assert.False (phone.View<View> ("goodSamLayout").IsShown);
				phone.Do ("back");
				Assert.True (phone.View<View> ("goodSamLayout").IsShown, button);
			}
			phone.Do ("back");
			Assert.True (phone.View<View> ("homeButtons").IsShown);
			Assert.False (phone.View<View> ("goodSamLayout").IsShown);
		}

		[Fact]
		public void BackOnTheHomeScreenFinishesTheActivity ()
		{
			var phone = Device.Launch ();

			// With nothing left to go back to on the home screen, back ends the activity.
			phone.Do ("back");

			Assert.True (phone.App.IsFinishing);
		}
	}
}
