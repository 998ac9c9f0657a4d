/*
 * Steers a game object toward a target each update. It turns the movement angle, the facing
 * rotation or both by a fixed step toward the angle between collision centers in screen space. The
 * target is either the closest object in a running collection or the object at a fixed index. The
 * caller supplies two scratch game objects, so the screen-space conversion runs on tmpGo and
 * tmpGo2 rather than on the real objects.
 */
using com.alrania.engine.gameobject;

namespace com.alrania.engine.util
{
	public class Aim
	{
		/// <summary>
		/// The type values act as bit flags: TYPE_MOVEMENT_FACING (3) contains both TYPE_MOVEMENT
		/// and TYPE_FACING.
		/// </summary>
		public static int TYPE_MOVEMENT = 1;
		public static int TYPE_FACING = 2;
		public static int TYPE_MOVEMENT_FACING = 3;
		
		
		public static int TARGET_TYPE_CLOSEST_OBJECT = 0;
		public static int TARGET_TYPE_OBJECT = 1;
		
		public bool active;
		public int type;
		public int targetType;
		public float speed;
		private RunningGameObjectCollection targetGameObjects;
		private int objectNumber;
		
		private float offset;
		
		private V2 tmpVector;
		private V2 tmpVector2;
		
		public Aim()
		{
			tmpVector = new V2();
			tmpVector2 = new V2();
		}
		
		public void init(Aim aim)
		{
			active = aim.active;
			type = aim.type;
			targetType = aim.targetType;
			speed = aim.speed;
			targetGameObjects = aim.targetGameObjects;
			objectNumber = aim.objectNumber;
			offset = aim.offset;
		}
		
		public void init(int targetType, int type, float speed, float offset, RunningGameObjectCollection targetGameObjects, int objectNumber)
		{
			active = true;
			this.targetType = targetType;
			this.type = type;
			this.speed = speed;
			this.targetGameObjects = targetGameObjects;
			this.objectNumber = objectNumber;
			this.offset = offset;
		}
		
		public void update(GameObject gameObject, GameObject tmpGo, GameObject tmpGo2, V2 cameraPosition)
		{
			tmpGo2.init(0, gameObject, null, 0);
			
			if (!active)
				return;
			
			if(targetType == TARGET_TYPE_CLOSEST_OBJECT)
			{
				tmpGo.init(0, targetGameObjects.getClosestObject(gameObject.position, true), null, 0);
			}
			else
			{
				tmpGo.init(0, targetGameObjects.get(objectNumber), null, 0);			
			}
			
			// An inactive target leaves the angles untouched for this update.
			if (!tmpGo.active)
				return;

			tmpGo.toScreenSpace(cameraPosition);
			tmpGo2.toScreenSpace(cameraPosition);		
			tmpVector2.clear();
			tmpVector2.add(tmpGo2.getCenteredCollisionPosition());
			tmpVector.set(tmpVector2, tmpGo.getCenteredCollisionPosition());

			float angle = tmpVector.getAngle();
			
			// Subtracting offset makes the object aim that many degrees away from the direct line.
			angle = angle - offset;
			
			if((type & TYPE_MOVEMENT) != 0)
				gameObject.movement.angle += getClosestRotationDirection(gameObject.movement.angle, angle) * speed;
			if((type & TYPE_FACING) != 0)
				gameObject.rotation += getClosestRotationDirection(gameObject.rotation, angle) * speed;
		}
		
		/// <summary>
		/// Wraps the difference into [-180, 180) and returns the sign of the shorter turn. With a0
		/// = 350 and a1 = 10, diff is 340, which wraps to -20, so the result is +1 and the angle
		/// turns up through 360.
		/// </summary>
		private float getClosestRotationDirection(float a0, float a1)
		{
			float diff = a0 % 360 - a1 % 360;
	        if (diff >= 180)
	        	diff = diff - 360;
	        if (diff < -180)
	        	diff = diff + 360;
			
			if(diff > 0) return -1;
			if(diff < 0) return 1;
			return 0;
		}
	}
}
