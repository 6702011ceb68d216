// Stand-in for Android.Views: views keep their state, a view group hands touches to its own handlers, and the inflater builds an .axml layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum Keycode
	{
		Back = 4
	}

	public enum KeyEventActions
	{
		Down = 0
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2
	}

	public class View
	{
		int minimumWidth;
		float x, y;

		public View (Context context, IAttributeSet attrs)
		{
			Context = context;
		}

		public event EventHandler Click;

		public Context Context { get; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public ViewGroup Parent { get; internal set; }
		public int Left { get; set; }

		public int Width {
			// Sizes come from the layout params, else the parent, else the 1280 by 720 screen,
			// with no measure pass; Android reports 0 until layout has run.
			get { return Math.Max (minimumWidth, LayoutParameters.Width >= 0 ? LayoutParameters.Width : Parent?.Width ?? Context.Resources.DisplayMetrics.WidthPixels); }
		}

		public int Height {
			get { return LayoutParameters.Height >= 0 ? LayoutParameters.Height : Parent?.Height ?? Context.Resources.DisplayMetrics.HeightPixels; }
		}

		public bool IsShown {
			get { return Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown); }
		}

		public float GetX ()
		{
			return x;
		}

		public float GetY ()
		{
			return y;
		}

		public void SetX (float x)
		{
			this.x = x;
		}

		public void SetY (float y)
		{
			this.y = y;
		}

		public void SetMinimumWidth (int minWidth)
		{
			minimumWidth = minWidth;
		}

		public void OffsetLeftAndRight (int offset)
		{
			Left += offset;
		}

		public void Invalidate ()
		{
			// Draws at once on a fresh canvas, where Android only schedules a later draw.
			DispatchDraw (new Canvas ());
		}

		protected virtual void DispatchDraw (Canvas canvas)
		{
		}

		public bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return Click != null;
		}

		public virtual bool OnTouchEvent (MotionEvent e)
		{
			return false;
		}

		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			return OnTouchEvent (e);
		}

		public T FindViewById<T> (int id) where T : View
		{
			return (T)Find (id);
		}

		internal virtual View Find (int id)
		{
			return Id == id ? this : null;
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View> ();
		bool touchTaken;

		public ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public int ChildCount {
			get { return children.Count; }
		}

		public View GetChildAt (int index)
		{
			return children [index];
		}

		public void AddView (View child)
		{
			child.Parent = this;
			children.Add (child);
		}

		public virtual bool OnInterceptTouchEvent (MotionEvent ev)
		{
			return false;
		}

		public override bool DispatchTouchEvent (MotionEvent ev)
		{
			// Children never see touches: the intercept result is ignored and all go to this
			// group's own OnTouchEvent, and later events arrive only if it took the down; Android
			// hands them to children unless intercepted.
			if (ev.Action == MotionEventActions.Down) {
				OnInterceptTouchEvent (ev);
				return touchTaken = OnTouchEvent (ev);
			}
			return touchTaken && OnTouchEvent (ev);
		}

		internal override View Find (int id)
		{
			return base.Find (id) ?? children.Select (c => c.Find (id)).FirstOrDefault (v => v != null);
		}

		public class LayoutParams
		{
			public const int MatchParent = -1;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}
	}

	public class KeyEvent
	{
		public KeyEvent (KeyEventActions action, Keycode code)
		{
			Action = action;
			KeyCode = code;
		}

		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class MotionEvent
	{
		float x, y;

		public MotionEventActions Action { get; private set; }
		public long EventTime { get; private set; }

		/// <summary>
		/// One pointer and no history, always; GetHistoricalX throws.
		/// </summary>
		public int PointerCount {
			get { return 1; }
		}

		public int HistorySize {
			get { return 0; }
		}

		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
		{
			return new MotionEvent { EventTime = eventTime, Action = action, x = x, y = y };
		}

		public float GetX ()
		{
			return x;
		}

		public float GetY ()
		{
			return y;
		}

		public float GetHistoricalX (int pos)
		{
			throw new ArgumentOutOfRangeException (nameof (pos), "a phone's touch comes one event at a time, with no history");
		}
	}

	public class VelocityTracker
	{
		readonly List<MotionEvent> movements = new List<MotionEvent> ();

		public float XVelocity { get; private set; }

		public static VelocityTracker Obtain ()
		{
			return new VelocityTracker ();
		}

		public void AddMovement (MotionEvent e)
		{
			movements.Add (e);
		}

		public void ComputeCurrentVelocity (int units, float maxVelocity)
		{
			var last = movements [movements.Count - 1];
			var first = movements.First (m => m.EventTime >= last.EventTime - 100);
			// Slope between the oldest movement within 100 ms of the last and the last one, rather
			// than Android's fit over many points; with no movements this throws.
			float velocity = last.EventTime == first.EventTime ? 0 : (last.GetX () - first.GetX ()) * units / (last.EventTime - first.EventTime);
			XVelocity = Math.Max (-maxVelocity, Math.Min (maxVelocity, velocity));
		}

		public void Recycle ()
		{
			movements.Clear ();
		}
	}

	public class ViewConfiguration
	{
		float density;

		public int ScaledTouchSlop {
			get { return (int)(8 * density); }
		}

		public int ScaledPagingTouchSlop {
			get { return (int)(16 * density); }
		}

		public int ScaledMinimumFlingVelocity {
			get { return (int)(50 * density); }
		}

		public int ScaledMaximumFlingVelocity {
			get { return (int)(8000 * density); }
		}

		public static ViewConfiguration Get (Context context)
		{
			return new ViewConfiguration { density = context.Resources.DisplayMetrics.Density };
		}
	}

	public class Display
	{
		public void GetMetrics (DisplayMetrics outMetrics)
		{
			// Every display is 1280 by 720 pixels at density 2.
			outMetrics.WidthPixels = 1280;
			outMetrics.HeightPixels = 720;
			outMetrics.Density = 2;
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Context context;

		LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From (Context context)
		{
			return new LayoutInflater (context);
		}

		public View Inflate (int resource, ViewGroup root)
		{
			var resources = context.Resources;
			using (var stream = context.GetType ().Assembly.GetManifestResourceStream (resources.GetResourceEntryName (resource))) {
				var view = Create (XElement.Load (stream), resources);
				root?.AddView (view);
				return view;
			}
		}

		View Create (XElement element, Resources resources)
		{
			string name = (string)element.Attribute (android + "name") ?? element.Name.LocalName;
			name = name.Substring (name.LastIndexOf ('.') + 1);
			var type = typeof (View).Assembly.GetTypes ().Concat (context.GetType ().Assembly.GetTypes ()).First (t => t.Name == name);
			int id = resources.GetIdentifier (((string)element.Attribute (android + "id"))?.Substring ("@+id/".Length) ?? "", "id", null);
			if (type.IsSubclassOf (typeof (Fragment))) {
				var fragment = (Fragment)Activator.CreateInstance (type);
				fragment.Id = id;
				((Activity)context).FragmentManager.BeginTransaction ().Add (fragment, null).Commit ();
				return null;
			}
			var view = (View)Activator.CreateInstance (type, context, null);
			view.Id = id;
			view.Visibility = Enum.Parse<ViewStates> ((string)element.Attribute (android + "visibility") ?? "visible", true);
			view.LayoutParameters = new ViewGroup.LayoutParams (Dimension (element, "layout_width", resources), Dimension (element, "layout_height", resources));
			if (view is TextView text)
				text.Text = (string)element.Attribute (android + "text");
			foreach (var child in element.Elements ().Select (e => Create (e, resources)).Where (c => c != null))
				((ViewGroup)view).AddView (child);
			return view;
		}

		static int Dimension (XElement element, string name, Resources resources)
		{
			string value = (string)element.Attribute (android + name);
			// Only dp sizes are read; wrap_content and anything else become match parent.
			return value != null && value.EndsWith ("dp") ? (int)(int.Parse (value.Replace ("dp", "")) * resources.DisplayMetrics.Density) : ViewGroup.LayoutParams.MatchParent;
		}
	}
}
