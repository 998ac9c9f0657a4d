/*
 * Spawns an axe: the constructor fetches the axe.txt script once, and each add call reconfigures
 * the one objectInit given and hands it, with that script, to the game object manager.
 */
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
using com.alrania.engine;

namespace com.alrania.games.knightslash.platformspecials
{


	public class Axe : PlatformSpecial
	{
		
		private Script script;
		private GameObject objectInit;
		private Engine engine;

		public Axe(Engine engine, GameObject objectInit)
		{
			this.engine = engine;
			this.script = engine.getScriptCollection().get("axe.txt");
			this.objectInit = objectInit;
		}

		public void add(float x, float y)
		{
			int initialVerticalOffset = 560;
			this.objectInit.animationRunnerVariables.animation = 3;
			this.objectInit.extraInteger = 3;
			this.objectInit.energy = 99999;
			this.objectInit.collisionWith = 2;
			// The object starts 560 units above the requested y.
			this.objectInit.position.init(x, y - initialVerticalOffset);
			this.engine.gameObjectManager.addObject(0, this.objectInit, this.script);
		}

	}

}
