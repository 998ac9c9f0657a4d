/*
 * One state of this game: initialized with the engine, updated each frame with all input helpers,
 * drawn, and asked whether the showing window should run.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.games.feathered;
namespace com.alrania.games.feathered
{
	public interface State
	{
		void frameUpdate(Engine engine, WindowInputHelper[] inputAdapters);
		void init(Engine engine);
		void draw(Engine engine);
		bool shouldRunShowingWindow();
	}
}
