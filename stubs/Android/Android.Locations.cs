// Stand-in for Android.Locations: only what MelvoNia calls.
namespace Android.Locations
{
	public class Location
	{
		public Location (string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}
