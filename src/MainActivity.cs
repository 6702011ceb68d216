/*
 * Builds and runs the app's landscape home screen, a two-panel grid of image buttons. Each button
 * is wired to a handler that logs an analytics screen view, resets the fly-out container's views
 * and either opens a native view or loads a web page in it. OnCreate must run first: it creates
 * the tracker, inflates the layout, looks up every view, sizes and places the buttons from the
 * screen width, and attaches all click handlers. The store-contact buttons read the store detail
 * text views on each click and hand that text to the dialer, maps, e-mail or the contacts
 * provider. OnKeyDown makes the Back key close whichever view is open before it finishes the
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Util;
using Android.Provider;
using Java.Util;
using Java.Lang;
using Android.Media;
using Android.Net;
using Android.Gms.Analytics;

using ZXing.Mobile;
using ZXing;

namespace MelvoNia
{
	[Activity(ScreenOrientation=ScreenOrientation.Landscape, MainLauncher = true, Icon = "@drawable/icon", Theme="@android:style/Theme.NoTitleBar")]	

	public class MainActivity : Activity
	{
		/// <summary>
		/// Holds the container that every navigation path goes through; OnCreate assigns it, so
		/// handlers and OnKeyDown depend on OnCreate having run.
		/// </summary>
		private FlyOutContainer menu;
		static readonly LatLng[] LocationForCustomIconMarkers = new[] { new LatLng (40.741773, -74.004986), new LatLng (41.051696, -73.545667), new LatLng (41.311197, -72.902646)};
		private MapFragment _mapFragment;

		/// <summary>
		/// One tracker instance for the whole activity, created in OnCreate and also handed to the
		/// menu container so both log to it.
		/// </summary>
		Tracker _tracker;

		/// <summary>
		/// Supplies the server name, app version and page URLs that the handlers pass to ShowURL.
		/// </summary>
		private Globals _glob = new Globals();

		public MainActivity ()
		{
		}

		private void HandleScanResult(ZXing.Result result)
		{
			if (result != null && !string.IsNullOrEmpty(result.Text))
			{
				if (result.Text.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || result.Text.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					menu.ShowURL( result.Text );
				}
				else
				{
					menu.ShowURL("http://"+_glob.Server+"/app/"+_glob.Version+"/skudetail.cfm?upc="+Android.Net.Uri.Encode(result.Text));
				}
			}

		}
		/// <summary>
		/// Async void so it can serve directly as a Click handler; the UI thread is released while
		/// the camera scanner is open.
		/// </summary>
		private async void btnScanner_TouchUpInside(object sender, EventArgs e)
		{
			var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);
			scanner.UseCustomOverlay = false;
			scanner.TopText = "Hold the camera up to the barcode\nAbout 6 inches away";
			scanner.BottomText = "Wait for the barcode to automatically scan!";
			// Resumes once the scanner closes; the result may be null, which HandleScanResult
			// checks.
			var result = await scanner.Scan();
			HandleScanResult(result);
		}

		protected override void OnStart()
		{
			base.OnStart();
		}
		
		protected override void OnStop()
		{
			base.OnStop();
		}
		
		/// <summary>
		/// The order matters: the layout must be set before any FindViewById, and the tracker must
		/// exist before it is given to the menu or used by any click lambda.
		/// </summary>
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// Logs the initial "Home" screen view as soon as the activity is created.
			_tracker = GoogleAnalytics.GetInstance(this).NewTracker("UA-XXXXXXXX-X");
			//track the home screen
			_tracker.SetScreenName("Home");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());

			// Inflates a single layout that holds the menu grid, map, contact and detail views, so
			// every later lookup searches this one tree.
			SetContentView (Resource.Layout.st_splash);
			
			menu = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
			// Starts with every sub-view closed so the home grid shows first.
			menu.CloseViews(false);
			//track the menu click
			menu._tracker = _tracker;
			
			View headerView = FindViewById<View>(Resource.Id.HeaderView);
			// Tapping the header toggles the fly-out between open and closed.
			headerView.Click += (sender, e) => 
			{ 
				menu.SetOpened(!menu.Opened,true); 
			};
			
			ImageButton btnShop = FindViewById<ImageButton>(Resource.Id.btnShop);
			ImageButton btnGoodSam = FindViewById<ImageButton>(Resource.Id.btnGoodSam);
			ImageButton btnRVSales = FindViewById<ImageButton>(Resource.Id.btnRVSales);
			ImageButton btnStores = FindViewById<ImageButton>(Resource.Id.btnStores);
			ImageButton btnCurrAds = FindViewById<ImageButton>(Resource.Id.btnCurAds);
			ImageButton btnContact = FindViewById<ImageButton>(Resource.Id.btnContact);
			ImageButton btnScanner = FindViewById<ImageButton>(Resource.Id.btnScanner);

			// The map fragment and menu are handed to Stores, which takes over the store map from
			// here.
			_mapFragment = FragmentManager.FindFragmentById(Resource.Id.map) as MapFragment;
			Stores stores = new Stores();
			stores.Init(_mapFragment, menu);
			
			ImageButton btnGoodSamClub = FindViewById<ImageButton>(Resource.Id.btnGoodSamClub);
			ImageButton btnRoadside = FindViewById<ImageButton>(Resource.Id.btnRoadside);
			ImageButton btnTravelAssist = FindViewById<ImageButton>(Resource.Id.btnTravelAssist);
			ImageButton btnExtendedServicePlan = FindViewById<ImageButton>(Resource.Id.btnExtendedServicePlan);
			ImageButton btnVehicleInsurancePlan = FindViewById<ImageButton>(Resource.Id.btnInsurance);
			ImageButton btnGoodSamVisa = FindViewById<ImageButton>(Resource.Id.btnGoodSamVisa);
			
			DisplayMetrics metrics = Resources.DisplayMetrics;
			int devWidth = metrics.WidthPixels;
			  
			// Each menu image is 40% of the screen width, a square. Example at 1280 px: (1280 -
			// 256) / 2 = 512 px.
			int intMenuImgWidth = System.Convert.ToInt32((devWidth-devWidth*0.2)/2);
			  
			// The gap is a sixteenth of the width, used both horizontally and vertically. At 1280
			// px: 320 / 4 = 80 px, so currentX and currentY both start at 80.
			float bWidth = (float)(devWidth*0.25)/4;
			float bHeight = bWidth;
			  
			float currentX = bWidth;
			float currentY = bHeight;
			
			RelativeLayout panelGoodSam = FindViewById<RelativeLayout>(Resource.Id.panel_goodsam);
			// Double the screen width gives room for the scanner button, which is placed one full
			// screen width to the right.
			panelGoodSam.SetMinimumWidth(devWidth*2);
			  
			// A single LayoutParams instance is assigned to every button below, so changing its
			// size later resizes all of them together.
			ViewGroup.LayoutParams lpView = btnGoodSamClub.LayoutParameters;
			lpView.Width = intMenuImgWidth;
			lpView.Height = intMenuImgWidth;
			  
			btnGoodSamClub.LayoutParameters = lpView;
			btnRoadside.LayoutParameters = lpView;
			btnTravelAssist.LayoutParameters = lpView;

			btnExtendedServicePlan.LayoutParameters = lpView;
			  
			btnVehicleInsurancePlan.LayoutParameters = lpView;
			  
			btnGoodSamVisa.LayoutParameters = lpView;
			
			btnShop.LayoutParameters = lpView;
			
			btnGoodSam.LayoutParameters = lpView;
			btnRVSales.LayoutParameters = lpView;
			btnStores.LayoutParameters = lpView;
			btnCurrAds.LayoutParameters = lpView;
			btnContact.LayoutParameters = lpView;
			btnScanner.LayoutParameters = lpView;

			// Two columns at x = gap and x = 2·gap + image. At 1280 px these are 80 and 160 + 512
			// = 672. The main-grid and second-panel buttons are given identical coordinates pair
			// by pair.
			btnShop.SetX(currentX);
			btnShop.SetY(currentY);

			btnGoodSamClub.SetX(currentX);
			btnGoodSamClub.SetY(currentY);


			// The right column starts after the left gap, one image and a second gap.
			btnRVSales.SetX((currentX*2)+intMenuImgWidth);
			btnRVSales.SetY(currentY);
			
			btnRoadside.SetX((currentX*2)+intMenuImgWidth);
			btnRoadside.SetY(currentY);
			  
			// Each new row goes down by one image plus one gap. At 1280 px the rows fall at y =
			// 80, 672 and 1264.
			currentY = currentY+intMenuImgWidth+bHeight;
			  
			btnCurrAds.SetX(currentX);
			btnCurrAds.SetY(currentY);

			btnTravelAssist.SetX(currentX);
			btnTravelAssist.SetY(currentY);

			btnStores.SetX((currentX*2)+intMenuImgWidth);
			btnStores.SetY(currentY);

			btnExtendedServicePlan.SetX((currentX*2)+intMenuImgWidth);
			btnExtendedServicePlan.SetY(currentY);
			  
			currentY = currentY+intMenuImgWidth+bHeight;
			  
			btnGoodSam.SetX(currentX);
			btnGoodSam.SetY(currentY);

			btnGoodSamVisa.SetX(currentX);
			btnGoodSamVisa.SetY(currentY);
			
			btnContact.SetX((currentX*2)+intMenuImgWidth);
			btnContact.SetY(currentY);

			btnVehicleInsurancePlan.SetX((currentX*2)+intMenuImgWidth);
			btnVehicleInsurancePlan.SetY(currentY);
			  
			currentY = bHeight;
			// Moves back to the top row and past one full screen width. At 1280 px the scanner
			// lands at x = 1360, y = 80.
			currentX = (devWidth+bWidth); 
			  
			btnScanner.SetX(currentX);
			btnScanner.SetY(currentY);
			
			View headerViewHome = FindViewById<View>(Resource.Id.HeaderViewHome);
			View headerViewShop = FindViewById<View>(Resource.Id.HeaderViewShop);
			View headerViewRVSales = FindViewById<View>(Resource.Id.HeaderViewRVSales);
			View headerViewStores = FindViewById<View>(Resource.Id.HeaderViewStores);
			View headerViewCurrentAd = FindViewById<View>(Resource.Id.HeaderViewCurrentAd);
			View headerViewGoodSam = FindViewById<View>(Resource.Id.HeaderViewGoodSam);
			View headerViewContactUs = FindViewById<View>(Resource.Id.HeaderViewContactUs);
			View headerViewScanner = FindViewById<View>(Resource.Id.HeaderViewScanner);
			
			// The header items reuse the same handlers as the grid buttons, so both routes log the
			// same screen views and open the same views.
			headerViewHome.Click += GoHome;
			headerViewShop.Click += ShopClick;
			headerViewRVSales.Click += RVSalesClick;
			headerViewStores.Click += StoresClick;
			headerViewCurrentAd.Click += CurrentAdClick;
			headerViewGoodSam.Click += GoodSamClick;
			headerViewContactUs.Click += ContactUsClick;
			headerViewScanner.Click += btnScanner_TouchUpInside;

			btnShop.Click += ShopClick;
			btnGoodSam.Click += GoodSamClick;
			btnRVSales.Click += RVSalesClick;
			btnStores.Click += StoresClick;
			btnCurrAds.Click += CurrentAdClick;
			btnContact.Click += ContactUsClick;
			  
			// The scanner is reachable from both its grid button and its header item.
			btnScanner.Click += btnScanner_TouchUpInside;

			btnGoodSamClub.Click += GoodSamClubClick;
			btnRoadside.Click += RoadSideClick;
			btnTravelAssist.Click += TravelAssistClick;
			btnExtendedServicePlan.Click += ExtendedServicePlanClick;
			btnVehicleInsurancePlan.Click += VehicleInsurancePlanClick;
			btnGoodSamVisa.Click += GoodSamVisaClick;

			//Phone Contact
			Button btnContactNormal = FindViewById<Button>(Resource.Id.buttonContactNormal);
			Button btnContactDesk = FindViewById<Button>(Resource.Id.buttonContactDesk);
			Button btnContactMap = FindViewById<Button>(Resource.Id.buttonContactMap);
			Button btnContactEmail = FindViewById<Button>(Resource.Id.buttonContactEmail);
			Button btnContactCS = FindViewById<Button>(Resource.Id.buttonContactCS);
			Button btnContactFeedback = FindViewById<Button>(Resource.Id.buttonContactFeedback);
			
			// Half the screen minus 60 px, with a fixed 120 px height, so two contact buttons fit
			// side by side. At 1280 px each is 580 px wide.
			btnContactNormal.SetWidth(devWidth/2-60);
			btnContactNormal.SetHeight(120);

			btnContactDesk.SetWidth(devWidth/2-60);
			btnContactDesk.SetHeight(120);

			btnContactMap.SetWidth(devWidth/2-60);
			btnContactMap.SetHeight(120);

			btnContactEmail.SetWidth(devWidth/2-60);
			btnContactEmail.SetHeight(120);
			
			// Saves the currently shown store as a new device contact. The store type text becomes
			// the family name and the detail phone text becomes a custom-labelled "Work" number.
			btnContactMap.Click += (sender, e) =>  
			{
				TextView txtStoreDetailPhone = FindViewById<TextView>(Resource.Id.txtStoreDetailPhone);
				TextView txtStoreDetailType = FindViewById<TextView>(Resource.Id.txtStoreDetailType);

				_tracker.Send(new HitBuilders.EventBuilder("Stores","Contact").SetLabel(txtStoreDetailType.Text).Build());
							
				var cp_ops = new List<ContentProviderOperation>();
				// A null account type and name create the raw contact without tying it to any sync
				// account.
				var op = ContentProviderOperation.NewInsert(ContactsContract.RawContacts.ContentUri);
				op.WithValue(ContactsContract.RawContacts.InterfaceConsts.AccountType, null);
				op.WithValue(ContactsContract.RawContacts.InterfaceConsts.AccountName, null);
				cp_ops.Add(op.Build());

				op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri);
					// The back reference to index 0 links this data row to the raw contact the
					// first operation inserts, so the three operations must stay in this order in
					// the same batch.
					op.WithValueBackReference(ContactsContract.Data.InterfaceConsts.RawContactId, 0);
					op.WithValue(ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.StructuredName.ContentItemType);		
					op.WithValue(ContactsContract.CommonDataKinds.StructuredName.FamilyName, txtStoreDetailType.Text);
					op.WithValue(ContactsContract.CommonDataKinds.StructuredName.GivenName, "Trailhead Outfitters");
				cp_ops.Add(op.Build());

				op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri);
					op.WithValueBackReference(ContactsContract.Data.InterfaceConsts.RawContactId, 0);
					op.WithValue(ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Phone.ContentItemType);
					op.WithValue(ContactsContract.CommonDataKinds.Phone.Number, txtStoreDetailPhone.Text);
					// The Custom type is what makes the Label value "Work" appear as the number's
					// label.
					op.WithValue(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Type, Java.Lang.Integer.ValueOf((int)PhoneDataKind.Custom));
					op.WithValue(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Label,"Work");

				cp_ops.Add(op.Build());
				
				// Any failure of the batch is swallowed, so the user gets no feedback and no
				// partial rows are reported.
				try
				{
					ContentResolver.ApplyBatch(ContactsContract.Authority, cp_ops);
				}
				catch
				{
				}
			};
			
			// Builds a tel: URI from the displayed store phone text and opens it with ActionView,
			// which shows the dialer with the number filled in rather than calling directly.
			btnContactNormal.Click += (sender, e) =>  
			{
				TextView txtStoreDetailPhone = FindViewById<TextView>(Resource.Id.txtStoreDetailPhone);
				TextView txtStoreDetailType = FindViewById<TextView>(Resource.Id.txtStoreDetailType);

				_tracker.Send(new HitBuilders.EventBuilder("Stores",txtStoreDetailType.Text).SetLabel(txtStoreDetailPhone.Text).Build());
				
				Android.Net.Uri callUri = Android.Net.Uri.Parse("tel:"+txtStoreDetailPhone.Text);
				Intent callIntent = new Intent(Intent.ActionView, callUri); 
				StartActivity(callIntent); 
			};
			
			// Uses the displayed store address as a geo query with 0,0 coordinates, so the maps
			// app searches for the encoded address text.
			btnContactEmail.Click += (sender, e) =>  
			{
				TextView txtStoreDetailAddress = FindViewById<TextView>(Resource.Id.txtStoreDetailAddress);
				TextView txtStoreDetailType = FindViewById<TextView>(Resource.Id.txtStoreDetailType);

				_tracker.Send(new HitBuilders.EventBuilder("Stores","Directions").SetLabel(txtStoreDetailType.Text).Build());
				
				Android.Net.Uri geoUri = Android.Net.Uri.Parse("geo:0,0?q="+Android.Net.Uri.Encode(txtStoreDetailAddress.Text));
				Intent mapIntent = new Intent(Intent.ActionView, geoUri); 
				StartActivity(mapIntent);
			};
			
			// Sends an e-mail whose subject includes the store type; the rfc822 type limits the
			// chooser to mail-capable apps.
			btnContactDesk.Click += (sender, e) =>  
			{
				Intent email = new Intent(Intent.ActionSend); 
				
				TextView txtStoreDetailType = FindViewById<TextView>(Resource.Id.txtStoreDetailType);
				_tracker.Send(new HitBuilders.EventBuilder("Stores","Email").SetLabel(txtStoreDetailType.Text).Build());
				email.PutExtra(Intent.ExtraEmail, new[] { "csretail@trailhead.example" });
				email.PutExtra(Intent.ExtraSubject, "Trailhead Outfitters "+ txtStoreDetailType.Text);
				email.SetType("message/rfc822");
				StartActivity(email);
			};

			// Feedback and customer-service e-mails differ only in recipient, subject and
			// analytics label.
			btnContactFeedback.Click += (sender, e) => 
			{
				Intent email = new Intent(Intent.ActionSend);
				
				_tracker.Send(new HitBuilders.EventBuilder("Contact Us", "Contact").SetLabel("Send Feedback Email").Build());
				email.PutExtra(Intent.ExtraEmail, new[] { "appfeedback@trailhead.example" });
				email.PutExtra(Intent.ExtraSubject, "App Feedback");
				email.SetType("message/rfc822");
				StartActivity(email);
			};			

			btnContactCS.Click += (sender, e) => 
			{
				Intent email = new Intent(Intent.ActionSend);
				_tracker.Send(new HitBuilders.EventBuilder("Contact Us", "Contact").SetLabel("Send Email").Build());
				email.PutExtra(Intent.ExtraEmail, new[] { "cs@trailhead.example" });
				email.PutExtra(Intent.ExtraSubject, "Customer Service");
				email.SetType("message/rfc822");
				StartActivity(email);
			};
			

		}
		
		/// <summary>
		/// Opens the dialer with the given number through the same tel: URI and ActionView route as
		/// the contact buttons.
		/// </summary>
		public void CallPhone(string phonenumber)
		{
			Android.Net.Uri callUri = Android.Net.Uri.Parse("tel:"+phonenumber);
			Intent callIntent = new Intent(Intent.ActionView, callUri); 
			StartActivity(callIntent); 
		}
		
		/// <summary>
		/// Logs the home screen view, then closes every open view to reveal the grid; only this
		/// handler passes true to CloseViews.
		/// </summary>
		public void GoHome(object sender, EventArgs e)
		{	
			//track home view
			_tracker.SetScreenName("Home View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());

			menu.CloseViews(true);
		}
		
		/// <summary>
		/// Each navigation handler follows the same order: set the screen name, send a view hit,
		/// close the other views, then open the target view.
		/// </summary>
		public void StoresClick(object sender, EventArgs e)
		{
			//track stores list view
			_tracker.SetScreenName("Stores View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.OpenStoresMapView();
		}
		
		public void GoodSamClick(object sender, EventArgs e)
		{
			//track good sam view
			_tracker.SetScreenName("Good Sam Valid Detail View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());

			menu.CloseViews(false);
			menu.OpenGoodSamView();
		}
		
		public void ContactUsClick(object sender, EventArgs e)
		{
			
			//track contact us
			_tracker.SetScreenName("Contact Us View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.OpenContactView();
		}
		
		/// <summary>
		/// Web-backed sections go through ShowURL with a URL from Globals, so OnKeyDown's web-view
		/// branch handles Back for them.
		/// </summary>
		public void ShopClick(object sender, EventArgs e)
		{
			
			//track shop
			_tracker.SetScreenName("Shop View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.ShopUrl);
		}

		public void RVSalesClick(object sender, EventArgs e)
		{
			
			//track rv sales
			_tracker.SetScreenName("RV Sales View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.RvSalesUrl);
		}
		
		public void CurrentAdClick(object sender, EventArgs e)
		{
			//track current ad click
			_tracker.SetScreenName("Current Ads View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.WeeklyAdUrl);
		}

		/// <summary>
		/// The handlers for the second panel's buttons each pair a screen name with one Globals
		/// URL.
		/// </summary>
		public void GoodSamClubClick(object sender, EventArgs e)
		{
			//track good sam
			_tracker.SetScreenName("Good Sam View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GoodSamClubUrl);
		}

		public void RoadSideClick(object sender, EventArgs e)
		{
			//track road side
			_tracker.SetScreenName("Road Side View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GSRoadsideUrl);
		}

		public void TravelAssistClick(object sender, EventArgs e)
		{
			//track travel assist
			_tracker.SetScreenName("Travel Assist View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GSTravelAssistUrl);
		}
		
		public void ExtendedServicePlanClick(object sender, EventArgs e)
		{
			//track good sam
			_tracker.SetScreenName("Good Sam ESP View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GSESPUrl);
		}
		
		public void GoodSamVisaClick(object sender, EventArgs e)
		{
			//track good sam
			_tracker.SetScreenName("Good Sam Visa View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GSVisaUrl);
		}
		
		public void VehicleInsurancePlanClick(object sender, EventArgs e)
		{
			//track good sam
			_tracker.SetScreenName("Good Sam RV Insurance View");
			_tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
			
			menu.CloseViews(false);
			menu.ShowURL(_glob.GSInsuranceUrl);
		}
		
		
		/// <summary>
		/// Back is resolved by priority: the web view first, then the contact, store detail, store
		/// map and second panel views, and finishing the activity only when none of them is open.
		/// Other keys go straight to the base implementation.
		/// </summary>
		public override bool OnKeyDown([GeneratedEnum] Keycode keyCode,KeyEvent e)
		{

			if (keyCode == Keycode.Back)
			{
				// Inside the web view, Back steps through page history, and closing the view
				// happens only when there is no earlier page.
				if (menu.WebViewOpened)
				{
					if (menu.WebBrowser.CanGoBack())
					{
						Android.Webkit.WebBackForwardList Pages = menu.WebBrowser.CopyBackForwardList();
						int CurrentIndex = Pages.CurrentIndex;

						// CanGoBack ensures the current index is at least 1, so index - 1 is a
						// valid entry. A previous entry of about:blank means going back would show
						// an empty page, so the view is closed instead.
						if (Pages.GetItemAtIndex(CurrentIndex-1).Url=="about:blank") 
						{
							//shop will have blank end point URL, go back to main landing because of the menu screen
							menu.CloseWebView();
						}
						else
						{
							menu.WebBrowser.GoBack();	
						}
						
						// Returning false after handling Back here skips the base call below.
						return false;
					}
					else
					{
						menu.CloseWebView();
						return false;
					}
				}
				else if (menu.ContactViewOpened)
				{
					
					menu.CloseContactView();
					return false;
				}
				else if (menu.StoreDetailViewOpened)
				{
					menu.CloseStoresDetailView();
					return false;
				}
				else if (menu.StoreMapViewOpened)
				{
					menu.CloseStoresMapView();
					return false;
				}
				else if (menu.GoodSamViewOpened)
				{
					menu.CloseGoodSamView();
					menu.CloseViews(true);
					return false;
				}
				else
				{
					// When no view is open the activity finishes, and control then still falls
					// through to the base call.
					Finish();
				}
			}
			
			// Reached by every non-Back key and by the Back branch that finishes the activity.
			return base.OnKeyDown(keyCode,e);
		}
	
	}
}
