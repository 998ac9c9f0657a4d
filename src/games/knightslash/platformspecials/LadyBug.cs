/*
 * Places a ladybug as an ENEMY object. The script comes from "ladybug.txt" in the engine's script
 * collection. add stamps the shared template with animation 13, copies that value into
 * extraInteger, sets energy 1 and collisionWith 0, and adds it at the given position.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash.platformspecials {
	public class LadyBug : PlatformSpecial {
		private Script script;
		private GameObject objectInit;
		private Engine engine;
		
		public LadyBug (Engine engine, GameObject objectInit) {
			this.engine = engine;
			this.script = engine.getScriptCollection().get ("ladybug.txt");
			this.objectInit = objectInit;
		}
		
		public void add (float x, float y) {
			objectInit.animationRunnerVariables.animation = 13;
			objectInit.extraInteger = objectInit.animationRunnerVariables.animation;
			objectInit.energy = 1;
			objectInit.collisionWith = 0;
			
			objectInit.position.init (x, y);
			engine.gameObjectManager.addObject (GameObjectManager.ENEMY, objectInit, script);
		}
	}
}
