/*
 * Hook run when an object is created, given the TwinTigerShark game, the new object, its creator
 * and the engine.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.games.twintigershark;
namespace com.alrania.games.twintigershark
{
	public interface Difficulty
	{
		void objectCreated(TwinTigerShark tts, GameObject gameObject, GameObject createdBy, Engine engine);
	}
}
