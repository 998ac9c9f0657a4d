/*
 * Implements the engine callback interface with no behaviour: every hook either does nothing,
 * returns false, or returns null. No state is held, so the hooks may be called in any order and
 * any number of times with the same result.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games;

namespace com.alrania.games.thatdongnguyrules
{
    public class ThatDongnGuyRules : com.alrania.engine.gameadapters.EngineCallback
    {
        public void createWindows(WindowCollection windowCollection, Engine engine)
        {
        }

        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
        }

        /// <summary>
        /// Both emitter hooks leave the passed objects and script untouched. The creating hook
        /// answers false and the will-create hook answers null.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            return false;
        }

        public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            return null;
        }

        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return false;
        }
        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
        }

        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            return false;
        }

        public void objectDead(GameObject go, Engine e)
        {
        }

        public void draw(Engine engine)
        {
        }

        public void drawPressStartScreen(Engine engine)
        {
        }

        /// <summary>
        /// This callback never asks the engine to quit.
        /// </summary>
        public bool shouldQuit()
        {
            return false;
        }

        public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {
            return false;
        }

        public ColoredCharacterIntArray getText(string text)
        {
            return null;
        }

        /// <summary>
        /// The geometry queries here and below (screen size in tiles, player position, background
        /// position and clipping area) all return null. A caller that reads a component of one of
        /// these results would meet null.
        /// </summary>
        public V2 getScreenSizeInTiles()
        {
            return null;
        }

        public void removed(GameObject gameObject, Engine engine)
        {
        }

        public V2 getPlayerPosInScreenSpace()
        {
            return null;
        }

        /// <summary>
        /// The bullet pattern lookups return no script and no object, whatever type and position
        /// they are given.
        /// </summary>
        public Script getBulletPatternScript(int type)
        {
            return null;
        }

        public GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            return null;
        }

        public GameObject getPlayerObjectForAim(GameObject gameObject)
        {
            return null;
        }

        public V2 getBackgroundPosition()
        {
            return null;
        }

        public V4 getClippingArea()
        {
            return null;
        }

        public bool shouldRunShowingWindow()
        {
            return false;
        }

        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
        }

        /// <summary>
        /// Reports false on every frame and reads neither the engine nor the input array.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            return false;
        }

        public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return false;
        }

        /// <summary>
        /// The energy array passed in is ignored and left unchanged.
        /// </summary>
        public void energyDecrease(int[] energyDecreses)
        {
        }

        public void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
        }

        public void quickInit()
        {
        }
    }
}
