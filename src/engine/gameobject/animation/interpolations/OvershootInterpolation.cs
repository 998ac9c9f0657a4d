/*
 * Damped-oscillation curve that overshoots 1 and settles back: 1 − e^(−damping·t)·(cos ωt +
 * (damping/ω)·sin ωt), with progress scaled so t runs from 0 to 4.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations {
	public class OvershootInterpolation : InterpolationType {

		private float C = 3;
		private float damping = 2;
		
		private float omegaD;
		private float KLAM;
		
		public OvershootInterpolation () {
			
			// With C 3 and damping 2, omegaD is √5 ≈ 2.236 and KLAM ≈ 0.894. At t 0 the result is
			// exactly 0, and by t 4 the e^(−8) factor leaves it within about 0.0004 of 1.
			omegaD = StaticHolder.math.squareRootOf (C*C - damping*damping);
			KLAM = damping/omegaD;
			
		}
		
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {
			float t = timeIntoFrame / (float)totalFrameTime * 4;
			
			float x = StaticHolder.math.getDegreesOfRadians (omegaD * t);
			
			return 1f - StaticHolder.math.e(-damping*t) * (StaticHolder.math.cos(x) + KLAM * StaticHolder.math.sin(x));
		}
		
		public float getMultiplier (float factor) {
			float t = factor * 4;
			float x = StaticHolder.math.getDegreesOfRadians (omegaD * t);
			return 1f - StaticHolder.math.e(-damping*t) * (StaticHolder.math.cos(x) + KLAM * StaticHolder.math.sin(x));
		}
		
	}
}
