/*
 * Ease-out curve: returns the sine of progress times a quarter turn, so it rises quickly at first
 * and levels off at 1.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations {
	public class EaseOutInterpolation : InterpolationType {
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {
			
			// For example, 30 of 60 gives 0.5 × π/2 radians, which is 45 degrees, and sin returns
			// about 0.707.
			float a = timeIntoFrame / (float)totalFrameTime * (float)(StaticHolder.math.getPI() / 2);
			
			a = StaticHolder.math.getDegreesOfRadians(a);
			
			return StaticHolder.math.sin (a);
		}
		
		/// <summary>
		/// Quarter sine: 0 at factor 0, 1 at factor 1.
		/// </summary>
		public float getMultiplier (float factor) {
			
			float a = StaticHolder.math.getDegreesOfRadians(factor * (float)(StaticHolder.math.getPI() / 2));
			
			return StaticHolder.math.sin (a);
		}
	}
}
