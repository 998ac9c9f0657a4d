/*
 * An application state that gets its parent manager and the previous state's result on init, then
 * takes frame updates and drawing, and ends with done. It receives the same emitter, object and
 * collision events as EngineCallback, with matching parameters, and supplies a background position
 * and text.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
namespace com.alrania.games.flowers.appstates
{
	public interface AppState
	{
		void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager);
		/// <summary>
		/// frameUpdate returns a bool and takes the parent manager, as mainCharacterUpdate does,
		/// plus the full input helper array.
		/// </summary>
		bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] InputAdapters);
		void draw();
		bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy);
		bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine);
		void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine);
		void objectDead(GameObject go, Engine e);
		V2 getBackgroundPosition();
		void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine);
		void done(Engine engine);
		ColoredCharacterIntArray getTextFor(string text);
	}
}
