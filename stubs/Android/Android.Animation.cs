// Stand-in for Android.Animation: an animator runs its frames through its interpolator when started, then ends.
using System;

namespace Android.Animation
{
	public interface ITimeInterpolator
	{
		float GetInterpolation (float input);
	}

	public class ValueAnimator
	{
		const int FrameTime = 16;
		int start, end;
		long duration = 300;
		ITimeInterpolator interpolator;
		bool canceled;

		public event EventHandler<AnimatorUpdateEventArgs> Update;
		public event EventHandler AnimationEnd;

		public object AnimatedValue { get; private set; }

		public static ValueAnimator OfInt (params int[] values)
		{
			return new ValueAnimator { start = values [0], end = values [values.Length - 1] };
		}

		public void SetInterpolator (ITimeInterpolator value)
		{
			interpolator = value;
		}

		public ValueAnimator SetDuration (long duration)
		{
			this.duration = duration;
			return this;
		}

		public void Start ()
		{
			// Runs every frame at once on the caller's thread before returning, where Android's
			// start only schedules frames; a null interpolator throws here instead of getting a
			// default.
			for (float elapsed = 0; !canceled && elapsed < 1;) {
				elapsed = Math.Min (1, elapsed + (float)FrameTime / duration);
				AnimatedValue = (int)(start + interpolator.GetInterpolation (elapsed) * (end - start));
				Update?.Invoke (this, new AnimatorUpdateEventArgs (this));
			}
			AnimationEnd?.Invoke (this, EventArgs.Empty);
		}

		public void Cancel ()
		{
			canceled = true;
		}

		public void RemoveAllListeners ()
		{
			Update = null;
			AnimationEnd = null;
		}

		public class AnimatorUpdateEventArgs : EventArgs
		{
			public AnimatorUpdateEventArgs (ValueAnimator animation)
			{
				Animation = animation;
			}

			public ValueAnimator Animation { get; }
		}
	}
}
