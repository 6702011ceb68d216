// Stand-in for Android.App: an activity shows the layout that the inflater builds; the phone starts it through Instrumentation.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public class Activity : Context
	{
		View content;

		public FragmentManager FragmentManager { get; } = new FragmentManager ();
		public bool IsFinishing { get; private set; }

		protected internal virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		protected internal virtual void OnStart ()
		{
		}

		protected virtual void OnStop ()
		{
		}

		public void SetContentView (int layoutResID)
		{
			content = LayoutInflater.From (this).Inflate (layoutResID, null);
		}

		public T FindViewById<T> (int id) where T : View
		{
			return content.FindViewById<T> (id);
		}

		public bool DispatchTouchEvent (MotionEvent ev)
		{
			return content.DispatchTouchEvent (ev);
		}

		public virtual bool OnKeyDown ([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			return false;
		}

		public void Finish ()
		{
			// Only raises the flag; Android would go on to pause, stop and destroy the activity,
			// but no callback runs here.
			IsFinishing = true;
		}
	}

	public class Instrumentation
	{
		public void CallActivityOnCreate (Activity activity, Bundle icicle)
		{
			activity.OnCreate (icicle);
		}

		public void CallActivityOnStart (Activity activity)
		{
			activity.OnStart ();
		}
	}

	public class Fragment
	{
		public int Id { get; internal set; }
	}

	public class FragmentManager
	{
		readonly List<Fragment> fragments = new List<Fragment> ();

		public Fragment FindFragmentById (int id)
		{
			return fragments.FirstOrDefault (f => f.Id == id);
		}

		public FragmentTransaction BeginTransaction ()
		{
			return new FragmentTransaction (fragments);
		}
	}

	public class FragmentTransaction
	{
		readonly List<Fragment> fragments;
		readonly List<Fragment> added = new List<Fragment> ();

		internal FragmentTransaction (List<Fragment> fragments)
		{
			this.fragments = fragments;
		}

		public FragmentTransaction Add (Fragment fragment, string tag)
		{
			added.Add (fragment);
			return this;
		}

		/// <summary>
		/// Adds at once and returns 0, where Android commits later and returns a negative number
		/// off the back stack; the tag given to Add is dropped.
		/// </summary>
		public int Commit ()
		{
			fragments.AddRange (added);
			return 0;
		}
	}
}
