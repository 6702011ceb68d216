/*
 * Hosts a content layer that slides right to reveal a menu layer beneath it, with the slide
 * distance kept in contentOffsetX between 0 and the menu's width. Touches go through
 * OnInterceptTouchEvent and CaptureMovementCheck, which recognise a horizontal drag from the left
 * bezel or from the open state. OnTouchEvent then moves the content with the finger and, on
 * release, settles it through SetOpened, which jumps or animates via SetNewOffset; SetNewOffset
 * also shifts the menu for parallax. DispatchDraw paints the edge shadow and dimming overlay,
 * while the Open and Close methods swap panels against the home buttons and close the fly-out.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Animation;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Webkit;
using Android.Gms.Analytics;
using Com.Google.Zxing.Client.Android;
using Com.Google.Zxing;

namespace MelvoNia
{	
	public class FlyOutContainer : FrameLayout
	{
		
		/// <summary>
		/// opened is the logical state; SetNewOffset also flips it when a drag or animation reaches
		/// either end.
		/// </summary>
		bool opened = false;
		/// <summary>
		/// Horizontal shift of the content view in pixels: 0 is closed and MaxOffset is fully open.
		/// </summary>
		int contentOffsetX = 0;
		/// <summary>
		/// These panel flags start true and change only when the matching Open or Close method
		/// runs.
		/// </summary>
		bool webViewOpened = true;
		bool contactOpened = true;
		bool goodsamOpened = true;
		bool storesmapOpened = true;
		bool storesDetailOpened = true;
		/// <summary>
		/// Touch anchor, set on Down and moved to the current point once tracking begins, so drag
		/// distance is measured from where tracking started.
		/// </summary>
		int startX = -1;
		int startY = -1;
		
		public Tracker tracker;
		
		
		private ValueAnimator animator;
		private ITimeInterpolator interpolator = new SmoothInterpolator();
		
		private VelocityTracker velocityTracker;
		
		/// <summary> Flag indicates that an ongoing tracking is about to start; </summary>
		private bool stateBeforeTracking, isTracking, preTracking;
		
		#region
		/// <summary>
		/// GSHome is set by OpenGoodSamView and cleared by CloseViews(true); CloseWebView reads it
		/// to decide whether to reopen the GoodSam panel.
		/// </summary>
		private bool onGS, GSHome;
		#endregion
		
		/// <summary>
		/// Measured in dp and converted on each Down; while closed, a drag can only start within
		/// this strip from the left edge.
		/// </summary>
		const int BezelArea = 30;
		/// <summary>
		/// Overlay alpha ceiling on the 0 to 255 scale, approached just after opening begins and
		/// faded to 0 when fully open.
		/// </summary>
		const int MaxOverlayAlpha = 170;
		/// <summary>
		/// The menu travels at a quarter of the content's speed; see UpdateParallax.
		/// </summary>
		const float ParallaxSpeedRatio = 0.25f;
		
		#region constructors
		public FlyOutContainer (Context context) : base (context)
		{
			Initialize ();
		}

		public FlyOutContainer (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize ();
		}

		public FlyOutContainer (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			Initialize ();
		}
		
		int touchSlop, pagingTouchSlop; 
		int minFlingVelocity, maxFlingVelocity;
		GradientDrawable shadowDrawable;
		Paint overlayPaint;
	
		/// <summary>
		/// Reads touch thresholds scaled to the device, then builds the shadow gradient
		/// (semi-opaque black fading to transparent) and the overlay paint that DispatchDraw uses.
		/// </summary>
		void Initialize ()
		{
			ViewConfiguration configuration = ViewConfiguration.Get (Context);
	
			touchSlop = configuration.ScaledTouchSlop;
			pagingTouchSlop = configuration.ScaledPagingTouchSlop;
			minFlingVelocity = configuration.ScaledMinimumFlingVelocity;
			maxFlingVelocity = configuration.ScaledMaximumFlingVelocity;
			shadowDrawable = new GradientDrawable (GradientDrawable.Orientation.RightLeft, new [] { Color.Argb (144, 0, 0, 0).ToArgb (), Color.Argb (0, 0, 0, 0).ToArgb () });
			
			overlayPaint = new Paint () {
				Color = Color.Black,
				AntiAlias = true
			};
		}
		#endregion
		#region property accessors
		/// <summary>
		/// Each access looks the view up by id, so these work only after the layout holding these
		/// ids is inside this container.
		/// </summary>
		View ContentView { get { return this.FindViewById<View> (Resource.Id.cphContent); } }

		View MenuView { get { return this.FindViewById<View> (Resource.Id.menuLayout); } }
		
		View ContactView { get { return this.FindViewById<View> (Resource.Id.contactLayout); } }
		View HomeButtons { get { return this.FindViewById<View> (Resource.Id.homeButtons); } }
		View GoodSamView { get { return this.FindViewById<View> (Resource.Id.goodSamLayout); } }
		
		View StoresMapView { get { return this.FindViewById<View> (Resource.Id.StoresMap); } }
		View StoresDetailView { get { return this.FindViewById<View> (Resource.Id.StoreDetail); } }
		public WebView WebBrowser { get { return this.FindViewById<WebView> (Resource.Id.webView1); } }
		

		View wvWebView { get { return this.FindViewById<View> (Resource.Id.wvWebView); } }			

		/// <summary>
		/// The menu's measured width sets the fully open distance; it is 0 before layout, and
		/// UpdateParallax divides by it.
		/// </summary>
		int MaxOffset { 
			get { 
				return MenuView.Width;
			} 
		}

		/// <summary>
		/// Setting Opened jumps without animation, whereas AnimatedOpened animates.
		/// </summary>
		public bool Opened { 
			get { return this.opened; } 
			set { SetOpened (value, animated: false); } 
		}
		public bool WebViewOpened { 
			get { return this.webViewOpened; }
		}
		public bool ContactViewOpened { 
			get { return this.contactOpened; } 
		}
		public bool GoodSamViewOpened { 
			get { return this.goodsamOpened; } 
		}
		public bool StoreMapViewOpened { 
			get { return this.storesmapOpened; } 
		}
		public bool StoreDetailViewOpened { 
			get { return this.storesDetailOpened; } 
		}
		public Tracker _tracker { 
			get { return tracker; }
			set { tracker = value; }
		}
		public bool AnimatedOpened { 
			get {
				return this.opened;
			} 
			set { 
				SetOpened (value); 
			} 
		}
		#endregion
		#region
		/// <summary>
		/// goHome clears GSHome first, so CloseWebView, called third, shows the home buttons;
		/// otherwise a set GSHome makes CloseWebView reopen the GoodSam panel that was just closed.
		/// </summary>
		public void CloseViews (bool goHome = false)
		{
			if (goHome) {
				GSHome = false;
			}
			
			CloseGoodSamView ();
			CloseContactView ();
			CloseWebView ();
			CloseStoresDetailView ();
			CloseStoresMapView ();
		}
		/// <summary>
		/// Leaving the details returns to the store map rather than to the home buttons.
		/// </summary>
		public void CloseStoresDetailView ()
		{
			StoresDetailView.Visibility = ViewStates.Invisible;
			StoresMapView.Visibility = ViewStates.Visible;
			SetOpened (false);
			storesDetailOpened = false;
		}
		
		public void OpenStoresDetailView ()
		{
			StoresDetailView.Visibility = ViewStates.Visible;
			StoresMapView.Visibility = ViewStates.Invisible;
			SetOpened (false);
			storesDetailOpened = true;
		}
		
		public void CloseStoresMapView ()
		{
			StoresMapView.Visibility = ViewStates.Invisible;
			HomeButtons.Visibility = ViewStates.Visible;
			SetOpened (false);
			storesmapOpened = false;
		}
		
		public void OpenStoresMapView ()
		{
			StoresMapView.Visibility = ViewStates.Visible;
			HomeButtons.Visibility = ViewStates.Invisible;
			SetOpened (false);
			storesmapOpened = true;
		}
		
		public void CloseGoodSamView ()
		{
			GoodSamView.Visibility = ViewStates.Invisible;
			HomeButtons.Visibility = ViewStates.Visible;
			SetOpened (false);
			goodsamOpened = false;
		}
		
		/// <summary>
		/// Marks GoodSam as the origin, so a web page opened from it returns here when closed.
		/// </summary>
		public void OpenGoodSamView ()
		{
			GoodSamView.Visibility = ViewStates.Visible;
			HomeButtons.Visibility = ViewStates.Invisible;
			SetOpened (false);
			goodsamOpened = true;
			GSHome = true;
		}
		
		public void CloseContactView ()
		{
			ContactView.Visibility = ViewStates.Invisible;
			HomeButtons.Visibility = ViewStates.Visible;
			SetOpened (false);
			contactOpened = false;
		}
		public void OpenContactView ()
		{
			ContactView.Visibility = ViewStates.Visible;
			HomeButtons.Visibility = ViewStates.Invisible;
			SetOpened (false);
			contactOpened = true;
		}
		
		public void CloseWebView ()
		{
			wvWebView.Visibility = ViewStates.Invisible;
			if (GSHome) {
				OpenGoodSamView ();
			} else {
				HomeButtons.Visibility = ViewStates.Visible;
			}
			
			WebBrowser.ClearHistory ();
			WebBrowser.ClearView ();
			
			SetOpened (false);
			webViewOpened = false;
		}
		
		/// <summary>
		/// Requires _tracker to be set first. Sends a screen view named after the store, hides the
		/// four feature slots and then fills them from the first slot, one icon per true flag in
		/// the fixed order accessories, RV sales, collision center, car cash. With only RVSales and
		/// CarCash true, rvSales goes into imgSd1 and carCash into imgSd2, while slots 3 and 4 stay
		/// hidden.
		/// </summary>
		public void LoadStoreDetails (StoresDetails sd)
		{
			TextView tvTitle = FindViewById<TextView> (Resource.Id.tvSdTitle);
			TextView tvPhone = FindViewById<TextView> (Resource.Id.tvSdPhone);
			TextView tvAddress = FindViewById<TextView> (Resource.Id.tvSdAddress);
			TextView tvHours = FindViewById<TextView> (Resource.Id.tvSdHours);
			TextView tvSeasons = FindViewById<TextView> (Resource.Id.tvSdSeasons);
			TextView tvDays = FindViewById<TextView> (Resource.Id.tvSdDays);
			TextView tvServices1 = FindViewById<TextView> (Resource.Id.tvSdServices1);
			TextView tvServices2 = FindViewById<TextView> (Resource.Id.tvSdServices2);
			
			
			_tracker.SetScreenName (sd.Name + " Detail View");
			
			_tracker.Send (new HitBuilders.ScreenViewBuilder ().Build ());
			
			foreach (int id in new int[] { Resource.Id.imgSd1, Resource.Id.imgSd2, Resource.Id.imgSd3, Resource.Id.imgSd4 })
				FindViewById<ImageView> (id).Visibility = ViewStates.Invisible;
			
			int count = 0;
			if (sd.RVAccessories) {
				count++;
				AddFeature (count, Resource.Drawable.accessories);
			}
			
			if (sd.RVSales) {
				count++;
				AddFeature (count, Resource.Drawable.rvSales);
			}
			
			if (sd.CollisionCenter) {
				count++;
				AddFeature (count, Resource.Drawable.collisionCenter);
			}
			
			if (sd.CarCash) {
				count++;
				AddFeature (count, Resource.Drawable.carCash);
			}
			
			tvServices1.Text = sd.Services1;
			tvServices2.Text = sd.Services2;
			
			tvTitle.Text = sd.Name;
			tvPhone.Text = sd.Phone;
			tvAddress.Text = sd.Address;
			tvHours.Text = sd.Hours;
			tvSeasons.Text = sd.Seasons;
			tvDays.Text = sd.Days;

		}
		
		/// <summary>
		/// Slot numbers 2 to 4 pick their own image view; 1 and any other number fall back to
		/// imgSd1.
		/// </summary>
		void AddFeature (int num, int image)
		{
			ImageView imageView = FindViewById<ImageView> (Resource.Id.imgSd1);
			
			switch (num) {
			case 4:
				imageView = FindViewById<ImageView> (Resource.Id.imgSd4);
				break;
			case 3:
				imageView = FindViewById<ImageView> (Resource.Id.imgSd3);
				break;
			case 2:
				imageView = FindViewById<ImageView> (Resource.Id.imgSd2);
				break;
			default:
				break;
			}
			
			imageView.SetImageResource (image);
			imageView.Visibility = ViewStates.Visible;
		}
		#endregion
		/// <summary>
		/// Shows the web panel above the home and GoodSam panels, and installs a WebBrowser client
		/// so followed links load in this same view.
		/// </summary>
		public void ShowURL (string url)
		{					
			wvWebView.Visibility = ViewStates.Visible;
			HomeButtons.Visibility = ViewStates.Invisible;
			GoodSamView.Visibility = ViewStates.Invisible;
			
			WebView webView1 = FindViewById<WebView> (Resource.Id.webView1);
			webView1.SetWebViewClient(new MelvoNia.WebBrowser());
			webView1.Settings.JavaScriptEnabled = true;
			webView1.LoadUrl ("about:blank");
			webView1.ClearHistory ();
			webView1.LoadUrl (url);		
			webView1.ClearHistory ();	

			SetOpened (false);
			webViewOpened = true;
		}
		
		/// <summary>
		/// opened is updated immediately. When animated, any running animator is cancelled, and
		/// contentOffsetX is animated from its current value to 0 or MaxOffset over the platform's
		/// long animation time, with each frame passing through SetNewOffset.
		/// </summary>
		public void SetOpened (bool opened, bool animated = true)
		{				
			this.opened = opened;

			if (!animated) {
				SetNewOffset (offset: !opened ? 0 : MaxOffset);
			} else {
				if (animator != null) {
					animator.Cancel ();
					animator = null;
				}
				animator = ValueAnimator.OfInt (contentOffsetX, !opened ? 0 : MaxOffset);
				animator.SetInterpolator (interpolator);
				animator.SetDuration (Context.Resources.GetInteger (Android.Resource.Integer.ConfigLongAnimTime));
				
				animator.Update += (sender, e) => {
					SetNewOffset (offset: (int)e.Animation.AnimatedValue);
				};
				// Clearing animator at the end tells DispatchDraw that animation has stopped, so
				// the shadow is drawn only while open or tracking.
				animator.AnimationEnd += (sender, e) => {
					animator.RemoveAllListeners ();
					animator = null;
				};
				animator.Start ();
			}
		}

		/// <summary>
		/// Clamps the request into 0..MaxOffset (300 with a 250 px menu becomes 250) and moves the
		/// content by the difference from the old offset, because OffsetLeftAndRight shifts
		/// relative to the current position.
		/// </summary>
		void SetNewOffset (int offset)
		{			
			var old = contentOffsetX;
			this.contentOffsetX = Math.Min (Math.Max (0, offset), MaxOffset);		
			
			// Offset from contentOffsetX value in order to be able to detect changes.
			ContentView.OffsetLeftAndRight (contentOffsetX - old);
	
			// Change only flags, not state. This would be done in the end of animation.
			if (this.opened && this.contentOffsetX == 0) {
				this.opened = false;
			} else if (!this.opened && this.contentOffsetX == MaxOffset) {
				this.opened = true;
			}

			UpdateParallax ();
					
			// Forces DispatchDraw to repaint the shadow and overlay at the new position.
			Invalidate ();
		}
		void UpdateParallax ()
		{
			// ratio is 1 when closed and 0 when open, so with a 400 px menu its left edge goes to
			// -100 closed and 0 open; subtracting the current Left turns that target into the
			// relative shift.
			var ratio = (float)(MaxOffset - contentOffsetX) / (float)MaxOffset;
			MenuView.OffsetLeftAndRight ((int)(-ratio * MaxOffset * ParallaxSpeedRatio) - MenuView.Left);
		}

		/// <summary>
		/// Multi-touch is left to children, and a single-pointer gesture is taken only once
		/// CaptureMovementCheck confirms a drag.
		/// </summary>
		public override bool OnInterceptTouchEvent (MotionEvent ev)
		{
			if (ev.PointerCount != 1)
				return false;

			return CaptureMovementCheck (ev);
		}

		public override bool OnTouchEvent (MotionEvent e)
		{
			// First set flags according to touch event type and application state.
			if (e.Action == MotionEventActions.Down) {
				// Returning true on Down keeps this view receiving the rest of a gesture that no
				// child consumed.
				CaptureMovementCheck (e);
				return true;
			} 
	
			// Until a drag is recognised, events are consumed without moving anything.
			if (!isTracking && !CaptureMovementCheck (e))
				return true;
	
			// After isTracking flag was set, we obtain VelocityTracker instance.
			if (e.Action != MotionEventActions.Move || MoveDirectionTest (e))
				velocityTracker.AddMovement (e);
	
			// Then main logic related to touch event type.
			if (e.Action == MotionEventActions.Move) {		
				
				// Uses the oldest batched sample. When closed, a 120 px drag gives offset 120;
				// when open, it gives MaxOffset - 120.
				float histX = e.HistorySize > 0 ? e.GetHistoricalX(0) : e.GetX();
				int offset = (int)Math.Round(Math.Abs(histX - startX));
				SetNewOffset (!stateBeforeTracking ? Math.Max(0, offset) : MaxOffset - Math.Min(MaxOffset, offset));
				
			} else if (e.Action == MotionEventActions.Up && stateBeforeTracking == opened) {													
				
				// The 1000 unit gives pixels per second, capped at maxFlingVelocity, and a fast
				// enough fling toggles the state whatever the position. The release is settled
				// only if the drag did not already flip opened at an end.
				velocityTracker.ComputeCurrentVelocity (1000, maxFlingVelocity);
				
				if (Math.Abs(velocityTracker.XVelocity) > minFlingVelocity) {
					SetOpened (!opened);
			    } else {

					// A slow release settles at the halfway point: with a 400 px menu that is
					// closed, an offset of 250 > 200 opens it, and anything else snaps back to the
					// current state.
					if (!opened && contentOffsetX > MaxOffset / 2) {
						SetOpened (true);	
					} else if (opened && contentOffsetX < MaxOffset / 2) {
						SetOpened (false);
					} else {
						SetOpened (opened);
					}
				}		
				preTracking = isTracking = false;
			} 

			return true;
		}
		
		/// <summary>
		/// Returns true only when a drag in the opening or closing direction is confirmed. Down
		/// records the anchor, refuses a closed-state touch outside the bezel, starts a fresh
		/// VelocityTracker and sets preTracking, then returns false so children still get the
		/// touch.
		/// </summary>
		bool CaptureMovementCheck (MotionEvent ev)
		{
			if (ev.Action == MotionEventActions.Down) {
				
				startX = (int)ev.GetX ();
				startY = (int)ev.GetY ();
		
				// Disallow tracking if we are interacting with another view in a bezel area.
				if (!opened && startX > this.Context.ToPixels (BezelArea))
					return false;
				
				// Initialize velocity tracker.
				if (velocityTracker != null)
					velocityTracker.Recycle ();
				velocityTracker = VelocityTracker.Obtain ();
				velocityTracker.AddMovement (ev);
				
				preTracking = true;
				stateBeforeTracking = opened;
				
				return false;
			} 

			// reset flags on UP events
			if (ev.Action == MotionEventActions.Up) {
				preTracking = isTracking = false;
			} 

			if (!preTracking)
				return false;
			
			velocityTracker.AddMovement (ev);
		
			if (ev.Action == MotionEventActions.Move) {
				// Moving the wrong way or too far vertically abandons the gesture until the next
				// Down.
				if (!MoveDirectionTest (ev)) {
					preTracking = false;
					return false;
				}

				// Calculate current distance between touch points.
				double distance = Math.Sqrt (Math.Pow (ev.GetX () - startX, 2.0) + Math.Pow (ev.GetY () - startY, 2.0));
				
				// Down at (10,100) followed by Move to (30,105) gives a distance of about 20.6 px,
				// and tracking starts only if that reaches pagingTouchSlop.
				if (distance < pagingTouchSlop)
					return false;
			}
		
			// Move started, so update start positions.
			startX = (int)ev.GetX ();
			startY = (int)ev.GetY ();
		
			isTracking = true;
		
			return true;
		}

		bool MoveDirectionTest (MotionEvent e)
		{
			// When closed, x must be at or right of startX; when open, at or left of it. In both
			// cases vertical drift must stay under touchSlop.
			return (!stateBeforeTracking ? e.GetX () >= startX : e.GetX () <= startX) && Math.Abs (e.GetY () - startY) < touchSlop;
		}

		/// <summary>
		/// Drawing after the children puts the shadow and overlay on top; both are drawn only while
		/// open, tracking or animating.
		/// </summary>
		protected override void DispatchDraw (Canvas canvas)
		{				
			base.DispatchDraw (canvas);
					
			if (opened || isTracking || animator != null) {
				canvas.Save ();
				// An 8 dp strip whose right edge sits exactly at the content's left edge.
				shadowDrawable.SetBounds (0, 0, Context.ToPixels(8), Height);
				canvas.Translate (ContentView.Left - shadowDrawable.Bounds.Width(), 0);
				shadowDrawable.Draw (canvas);
				canvas.Restore ();
				
				if (contentOffsetX != 0) {
					var ratio = (float)(MaxOffset - contentOffsetX) / (float)MaxOffset;
					
					// With a 400 px menu at offset 200, ratio 0.5 gives alpha 85; fully open gives
					// 0. The overlay covers the menu area left of the content.
					overlayPaint.Alpha = Math.Max (0, (int)(MaxOverlayAlpha * ratio));

					if (overlayPaint.Alpha > 0) {
						canvas.DrawRect (0, 0, ContentView.Left, Height, overlayPaint);
					}
				}
				// Keeps the panels' left edges in step with the content, so they slide with it.
				wvWebView.Left = ContentView.Left;
				ContactView.Left = ContentView.Left;
				GoodSamView.Left = ContentView.Left;
				StoresDetailView.Left = ContentView.Left;
				StoresMapView.Left = ContentView.Left;
			}
		}
		
		class SmoothInterpolator: Java.Lang.Object, ITimeInterpolator
		{
			public float GetInterpolation (float input)
			{
				// Ease-out curve (t-1)^5+1: 0 maps to 0, 0.5 to 0.96875 and 1 to 1, so most of the
				// movement happens early.
				return (float)Math.Pow (input - 1, 5) + 1;
			}
		}	
	}
}
