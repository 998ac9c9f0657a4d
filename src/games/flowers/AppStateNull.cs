/*
 * A do-nothing state that AppStateManager uses as its starting state and for unknown state names.
 * Its methods have empty bodies or return false or null, so calling any of them on the current
 * state has no effect.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.flowers.appstates;
using com.alrania.engine;

namespace com.alrania.games.flowers
{
	public class AppStateNull : AppState
	{
		public void init(Engine engine, AppStateResult res, AppStateManager parent) {
		}

		public bool frameUpdate(AppStateManager stateManager, Engine engine, WindowInputHelper[] InputAdapters) {
			return false;
		}

		public void draw() {
		}

		public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
			return false;
		}

		public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
			return false;
		}

		public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
		}

		public void objectDead(GameObject go, Engine e) {
		}

		/// <summary>
		/// Callers that ask this state for a background position receive null.
		/// </summary>
		public V2 getBackgroundPosition() {
			return null;
		}

		public void mainCharacterUpdate(AppStateManager stateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
		}

		public void done(Engine engine) {
		}

		/// <summary>
		/// Callers that ask this state for text receive null.
		/// </summary>
		public ColoredCharacterIntArray getTextFor(string text) {
			return null;
		}
	}
}
