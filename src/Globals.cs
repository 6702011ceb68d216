/*
 * Holds app-wide settings: the server host that Stores uses to build its request URLs, a tracking
 * id, and link URLs that the constructor builds by appending the affiliate value and campaign
 * parameters.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Animation;
using Android.Gms.Analytics;
using Com.Google.Zxing.Client.Android;
using Com.Google.Zxing;

namespace MelvoNia
{
	public class Globals
	{
		//this is a dev flag
		public bool isDev = false;
		
		/// <summary>
		/// Field initializers run before the constructor body, so the URLs embed this value, and
		/// changing affiliate after construction leaves them unchanged.
		/// </summary>
		public int affiliate = 5107;
		public string ShopUrl = string.Empty;
		public string RvSalesUrl = string.Empty;
		public string WeeklyAdUrl = string.Empty;
		
		public string GoodSamClubUrl = string.Empty;
		public string GSRoadsideUrl = string.Empty;
		public string GSTravelAssistUrl = string.Empty;
		public string GSESPUrl = string.Empty;
		public string GSInsuranceUrl = string.Empty;
		public string GSVisaUrl = string.Empty;
		
		public string Server = "www.melvonia.com";
		public string Version = "v1.0";
		public string TrackingId = "YOUR_TRACKING_ID";
		
		public Globals ()
		{		
			if (isDev) {
				TrackingId = "YOUR_DEV_TRACKING_ID";
			}
			
			ShopUrl = "http://m.melvonia.com/?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";	
			RvSalesUrl = "http://m.melvonia.com/rvsales?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
			WeeklyAdUrl = "http://www.melvonia.com/app/weeklyad.cfm?affiliateid=" + affiliate + "&bv=1&MobileOptOut=1&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
			
			GoodSamClubUrl = "http://m.melvonia.com/goodsamclub/join/?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
			GSRoadsideUrl = "http://m.melvonia.com/roadside/?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
			GSTravelAssistUrl = "http://m.melvonia.com/travelassist/?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
			// These two links are fixed and carry no affiliate or campaign parameters.
			GSESPUrl = "http://www.warranty-plan.example/";
			GSInsuranceUrl = "http://www.coach-cover.example/";
			GSVisaUrl = "http://m.melvonia.com/goodsamvisa/?affiliateid=" + affiliate + "&utm_source=android&utm_medium=mobileapp&utm_campaign=androidapp";
		}
	}
}
