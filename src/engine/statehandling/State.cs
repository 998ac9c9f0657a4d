/*
 * One engine state driven by a StateManager: initialized with a StateResult, updated with all
 * input helpers, drawn, and told of actions with a parameter and controller index.
 */
using System.Runtime;
using com.alrania.engine.input;
namespace com.alrania.engine.statehandling
{
	public interface State
	{
		void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters);
		void init(Engine engine, StateResult result);
		void draw(Engine engine);
		void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex);
	}
}
