// Stand-in for Android.Widget: only what MelvoNia calls.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context, null)
		{
		}

		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public FrameLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class TextView : View
	{
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public string Text { get; set; }

		public void SetWidth (int pixels)
		{
			// Writes the layout params, where Android's TextView fixes its minimum and maximum
			// width instead; SetHeight likewise.
			LayoutParameters.Width = pixels;
		}

		public void SetHeight (int pixels)
		{
			LayoutParameters.Height = pixels;
		}
	}

	public class Button : TextView
	{
		public Button (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public int ImageResource { get; private set; }

		public void SetImageResource (int resId)
		{
			ImageResource = resId;
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}
