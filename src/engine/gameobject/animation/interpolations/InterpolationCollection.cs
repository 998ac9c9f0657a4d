/*
 * Builds one instance of each of six interpolation kinds and hands them out by fixed index, 0 for
 * linear up to 5 for ease-in-out, so callers choose an easing curve by number.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
	public class InterpolationCollection
	{
		private InterpolationType[] interpolations;
		
		public InterpolationCollection()
		{
			this.interpolations = new InterpolationType[6];
			this.interpolations[0] = new LinearInterpolation();
			this.interpolations[1] = new OvershootInterpolation();
			this.interpolations[2] = new MaximumOvershootInterpolation();
			this.interpolations[3] = new EaseOutInterpolation();
			this.interpolations[4] = new EaseInInterpolation();
			this.interpolations[5] = new EaseInOutInterpolation();
		}
		
		public virtual InterpolationType interpolation(int interpolation)
		{
			// The index must be 0 to 5.
			return this.interpolations[interpolation];
		}
	}
}
