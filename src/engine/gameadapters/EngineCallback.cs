/*
 * Defines the hooks a game implements so the engine can call back into it: window creation and
 * initialization, emitter and object creation, collisions, deaths and removals, drawing, per-frame
 * updates, and queries for positions, screen size, clipping, text and bullet patterns. Several
 * hooks return bool, letting the game answer a question or report a decision back to the engine.
 * Others hand back objects the engine asks for, such as scripts, game objects and vectors.
 */
using System.Runtime;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
namespace com.alrania.engine.gameadapters
{
	public interface EngineCallback
	{
		void createWindows(WindowCollection windowCollection, Engine engine);
		void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection);
		bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy);
		/// <summary>
		/// Receives the object about to be created and its creator, and returns a GameObject back
		/// to the engine.
		/// </summary>
		GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy);
		bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables);
		void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine);
		bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine);
		void objectDead(GameObject go, Engine e);
		void draw(Engine engine);
		void drawPressStartScreen(Engine engine);
		bool shouldQuit();
		bool willDrawLayer(BackgroundLayerData backgroundLayerData);
		ColoredCharacterIntArray getText(string text);
		V2 getScreenSizeInTiles();
		void removed(GameObject gameObject, Engine engine);
		V2 getPlayerPosInScreenSpace();
		Script getBulletPatternScript(int type);
		GameObject getBulletPatternGameObject(int type, float x, float y);
		GameObject getPlayerObjectForAim(GameObject gameObject);
		V2 getBackgroundPosition();
		V4 getClippingArea();
		bool shouldRunShowingWindow();
		/// <summary>
		/// Gets one input helper for a single player index, whereas frameUpdate receives the whole
		/// helper array.
		/// </summary>
		void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine);
		bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters);
		bool shouldEngineControlledObjectAndBackgroundBeUpdated();
		void energyDecrease(int[] energyDecreses);
		void fireBulletPattern(int bulletPattern, GameObject gameObject);
		void quickInit();
	}
}
