/*
 * Plain holder for one store's display data, filled by Stores.LoadStoreDetails and read by
 * FlyOutContainer.LoadStoreDetails; the strings start null and the four flags false until set.
 */
using Android.App;
using Android.Content;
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
using Android.Gms.Maps.Model;

namespace MelvoNia
{
	public class StoresDetails
	{
		string name;
        string address;
		string phone;
		
		/// <summary>
		/// Seasons, days and hours are parallel multi-line texts built so that their lines match
		/// group by group.
		/// </summary>
		string seasons;
		string days;
		string hours;
		
		string services1;
		string services2;
		
		
		/// <summary>
		/// Each true flag puts one icon into the next free feature slot of the detail panel.
		/// </summary>
		bool carcash;
		bool rvaccessories;
		bool rvsales;
		bool collisioncenter;
		
		public StoresDetails ()
		{
		}
		
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}
		
		public string Address {
			get {
				return address;
			}
			set {
				address = value;
			}
		}
		
		public string Phone {
			get {
				return phone;
			}
			set {
				phone = value;
			}
		}
		
		public string Hours {
			get {
				return hours;
			}
			set {
				hours = value;
			}
		}
		
		public string Days {
			get {
				return days;
			}
			set {
				days = value;
			}
		}
		
		public string Seasons {
			get {
				return seasons;
			}
			set {
				seasons = value;
			}
		}
		
		public string Services1 {
			get {
				return services1;
			}
			set {
				services1 = value;
			}
		}
		
		public string Services2 {
			get {
				return services2;
			}
			set {
				services2 = value;
			}
		}
		
		public bool CarCash {
			get {
				return carcash;
			}
			set {
				carcash = value;
			}
		}
		public bool CollisionCenter {
			get {
				return collisioncenter;
			}
			set {
				collisioncenter = value;
			}
		}
		
		
		public bool RVAccessories {
			get {
				return rvaccessories;
			}
			set {
				rvaccessories = value;
			}
		}
		
		
		public bool RVSales {
			get {
				return rvsales;
			}
			set {
				rvsales = value;
			}
		}
		
	}
}
