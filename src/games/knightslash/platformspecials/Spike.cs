/*
 * Places a spike enemy by writing spike settings into a shared template and adding it through the
 * game object manager. The template is changed in place on every call.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.knightslash.platformspecials {
	public class Spike:PlatformSpecial {
		private Script script;
		private GameObject objectInit;
		private Engine engine;
		
		public Spike(Engine engine, GameObject objectInit, Script script) {
			this.engine = engine;
			this.script = script;
			this.objectInit = objectInit;
		}
		
		public void add(float x, float y) {
			objectInit.animationRunnerVariables.animation = 5; // Spike
			objectInit.extraInteger = 5; // Enemy type = Static spike
			objectInit.energy = 9999; // Almost immortal
			objectInit.collisionWith = 2;
			// The spike is added 40 units right of the given x; y is used as given.
			objectInit.position.init(x + 40, y);
			engine.gameObjectManager.addObject(GameObjectManager.ENEMY, objectInit, script);
		}
	}
}
