/*
 * Checks the first screen after launch and the fly-out menu: panel visibility, the home-button
 * layout, opening and closing the menu by header taps and by swipes, and menu entries that act
 * like home buttons.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Xunit;

namespace MelvoNia.Tests
{
	public class StartAndMenuTests
	{
		[Fact]
		public void StartShowsTheHomeButtonsLaidOutFromTheDisplayWidth ()
		{
			var phone = Device.Launch ();

			Assert.True (phone.View<View> ("homeButtons").IsShown);
			foreach (var panel in new[] { "goodSamLayout", "contactLayout", "StoresMap", "StoreDetail", "wvWebView" })
				Assert.False (phone.View<View> (panel).IsShown, panel);
			var shop = phone.View<ImageButton> ("btnShop");
			var stores = phone.View<ImageButton> ("btnStores");
			// With buttons 512 wide and an 80 margin, the second column starts at 80 + 512 + 80 =
			// 672, and each button's Y matches its X.
			Assert.Equal ((512, 80f, 80f), (shop.Width, shop.GetX (), shop.GetY ()));
			Assert.Equal ((512, 672f, 672f), (stores.Width, stores.GetX (), stores.GetY ()));
			Assert.Equal (512, phone.View<ImageButton> ("btnGoodSamVisa").Width);
			Assert.Equal ("Home", phone.Tracker.Hits.Single () ["&cd"]);
		}

		[Fact]
		public void HeaderViewTapsAndBezelSwipesOpenAndCloseTheMenu ()
		{
			var phone = Device.Launch ();
			var menu = phone.View<FlyOutContainer> ("FlyOutContainer");
			var content = phone.View<View> ("cphContent");

			phone.Do ("tap HeaderView");
			// An open menu shifts the content 500 to the right, and a closed menu leaves it at 0.
			Assert.Equal ((true, 500), (menu.Opened, content.Left));
			phone.Do ("tap HeaderView");
			Assert.Equal ((false, 0), (menu.Opened, content.Left));
			// A swipe that starts at x=10, near the left edge, opens the menu, and swiping back
			// from 700 to 10 closes it again.
			phone.Do ("swipe 10 700");
			Assert.Equal ((true, 500), (menu.Opened, content.Left));
			phone.Do ("swipe 700 10");
			Assert.Equal ((false, 0), (menu.Opened, content.Left));
		}

		[Fact]
		public void SwipeStartingOutsideTheBezelLeavesTheMenuClosed ()
		{
			var phone = Device.Launch ();

			// The same kind of drag started at x=200 must leave the menu closed.
			phone.Do ("swipe 200 900");

			Assert.Equal (0, phone.View<View> ("cphContent").Left);
			Assert.False (phone.View<FlyOutContainer> ("FlyOutContainer").Opened);
		}

		[Fact]
		public void MenuEntriesDoWhatTheHomeButtonsDo ()
		{
			var phone = Device.Launch ();

			phone.Do ("tap HeaderView");
			phone.Do ("tap HeaderViewShop");
			// A fresh Globals instance gives the expected shop address, and choosing an entry also
			// closes the menu.
			Assert.Equal (new Globals ().ShopUrl, phone.View<Android.Webkit.WebView> ("webView1").Url);
			Assert.False (phone.View<FlyOutContainer> ("FlyOutContainer").Opened);

			phone.Do ("tap HeaderView");
			phone.Do ("tap HeaderViewHome");
			Assert.True (phone.View<View> ("homeButtons").IsShown);
			Assert.False (phone.View<View> ("wvWebView").IsShown);
			Assert.Equal ("Home View", phone.Tracker.Hits.Last () ["&cd"]);
		}
	}
}
