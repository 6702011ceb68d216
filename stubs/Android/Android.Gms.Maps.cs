// Stand-in for Google Play services' Maps: the map keeps its markers and camera; the phone taps an info window or gives a location fix.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Gms.Maps.Model;
using Android.Locations;

namespace Android.Gms.Maps
{
	public class MapFragment : Fragment
	{
		GoogleMap map;

		public GoogleMap Map {
			get { return map ?? (map = new GoogleMap ()); }
		}

		public static MapFragment NewInstance (GoogleMapOptions options)
		{
			// Only the map type reaches the map; zoom controls and compass settings stay in the
			// options and go no further.
			return new MapFragment { map = new GoogleMap { MapType = options.MapType } };
		}
	}

	public class GoogleMapOptions
	{
		internal int MapType;
		internal bool ZoomControlsEnabled, CompassEnabled;

		public GoogleMapOptions InvokeMapType (int mapType)
		{
			MapType = mapType;
			return this;
		}

		public GoogleMapOptions InvokeZoomControlsEnabled (bool enabled)
		{
			ZoomControlsEnabled = enabled;
			return this;
		}

		public GoogleMapOptions InvokeCompassEnabled (bool enabled)
		{
			CompassEnabled = enabled;
			return this;
		}
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom (LatLng latLng, float zoom)
		{
			return new CameraUpdate (new CameraPosition (latLng, zoom));
		}
	}

	public class GoogleMap
	{
		public const int MapTypeSatellite = 2;

		public readonly List<Marker> Markers = new List<Marker> ();

		public event EventHandler<CameraChangeEventArgs> CameraChange;
		public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;
		public event EventHandler<MyLocationChangeEventArgs> MyLocationChange;

		public int MapType { get; set; }
		public bool MyLocationEnabled { get; set; }
		public CameraPosition CameraPosition { get; private set; }

		public void Clear ()
		{
			Markers.Clear ();
		}

		public Marker AddMarker (MarkerOptions options)
		{
			var marker = new Marker (options);
			Markers.Add (marker);
			return marker;
		}

		public void AnimateCamera (CameraUpdate update)
		{
			// Moves the camera at once and raises CameraChange before returning, where the real
			// map animates over time and reports later.
			CameraPosition = update.Position;
			CameraChange?.Invoke (this, new CameraChangeEventArgs (CameraPosition));
		}

		public void ClickInfoWindow (Marker marker)
		{
			InfoWindowClick?.Invoke (this, new InfoWindowClickEventArgs (marker));
		}

		public void ChangeMyLocation (Location location)
		{
			if (MyLocationEnabled)
				MyLocationChange?.Invoke (this, new MyLocationChangeEventArgs (location));
		}

		public class CameraChangeEventArgs : EventArgs
		{
			public CameraChangeEventArgs (CameraPosition position)
			{
				Position = position;
			}

			public CameraPosition Position { get; }
		}

		public class InfoWindowClickEventArgs : EventArgs
		{
			public InfoWindowClickEventArgs (Marker marker)
			{
				Marker = marker;
			}

			public Marker Marker { get; }
		}

		public class MyLocationChangeEventArgs : EventArgs
		{
			public MyLocationChangeEventArgs (Location location)
			{
				Location = location;
			}

			public Location Location { get; }
		}
	}
}
