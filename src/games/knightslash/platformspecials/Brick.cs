/*
 * Spawns three randomized objects that run the "brick.txt" script near a given point. It rewrites
 * one shared template object before each hand-off to the engine's object manager.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine;
using com.alrania.engine.adapters;

namespace com.alrania.games.knightslash.platformspecials
{
	public class Brick : PlatformSpecial
	{
		private Script script;
		private GameObject objectInit;

		private Engine engine;

		public Brick (Engine engine, GameObject objectInit)
		{
			this.engine = engine;
			script = engine.getScriptCollection ().get ("brick.txt");
			this.objectInit = objectInit;
		}

		public void add (float x, float y)
		{
			for (int i = 0; i < 3; i++) {
				objectInit.animationRunnerVariables.animation = 7;
				objectInit.extraInteger = 6;
				if (StaticHolder.math.random () > 0.5) {
					objectInit.animationRunnerVariables.animation = 6;
				}
				objectInit.energy = 1;
				objectInit.collisionWith = 0;
				// xx lies in [-100, 100), and the y position lies 480 to just under 630 below the
				// given y. For example, random 0.25 gives xx = -50.
				float xx = -100 + (float)StaticHolder.math.random () * 200;
				float yy = (float)StaticHolder.math.random () * 150;
				objectInit.position.init (x + xx, y - 480 - yy);
				engine.gameObjectManager.addObject (0, objectInit, script);
			}
		}
	}
}
