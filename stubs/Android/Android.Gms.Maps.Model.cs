// Stand-in for Google Play services' Maps model: only what MelvoNia calls.
namespace Android.Gms.Maps.Model
{
	public class LatLng
	{
		/// <summary>
		/// Stores the values as given, where the real LatLng clamps latitude to -90..90 and wraps
		/// longitude into -180..180.
		/// </summary>
		public LatLng (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }

		public override string ToString ()
		{
			// Gives just lat,lng, unlike the real form lat/lng: (lat,lng).
			return Latitude + "," + Longitude;
		}
	}

	public class CameraPosition
	{
		public CameraPosition (LatLng target, float zoom)
		{
			Target = target;
			Zoom = zoom;
		}

		public LatLng Target { get; }
		public float Zoom { get; }
	}

	public class CameraUpdate
	{
		internal CameraUpdate (CameraPosition position)
		{
			Position = position;
		}

		internal CameraPosition Position { get; }
	}

	public class BitmapDescriptor
	{
		internal BitmapDescriptor (int resourceId)
		{
			ResourceId = resourceId;
		}

		public int ResourceId { get; }
	}

	public static class BitmapDescriptorFactory
	{
		public static BitmapDescriptor FromResource (int resourceId)
		{
			return new BitmapDescriptor (resourceId);
		}
	}

	public class MarkerOptions
	{
		public LatLng Position { get; private set; }
		public BitmapDescriptor Icon { get; private set; }
		public string Snippet { get; private set; }
		public string Title { get; private set; }

		public MarkerOptions SetPosition (LatLng latlng)
		{
			Position = latlng;
			return this;
		}

		public MarkerOptions InvokeIcon (BitmapDescriptor icon)
		{
			Icon = icon;
			return this;
		}

		public MarkerOptions SetSnippet (string snippet)
		{
			Snippet = snippet;
			return this;
		}

		public MarkerOptions SetTitle (string title)
		{
			Title = title;
			return this;
		}
	}

	public class Marker
	{
		internal Marker (MarkerOptions options)
		{
			Position = options.Position;
			Snippet = options.Snippet;
			Title = options.Title;
		}

		public LatLng Position { get; }
		public string Snippet { get; }
		public string Title { get; }
	}
}
