/*
 * Spawns a spider in object group 0 above a platform at a random height. The template object is
 * shared, so each call overwrites its animation, energy, collision and position before spawning.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.adapters;

namespace com.alrania.games.knightslash.platformspecials
{
public class Spider : PlatformSpecial
{
	private Script script;
	private GameObject objectInit;
	private Engine engine;

	public Spider(Engine engine, GameObject objectInit, Script script)
	{
		this.engine = engine;
		this.script = script;
		this.objectInit = objectInit;
	}

	public void add(float x, float y)
	{
		// diff lies in 0 to 127, so the spider appears 40 to 167 units above y.
		int diff = (int)(StaticHolder.math.random() * 128);
		this.objectInit.animationRunnerVariables.animation = 2;
		this.objectInit.energy = 1;
		this.objectInit.extraInteger = 2;
		this.objectInit.collisionWith = 0;
		this.objectInit.position.init(x, y - 40 - diff);
		this.engine.gameObjectManager.addObject(0, this.objectInit, this.script);
	}
}
}
