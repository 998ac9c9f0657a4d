/*
 * Eases from 0 to 1 along a half cosine, (1 - cos(pi*t)) / 2, where t is the share of the frame
 * already done. t values of 0, 0.5 and 1 give 0, 0.5 and 1.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
	using StaticHolder = com.alrania.engine.adapters.StaticHolder;

	public class EaseInOutInterpolation : InterpolationType
	{
		public virtual float getMultiplier(int timeIntoFrame, int totalFrameTime)
		{
			float r = (float) timeIntoFrame / totalFrameTime * (float) StaticHolder.math.getPI();
			// The angle passes through getDegreesOfRadians before cos, so this math adapter
			// receives degrees.
			r = StaticHolder.math.getDegreesOfRadians(r);
			return -0.5f * (StaticHolder.math.cos(r) - 1);
		}

		public virtual float getMultiplier(float factor)
		{
			float r = StaticHolder.math.getDegreesOfRadians(factor * (float) StaticHolder.math.getPI());
			return -0.5f * (StaticHolder.math.cos(r) - 1);
		}
	}
}
