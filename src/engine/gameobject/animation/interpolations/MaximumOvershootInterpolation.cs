/*
 * Maps progress from 0 to 1 onto a damped oscillation that starts at 0, swings past 1 and settles
 * back toward it.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
	using StaticHolder = com.alrania.engine.adapters.StaticHolder;

	public class MaximumOvershootInterpolation : InterpolationType
	{
		private float frequency;
		private float ratio;

		//Maximum overshoot
		private float magnitude = 3.0f; //Magnitude of oscillation
		private float steepness = 1f; //Steepness modifier

		public MaximumOvershootInterpolation()
		{
			// With magnitude 3 and steepness 1, frequency is sqrt(8) ≈ 2.83 and ratio ≈ 0.35.
			frequency = StaticHolder.math.squareRootOf((magnitude * magnitude) - (steepness * steepness));
			ratio = steepness / frequency;
		}
		public virtual float getMultiplier(int timeIntoFrame, int totalFrameTime)
		{
			// Progress is stretched to t from 0 to 4. At t = 4 the e() decay factor keeps the
			// result within about 0.02 of 1.
			float t = ((float) timeIntoFrame / totalFrameTime) * 4.0f;
			float d = StaticHolder.math.getDegreesOfRadians(frequency * t);
			return 1 - StaticHolder.math.e(-steepness * t) * (StaticHolder.math.cos(d) + ratio * StaticHolder.math.sin(d));
		}

		public virtual float getMultiplier(float factor)
		{
			float t = factor * 4.0f;
			float d = StaticHolder.math.getDegreesOfRadians(frequency * t);
			return 1 - StaticHolder.math.e(-steepness * t) * (StaticHolder.math.cos(d) + ratio * StaticHolder.math.sin(d));
		}
	}
}
