/*
 * Gives fixed answers when another object is the gravity runner target: the impact property is
 * always 1 and setStandingAtBottom always returns false. The y difference is measured against ey0
 * of the shared CollisionArea.tmp1, so that area must be filled in before getYDiff is called.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject
{
	public class GravityRunnerTargetObject : GravityRunnerTarget
	{
		public float getYDiff(float y, V2 cameraPosition)
		{
			float cy1 = CollisionArea.tmp1.ey0;
			return y - cameraPosition.y - cy1 - 1;
		}

		public int getImpactProperty(float x, float y)
		{
			return 1;
		}

		public bool setStandingAtBottom(float x, float y) 
		{
			return false;
		}
	}
}
