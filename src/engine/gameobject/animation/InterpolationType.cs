/*
 * Gives an interpolation multiplier from elapsed and total frame time, or from a factor.
 */
using System.Runtime;
namespace com.alrania.engine.gameobject.animation
{
	public interface InterpolationType
	{
		float getMultiplier(int timeIntoFrame, int totalFrameTime);
		float getMultiplier(float factor);
	}
}
