/*
 * Answers position queries: y difference against a camera position, impact property, and standing
 * at bottom.
 */
using System.Runtime;
using com.alrania.engine.util;
namespace com.alrania.engine.gameobject
{
	public interface GravityRunnerTarget
	{
		float getYDiff(float y, V2 cameraPosition);
		int getImpactProperty(float x, float y);
		bool setStandingAtBottom(float x, float y);
	}
}
