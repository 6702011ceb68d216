/*
 * Walks the stores feature against the local stores server: the map markers built from the list
 * answer, the camera move on a location fix, and the detail panel filled from the detail answer,
 * with back leading first to the map and then home.
 */
using System.Linq;
using Android.Locations;
using Android.Views;
using Android.Widget;
using Xunit;

namespace MelvoNia.Tests
{
	public class StoresTests
	{
		[Fact]
		public void MapShowsAMarkerForEachWellFormedStoreAndMovesToTheFirstFix ()
		{
			var phone = Device.Launch ();

			phone.Do ("tap btnStores");
			phone.Do ("location 39.5 -89.0");
			phone.Do ("location 10 10");

			Assert.True (phone.View<View> ("StoresMap").IsShown);
			// Only these two stores from the test data become markers, in this order.
			Assert.Equal (new[] { "Springfield 39.8,-89.64", "Peoria 40.69,-89.59" }, phone.Map.Markers.Select (m => m.Title + " " + m.Position));
			// The camera goes to the first fix at zoom 8, and the second fix at 10,10 does not
			// move it.
			Assert.Equal ("39.5,-89 zoom 8", phone.Map.CameraPosition.Target + " zoom " + phone.Map.CameraPosition.Zoom);
		}

		[Fact]
		public void MarkerOpensTheStoreDetailWithItsFeaturesAndBackReturnsToTheMap ()
		{
			var phone = Device.Launch ();

			phone.Do ("tap btnStores");
			phone.Do ("marker Springfield");

			Assert.True (phone.View<View> ("StoreDetail").IsShown);
			Assert.False (phone.View<View> ("StoresMap").IsShown);
			// Multi-line fields are joined with newlines, and empty lines are kept where a value
			// is blank.
			Assert.Equal (new[] { "Springfield", "217-555-0101", "1 Main St\nSpringfield, IL 62701", "RV Service\nPropane", "RV Wash",
				"Summer\n\n\nWinter\n\n", "Mon-Fri\nSat\n\nMon-Sat\n\n", "9am-7pm\n10am-5pm\n\n10am-4pm\n\n" },
				new[] { "Title", "Phone", "Address", "Services1", "Services2", "Seasons", "Days", "Hours" }.Select (v => phone.View<TextView> ("tvSd" + v).Text));
			Assert.Equal (new[] { Resource.Drawable.accessories, Resource.Drawable.rvSales, Resource.Drawable.collisionCenter },
				new[] { 1, 2, 3 }.Select (n => phone.View<ImageView> ("imgSd" + n).ImageResource));
			// Springfield has three feature images, so the fourth slot stays hidden; Peoria's
			// single image below hides the second and third slots.
			Assert.False (phone.View<View> ("imgSd4").IsShown);
			Assert.Equal ("Springfield Detail View", phone.Tracker.Hits.Last () ["&cd"]);

			phone.Do ("back");
			Assert.True (phone.View<View> ("StoresMap").IsShown);
			Assert.False (phone.View<View> ("StoreDetail").IsShown);
			phone.Do ("marker Peoria");
			Assert.Equal (Resource.Drawable.carCash, phone.View<ImageView> ("imgSd1").ImageResource);
			Assert.False (phone.View<View> ("imgSd2").IsShown || phone.View<View> ("imgSd3").IsShown);
			phone.Do ("back");
			// The first back returns to the map and the second goes home.
			phone.Do ("back");
			Assert.True (phone.View<View> ("homeButtons").IsShown);
		}
	}
}
