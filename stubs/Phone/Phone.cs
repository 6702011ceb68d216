// Stand-in for the phone: launches the MainLauncher activity as Android does, runs its UI thread's posted work, takes typed commands and prints the screen after each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Gms.Analytics;
using Android.Gms.Maps;
using Android.Locations;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MelvoNia;
using ZXing.Mobile;

namespace Stubs
{
	/// <summary>
	/// Unlike a real Android device, the screen is never drawn: each command is turned into direct
	/// calls on the activity and its views, and Screen prints the view tree that is currently
	/// shown.
	/// </summary>
	public class Phone
	{
		public readonly Activity App;
		int hitsShown, intentsShown, rowsShown;
		readonly UiThread uiThread = new UiThread ();

		class UiThread : SynchronizationContext
		{
			readonly BlockingCollection<Action> posted = new BlockingCollection<Action> ();
			int operations;

			public override void Post (SendOrPostCallback callback, object state)
			{
				posted.Add (() => callback (state));
			}

			public override void OperationStarted ()
			{
				Interlocked.Increment (ref operations);
			}

			public override void OperationCompleted ()
			{
				Interlocked.Decrement (ref operations);
			}

			/// <summary>
			/// Unlike a real Android looper, which waits for messages until it is quit, this runs
			/// posted callbacks only while an async operation is still counted or work is queued,
			/// then returns so the next command can be read; while an operation is pending and
			/// nothing is queued, Take blocks until another thread posts.
			/// </summary>
			public void RunPosted ()
			{
				while (operations > 0 || posted.Count > 0)
					posted.Take () ();
			}
		}

		public Phone ()
		{
			var launcher = Assembly.Load ("MelvoNia").GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			App = (Activity)Activator.CreateInstance (launcher);
			var instrumentation = new Instrumentation ();
			instrumentation.CallActivityOnCreate (App, null);
			instrumentation.CallActivityOnStart (App);
		}

		public T View<T> (string id) where T : View
		{
			return App.FindViewById<T> (App.Resources.GetIdentifier (id, "id", null));
		}

		public GoogleMap Map {
			get { return ((MapFragment)App.FragmentManager.FindFragmentById (App.Resources.GetIdentifier ("map", "id", null))).Map; }
		}

		public Tracker Tracker {
			get { return View<FlyOutContainer> ("FlyOutContainer")._tracker; }
		}

		public void Do (string command)
		{
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext (uiThread);
			try {
				Perform (command);
				uiThread.RunPosted ();
			} finally {
				SynchronizationContext.SetSynchronizationContext (previous);
			}
		}

		void Perform (string command)
		{
			string[] words = command.Trim ().Split (' ', 2);
			string argument = words.Length > 1 ? words [1] : "";
			switch (words [0]) {
			case "tap":
				var view = View<View> (argument);
				if (view == null || !view.IsShown)
					throw new ArgumentException ("no " + argument + " on the screen");
				view.PerformClick ();
				break;
			case "back":
				App.OnKeyDown (Keycode.Back, new KeyEvent (KeyEventActions.Down, Keycode.Back));
				break;
			case "swipe":
				float[] x = argument.Split (' ').Select (float.Parse).ToArray ();
				// A swipe is faked as one Down, ten evenly spaced Moves 16 ms apart and an Up at
				// 176 ms, all at y=360: for "swipe 10 700" the Moves land at x=79, 148 and so on
				// up to 700.
				Touch (MotionEventActions.Down, x [0], 0);
				for (int i = 1; i <= 10; i++)
					Touch (MotionEventActions.Move, x [0] + (x [1] - x [0]) * i / 10, i * 16);
				Touch (MotionEventActions.Up, x [1], 176);
				break;
			case "link":
				Shown (View<View> ("FlyOutContainer"), 0).Select (v => v.View).OfType<WebView> ().Single ().FollowLink (argument);
				break;
			case "marker":
				Map.ClickInfoWindow (Map.Markers.FirstOrDefault (m => m.Title == argument) ?? throw new ArgumentException ("no marker " + argument));
				break;
			case "location":
				double[] position = argument.Split (' ').Select (double.Parse).ToArray ();
				Map.ChangeMyLocation (new Location ("gps") { Latitude = position [0], Longitude = position [1] });
				break;
			default:
				throw new ArgumentException ("unknown command: " + command);
			}
		}

