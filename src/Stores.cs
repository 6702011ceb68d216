/*
 * Places store markers on a map and loads one store's details when its info window is clicked.
 * Init keeps the map fragment and the FlyOutContainer; SetupMapIfNeeded then fetches the store
 * list as XML from the Globals server, adds one marker per location and records title-to-id pairs
 * in storelist. MapOnInfoWindowClick finds the id by marker title and switches the container to
 * the detail panel, while LoadStoreDetails fetches that store's XML, builds a StoresDetails and
 * hands it to the container.
 */
using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Animation;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Plus;
using Android.Gms.Common;
using Android.Gms.Analytics;
using Com.Google.Zxing.Client.Android;
using Com.Google.Zxing;

namespace MelvoNia
{
	public class Stores : Activity
	{
		private GoogleMap _map;
		private MapFragment _mapFragment;
		public LatLng userlocation;
		public FlyOutContainer menu;
		public XmlDocument xdcStores = new XmlDocument ();
		public Dictionary<string, string> storelist = new Dictionary<string, string> ();
			
		
		public Stores () : base ()
		{
			
		}
		
		/// <summary>
		/// Must run before the map is used, since the click handler needs menu.
		/// </summary>
		public void Init (MapFragment map, FlyOutContainer m)
		{
			this._mapFragment = map;		
			this.menu = m;			
			this.SetupMapIfNeeded ();
		}
		
		void InitMapFragment ()
		{
			// Get map fragment.
			if (_mapFragment == null) {
				var mapOptions = new GoogleMapOptions ()
					.InvokeMapType (GoogleMap.MapTypeSatellite)
					.InvokeZoomControlsEnabled (false)
					.InvokeCompassEnabled (true);

				FragmentTransaction fragmentTx = this.FragmentManager.BeginTransaction ();
				_mapFragment = MapFragment.NewInstance (mapOptions);
				fragmentTx.Add (_mapFragment, "map");
				fragmentTx.Commit ();
			}
		}
		
		static readonly LatLng[] LocationForCustomIconMarkers = new LatLng[] {
			new LatLng(40.741773,-74.004986),
			new LatLng(41.051696,-73.545667),
			new LatLng(41.311197,-72.902646)
		};
		
		void MapOnInfoWindowClick (object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
			menu.OpenStoresDetailView ();
			// The marker title is the storelist key, and a title missing from storelist makes the
			// indexer throw.
			LoadStoreDetails (storelist [e.Marker.Title], e.Marker.Title);
        }		
		
		/// <summary>
		/// Clears existing markers, then requests the list synchronously with an 8000 ms timeout,
		/// so the calling thread waits. A failure in the request or parsing is swallowed by the
		/// outer catch and leaves the markers added so far.
		/// </summary>
		private void AddStoreMarkersToMap (string lat, string lng)
		{			
			_map.Clear();
			try
			{
				BitmapDescriptor combinedIcon = BitmapDescriptorFactory.FromResource (Resource.Drawable.ic_action_location);
				Globals g = new Globals ();
				
				string url = "http://" + g.Server + "/app/stores.cfm";
				
				var req = WebRequest.Create (url) as HttpWebRequest;
				req.Timeout = 8000;
				using var resp = req.GetResponse () as HttpWebResponse;		
				
				var reader = new XmlTextReader (resp.GetResponseStream ());
				reader.XmlResolver = null;
				xdcStores.Load (reader);
				XmlElement root = xdcStores.DocumentElement;
				// Each location's children are read by position: 0 latitude, 1 longitude, 2 title,
				// 3 snippet, 4 store id.
				XmlNodeList nodeList = root.SelectNodes ("/locations/location");
				foreach (XmlNode node in nodeList) {
					try {
						//adding a new marker to the map				
						MarkerOptions markers = new MarkerOptions ()
		                .SetPosition (new LatLng (Convert.ToDouble (node.ChildNodes [0].InnerXml), Convert.ToDouble (node.ChildNodes [1].InnerXml)))
		                .InvokeIcon (combinedIcon)
		                .SetSnippet (node.ChildNodes [3].InnerXml)
		                .SetTitle (node.ChildNodes [2].InnerXml);
			
						// A repeated title makes Add throw, and the inner catch then skips that
						// location, so its marker is not added either.
						storelist.Add (node.ChildNodes [2].InnerXml, node.ChildNodes [4].InnerXml);
		
						_map.AddMarker (markers);
					} catch (Exception ex) {
						continue;
					};
				}
			} catch (Exception e) {}			
		}
		
