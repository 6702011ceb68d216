/*
 * Drives the contact panel and the barcode scanner through taps on a launched phone and checks
 * what leaves the app: the intents started, the contact rows written and the analytics hits. The
 * camera's answer is set per test through the static hook on the scanner.
 */
using System.Linq;
using Android.Views;
using Android.Webkit;
using Xunit;
using ZXing.Mobile;

namespace MelvoNia.Tests
{
	public class ContactAndScannerTests
	{
		[Fact]
		public void ContactUsCallsDirectsAddsTheContactAndEmails ()
		{
			var phone = Device.Launch ();

			phone.Do ("tap btnContact");
			foreach (var button in new[] { "Normal", "Email", "Map", "Desk" })
				phone.Do ("tap buttonContact" + button);

			Assert.True (phone.View<View> ("contactLayout").IsShown);
			Assert.Equal (new[] {
				"Intent { act=android.intent.action.VIEW dat=tel:1-800-555-0142 }",
				"Intent { act=android.intent.action.VIEW dat=geo:0,0?q=100%20Trailhead%20Way%2C%20Springfield%2C%20IL%2062701 }",
				"Intent { act=android.intent.action.SEND typ=message/rfc822 android.intent.extra.EMAIL=csretail@trailhead.example android.intent.extra.SUBJECT=Trailhead Outfitters Customer Service }"
			}, phone.App.StartedIntents.Select (i => i.ToString ()));
			var rows = phone.App.ContentResolver.Rows;
			Assert.Equal (3, rows.Count);
			// Row 1 carries the names and row 2 the work number, and both point at raw contact 1,
			// so the whole entry is tied to a single raw contact.
			Assert.Equal ((1L, "Customer Service", "Trailhead Outfitters"), ((long)rows [1].Values ["raw_contact_id"], rows [1].Values ["data3"], rows [1].Values ["data2"]));
			Assert.Equal ((1L, "1-800-555-0142", "Work"), ((long)rows [2].Values ["raw_contact_id"], rows [2].Values ["data1"], rows [2].Values ["data3"]));
			// The first two hits are skipped, and the remaining four must follow the order of the
			// four contact-button taps.
			Assert.Equal (new[] { "Customer Service", "Directions", "Contact", "Email" }, phone.Tracker.Hits.Skip (2).Select (h => h ["&ea"]));
		}

		[Fact]
		public void CallPhoneDialsTheNumber ()
		{
			var phone = Device.Launch ();

			((MainActivity)phone.App).CallPhone ("555-0199");

			Assert.Equal ("tel:555-0199", phone.App.StartedIntents.Single ().Data.ToString ());
		}

		[Theory]
		[InlineData ("http://m.melvonia.com/item/7", "http://m.melvonia.com/item/7")]
		[InlineData ("https://m.melvonia.com/item/7", "https://m.melvonia.com/item/7")]
		[InlineData ("0123 45/6", "http://www.melvonia.com/app/v1.0/skudetail.cfm?upc=0123%2045%2F6")]
		public void ScannedCodeOpensInTheWebView (string code, string url)
		{
			var phone = Device.Launch ();
			// The hook is static and shared by every phone, so each scanner test sets its own;
			// Device.cs turns off parallel runs, which keeps tests from overwriting it mid-run.
			MobileBarcodeScanner.Camera = scanner => code;

			phone.Do ("tap btnScanner");

			Assert.Equal (url, phone.View<WebView> ("webView1").Url);
			Assert.False (phone.View<View> ("homeButtons").IsShown);
		}

		[Fact]
		public void CancelledScanChangesNothing ()
		{
			var phone = Device.Launch ();
			// An empty answer makes the stub scanner return a null result, which stands for a
			// cancelled scan.
			MobileBarcodeScanner.Camera = scanner => "";

			phone.Do ("tap btnScanner");

			Assert.True (phone.View<View> ("homeButtons").IsShown);
			Assert.False (phone.View<View> ("wvWebView").IsShown);
		}
	}
}