		void Touch (MotionEventActions action, float x, long time)
		{
			App.DispatchTouchEvent (MotionEvent.Obtain (0, time, action, x, 360, 0));
		}

		IEnumerable<(View View, int Depth)> Shown (View view, int depth)
		{
			if (!view.IsShown || view.Id == App.Resources.GetIdentifier ("menuLayout", "id", null) && !View<FlyOutContainer> ("FlyOutContainer").Opened)
				yield break;
			yield return (view, depth);
			for (int i = 0; view is ViewGroup group && i < group.ChildCount; i++)
				foreach (var child in Shown (group.GetChildAt (i), depth + 1))
					yield return child;
		}

		public string Screen ()
		{
			var screen = new StringBuilder ();
			var menu = View<FlyOutContainer> ("FlyOutContainer");
			screen.AppendLine ("menu " + (menu.Opened ? "open" : "closed") + ", content at x=" + View<View> ("cphContent").Left);
			foreach (var (view, depth) in Shown (menu, 0)) {
				screen.Append (new string (' ', 2 * depth) + App.Resources.GetResourceEntryName (view.Id));
				if (view is ImageButton button)
					screen.Append (" " + button.Width + "x" + button.Height + " at " + button.GetX () + "," + button.GetY ());
				else if (view is ImageView image && image.ImageResource != 0)
					screen.Append (": " + App.Resources.GetResourceEntryName (image.ImageResource));
				else if (view is TextView text)
					screen.Append (": " + (text.Text ?? "").Trim ().Replace ("\n", " | "));
				else if (view is WebView web)
					screen.Append (": " + web.Url);
				screen.AppendLine ();
			}
			if (View<View> ("StoresMap").IsShown) {
				foreach (var marker in Map.Markers)
					screen.AppendLine ("marker " + marker.Title + " at " + marker.Position + ": " + marker.Snippet);
				if (Map.CameraPosition != null)
					screen.AppendLine ("camera at " + Map.CameraPosition.Target + " zoom " + Map.CameraPosition.Zoom);
			}
			foreach (var hit in Tracker.Hits.Skip (hitsShown))
				screen.AppendLine ("analytics: " + string.Join (" ", hit.Where (p => p.Key != "&tid").Select (p => p.Key + "=" + p.Value)));
			foreach (var intent in App.StartedIntents.Skip (intentsShown))
				screen.AppendLine ("started " + intent);
			foreach (var row in App.ContentResolver.Rows.Skip (rowsShown))
				screen.AppendLine ("contact written to " + row.Table + ": " + string.Join (" ", row.Values.Select (p => p.Key + "=" + p.Value)));
			(hitsShown, intentsShown, rowsShown) = (Tracker.Hits.Count, App.StartedIntents.Count, App.ContentResolver.Rows.Count);
			if (App.IsFinishing)
				screen.AppendLine ("activity finished");
			return screen.ToString ();
		}

		static void Main ()
		{
			MobileBarcodeScanner.Camera = scanner => {
				Console.WriteLine (scanner.TopText.Replace ("\n", " ") + ". " + scanner.BottomText);
				Console.Write ("the camera sees (an empty line cancels): ");
				return Console.ReadLine ();
			};
			var phone = new Phone ();
			Console.Write (phone.Screen ());
			string command;
			while (!phone.App.IsFinishing && (command = Console.ReadLine ()) != null) {
				try {
					phone.Do (command);
				} catch (Exception e) {
					Console.WriteLine ("! " + e.Message);
				}
				Console.Write (phone.Screen ());
			}
		}
	}
}
