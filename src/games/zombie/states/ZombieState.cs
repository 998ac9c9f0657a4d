/*
 * One zombie game state driven by ZombieStateManager: initialized with a ZombieStateResult,
 * updated with all input helpers, drawn, and told of actions with a parameter and controller
 * index.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.input;
namespace com.alrania.games.zombie.states
{
	public interface ZombieState
	{
		void update(ZombieStateManager stateManager, Engine engine, WindowInputHelper[] InputAdapters);
		void init(Engine engine, ZombieStateResult result);
		void draw(Engine engine);
		void actionFired(ZombieStateManager stateManager, Engine engine, string action, string parameter, int controllerIndex);
	}
}
