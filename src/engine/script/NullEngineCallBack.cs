/*
 * Implements EngineCallback with no behaviour, so the engine can run with no game attached. Every
 * hook does nothing or returns a fixed default: false, null, or one of the two shared empty
 * vectors. Two hooks are the exceptions: shouldEngineControlledObjectAndBackgroundBeUpdated and
 * emmiterWillCreateBulletPattern both return true, so the engine keeps updating its own objects
 * and may create bullet patterns.
 */
using com.alrania.engine.gameadapters;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
namespace com.alrania.engine.script
{
    public class NullEngineCallback : EngineCallback
    {
        /// <summary>
        /// One V2 instance is created in the constructor and returned by getBackgroundPosition,
        /// getScreenSizeInTiles and getPlayerPosInScreenSpace alike.
        /// </summary>
        V2 nullV2;
        V4 nullV4;
        public NullEngineCallback()
        {
            nullV2 = new V2();
            nullV4 = new V4();
        }
        public void createWindows(com.alrania.engine.windowsystem.WindowCollection windowCollection, com.alrania.engine.Engine engine)
        {
        }

        public void engineInitialized(Engine engine, com.alrania.engine.adapters.AdapterCollection adapterCollection, com.alrania.engine.gameobject.GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
        }

        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
        }

        /// <summary>
        /// Returns the shared empty vector built by V2's parameterless constructor, not a new
        /// object on each call.
        /// </summary>
        public V2 getBackgroundPosition()
        {
            return nullV2;
        }

        /// <summary>
        /// The clipping area is the empty V4 built once in the constructor.
        /// </summary>
        public V4 getClippingArea()
        {
            return nullV4;
        }

        /// <summary>
        /// Returning false reports that this callback did not handle the creation.
        /// </summary>
        public bool emmiterCreated(int objectType, com.alrania.engine.gameobject.GameObject gameObject, Script script, com.alrania.engine.gameobject.GameObjectManager gameObjectManager, Engine engine, com.alrania.engine.gameobject.GameObject createdBy)
        {
            return false;
        }

        /// <summary>
        /// Returns null, so no replacement object is supplied before an emitter creates one.
        /// </summary>
        public com.alrania.engine.gameobject.GameObject emmiterWillCreate(Engine engine, com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.gameobject.GameObject createdBy)
        {
            return null;
        }

        public void objectCreated(com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.gameobject.GameObject createdBy, Engine engine)
        {
        }

        /// <summary>
        /// Always reports the collision as not handled here.
        /// </summary>
        public bool collisionOccured(com.alrania.engine.gameobject.GameObject gameObject1, com.alrania.engine.gameobject.GameObject gameObject2, Engine engine)
        {
            return false;
        }

        public void objectDead(com.alrania.engine.gameobject.GameObject go, Engine e)
        {
        }

        /// <summary>
        /// Returns false on every frame, whatever the input.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            return false;
        }

        public void draw(Engine engine)
        {
        }

        public void drawPressStartScreen(Engine engine)
        {
        }

        /// <summary>
        /// Never asks to quit, so only other code can end the run.
        /// </summary>
        public bool shouldQuit()
        {
            return false;
        }

        /// <summary>
        /// Returns false for every layer.
        /// </summary>
        public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {
            return false;
        }

        /// <summary>
        /// Has no text to supply for any key and returns null, so callers receive no
        /// ColoredCharacterIntArray.
        /// </summary>
        public ColoredCharacterIntArray getText(string text)
        {
            return null;
        }

        public V2 getScreenSizeInTiles()
        {
            return nullV2;
        }

        public void removed(com.alrania.engine.gameobject.GameObject gameObject, Engine engine)
        {
        }

        /// <summary>
        /// Returns true so that the engine goes on updating the objects and background it controls
        /// even with no game attached.
        /// </summary>
        public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return true;
        }

        public V2 getPlayerPosInScreenSpace()
        {
            return nullV2;
        }

        /// <summary>
        /// No bullet pattern scripts or objects exist here, so both lookups return null for any
        /// type.
        /// </summary>
        public Script getBulletPatternScript(int type)
        {
            return null;
        }

        public com.alrania.engine.gameobject.GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            return null;
        }

        /// <summary>
        /// Offers no player object to aim at.
        /// </summary>
        public com.alrania.engine.gameobject.GameObject getPlayerObjectForAim(com.alrania.engine.gameobject.GameObject gameObject)
        {
            return null;
        }

        /// <summary>
        /// Returns true, letting every bullet pattern be created.
        /// </summary>
        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return true;
        }

        /// <summary>
        /// Returns false.
        /// </summary>
        public bool shouldRunShowingWindow()
        {
            return false;
        }

        /// <summary>
        /// Ignores the energy decreases it is given.
        /// </summary>
        public void energyDecrease(int[] energyDecreses)
        {

        }

        public void fireBulletPattern(int bulletPattern, com.alrania.engine.gameobject.GameObject gameObject)
        {            
        }

        public void quickInit()
        {
        }
    }


}
