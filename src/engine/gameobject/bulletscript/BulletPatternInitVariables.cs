/*
 * Holds a bullet pattern's starting owner object, sequence, angle and position, which init copies
 * from another instance.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject.bulletscript {
	public class BulletPatternInitVariables {
		public GameObject gameObject;
		public BulletPatternSequence bulletPatternSequence;
		public float angle;
		public V2 position;

		public BulletPatternInitVariables ()
		{
			position = new V2 ();
		}

		public void init (BulletPatternInitVariables init)
		{
			this.bulletPatternSequence = init.bulletPatternSequence;
			this.angle = init.angle;
			// Copies coordinates into the V2 made in the constructor, so this instance keeps its
			// own position.
			this.position.x = init.position.x;
			this.position.y = init.position.y;
			this.gameObject = init.gameObject;
		}
	}
}
