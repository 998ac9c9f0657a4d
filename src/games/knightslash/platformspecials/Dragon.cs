/*
 * Adds a scripted object driven by dragon.txt, which the constructor loads once. Each add call
 * rewrites the shared objectInit template: animation 10, extraInteger 10, collisionWith 0, and
 * energy 1, or 5 when endDragon is set. It then adds the template at the given point and makes the
 * result screen-relative.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash.platformspecials
{
	public class Dragon : PlatformSpecial
	{
		
		public const int DRAGON_ENERGY = 5;
		public const int SMALL_DRAGON_ENERGY = 1;
		public const string DRAGON_ENERGY_STRING = "/5";
		private Script script;
		
		private GameObject objectInit;
		private Engine engine;
		
		private bool endDragon;
		
		public Dragon (Engine engine, GameObject objectInit, bool endDragon)
		{
			this.engine = engine;
			this.objectInit = objectInit;
			this.endDragon = endDragon;
			script = engine.getScriptCollection().get("dragon.txt");
			
		}
		
		public void add(float x, float y) {
			objectInit.animationRunnerVariables.animation = 10;
			objectInit.extraInteger = 10;
			objectInit.energy = 1;
			if (endDragon) {
				objectInit.energy = 5;
			}
			objectInit.collisionWith = 0;
			objectInit.position.init (x, y);

			GameObject gameObject =engine.gameObjectManager.addObject(0, objectInit, script);

			// Screen-relative mode is set on the object addObject returns, not on the template.
			gameObject.relative.value = RelativeType.SCREEN;
		}
	}
}