		void HandleCameraChange (object sender, GoogleMap.CameraChangeEventArgs e)
		{
		}
		
		private void SetupMapIfNeeded ()
		{
			// The map stays null until the fragment provides it; after that, markers load once,
			// because later calls find _map set.
			if (_map == null) {
				_map = _mapFragment.Map;
				if (_map != null) {					
					AddStoreMarkersToMap(string.Empty, string.Empty);					

					_map.MyLocationEnabled = true;					

					_map.CameraChange += HandleCameraChange;								
					_map.InfoWindowClick += MapOnInfoWindowClick;
					// Only the first location fix moves the camera (zoom 8), since userlocation
					// stays set afterwards.
					_map.MyLocationChange += (object sender, GoogleMap.MyLocationChangeEventArgs e) => {
						if (userlocation == null) {
							userlocation = new LatLng(e.Location.Latitude,e.Location.Longitude);
							_map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(userlocation, 8));
						}						
					};
					
				}
			}
		}
		
		/// <summary>
		/// Uses a 5000 ms timeout. The container is updated only after the loop, so with several
		/// location nodes the last one wins, and with none an empty StoresDetails is shown.
		/// </summary>
		private async void LoadStoreDetails (string _storeid, string _storename)
		{
			StoresDetails sd = new StoresDetails ();
			Globals g = new Globals ();
			
			string url = "http://" + g.Server + "/app/storedetail.cfm?l=" + _storeid;
			
			var doc = new XmlDocument ();
			
			var req = WebRequest.Create (url) as HttpWebRequest;
			req.Timeout = 5000;
			using var resp = await req.GetResponseAsync () as HttpWebResponse;
			
			var reader = new XmlTextReader (resp.GetResponseStream ());
			reader.XmlResolver = null;
			doc.Load (reader);
			XmlElement root = doc.DocumentElement;
			XmlNodeList nodeList = root.SelectNodes ("/locations/location");
			foreach (XmlNode node in nodeList) {
				
				sd.Name = _storename;
				// Child 1 forms the first address line, and children 2, 3 and 4 form the second.
				sd.Address = node.ChildNodes [1].InnerXml + "\n" + node.ChildNodes [2].InnerXml + ", " + node.ChildNodes [3].InnerXml + " " + node.ChildNodes [4].InnerXml;
				sd.Phone = node.ChildNodes [0].InnerXml;			
				
				String seasons = string.Empty;
				String days = string.Empty;
				String hours = string.Empty;
				
				String collisionCenter = node.ChildNodes [7].InnerXml;
				String carCash = node.ChildNodes [8].InnerXml;
				String rvAccessories = node.ChildNodes [9].InnerXml;
				String rvSales = node.ChildNodes [10].InnerXml;
	
				// Schedule groups start at child 11 as triplets of seasons, days and hours. y
				// takes the values 11 and 14, and a group missing from the node reads as null and
				// is skipped.
				for (int y = 11; y < 17; y += 3) {
					if (node.ChildNodes [y] != null) {
						// "/n" in the feed text marks a line break.
						seasons += node.ChildNodes [y].InnerXml.Replace ("/n", "\n");
						days += node.ChildNodes [y + 1].InnerXml.Replace ("/n", "\n");
						
					
						// Pads seasons so its lines match days: days text "A/nB" splits into 2
						// parts, so one extra newline follows the season text.
						int dayLines = node.ChildNodes [y + 1].InnerXml.Split (new string[] { "/n" }, StringSplitOptions.None).Count ();
				
						for (int i = 1; i < dayLines; i++) {
							seasons += "\n";
							
						}
						
	
						hours += node.ChildNodes [y + 2].InnerXml.Replace ("/n", "\n");
						// A blank line after each group in all three texts keeps them aligned.
						hours += "\n\n";
						days += "\n\n";
						seasons += "\n\n";
					}
				}
				sd.Services1 = node.ChildNodes [5].InnerText.Replace ("/n", "\n");
				sd.Services2 = node.ChildNodes [6].InnerText.Replace ("/n", "\n");
				sd.Hours = hours;
				sd.Seasons = seasons;
				sd.Days = days;
				
				
				// A flag is set only for the exact text "1".
				if (collisionCenter == "1") {
					sd.CollisionCenter = true;
				}
				if (carCash == "1") {
					sd.CarCash = true;
				}
				if (rvAccessories == "1") {
					sd.RVAccessories = true;
				}
				if (rvSales == "1") {
					sd.RVSales = true;
				}							
			}
			
			menu.LoadStoreDetails (sd);
		}

	}
}
