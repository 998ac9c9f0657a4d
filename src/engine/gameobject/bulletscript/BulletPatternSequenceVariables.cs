/*
 * Holds the running state of one bullet pattern sequence: step index, delay counter, flags, angle,
 * position and the owning game object with its id; it has no behavior.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject.bulletscript
{
	public class BulletPatternSequenceVariables
	{
		public int index = 0;
		public BulletPatternSequence sequence;
		public int delayCounter;
		public bool active;
		public bool loopSequensce;
		public float angle;
		public  BulletPatternInitVariables init = new  BulletPatternInitVariables();
		
		public V2 pos = new V2();
		public BulletPatternObject bulletPatternObject = new BulletPatternObject();
		public GameObject gameObject;
		public int gameObjectId;
	}
}
