// Stand-in for Android.Graphics: nothing is rendered off a device.
namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;

		Color (int argb)
		{
			this.argb = argb;
		}

		public static Color Black {
			get { return Argb (255, 0, 0, 0); }
		}

		public static Color Argb (int alpha, int red, int green, int blue)
		{
			return new Color (alpha << 24 | red << 16 | green << 8 | blue);
		}

		public int ToArgb ()
		{
			return argb;
		}
	}

	public class Paint
	{
		public Color Color { get; set; }
		public bool AntiAlias { get; set; }
		public int Alpha { get; set; }
	}

	public class Rect
	{
		public Rect (int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; }
		public int Top { get; }
		public int Right { get; }
		public int Bottom { get; }

		public int Width ()
		{
			return Right - Left;
		}
	}

	public class Canvas
	{
		int saveCount;

		public int Save ()
		{
			// Counts from 0, where Android's save count starts at 1; an unmatched Restore never
			// throws here, unlike Android.
			return saveCount++;
		}

		public void Restore ()
		{
			saveCount--;
		}

		public void Translate (float dx, float dy)
		{
		}

		public void DrawRect (float left, float top, float right, float bottom, Paint paint)
		{
		}
	}
}
