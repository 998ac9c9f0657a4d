/*
 * Places a chest as an ENEMY object. add stamps the shared template with animation 1, energy 1,
 * extraInteger and collisionWith set to 1 and the given position, then adds it with the script
 * supplied at construction.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash.platformspecials {
	public class Chest : PlatformSpecial {
		private Script script;
		private GameObject objectInit;
		private Engine engine;
		
		public Chest (Engine engine, GameObject objectInit, Script script) {
			this.engine = engine;
			this.script = script;
			this.objectInit = objectInit;
		}
		
		public void add (float x, float y) {
			objectInit.animationRunnerVariables.animation = 1;
			objectInit.extraInteger = 1;
			objectInit.energy = 1;
			objectInit.collisionWith = 1;
			objectInit.position.init (x, y);
			engine.gameObjectManager.addObject (GameObjectManager.ENEMY, objectInit, script);
		}
	}
}
