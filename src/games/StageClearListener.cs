/*
 * Single callback, action, run with the Oscar game and the engine when a stage is cleared.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.games;
namespace com.alrania.games
{
	public interface StageClearListener
	{
		void action(Oscar oscar, Engine engine);
	}
}
