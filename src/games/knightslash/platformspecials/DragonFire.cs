/*
 * Spawns a dragon fire object at a platform point. It fills one shared template object each time
 * and adds a copy through the game object manager with the stored script.
 */
using com.alrania.engine;
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
namespace com.alrania.games.knightslash.platformspecials
{
    public class DragonFire : PlatformSpecial
    {
        private Script script;
        /// <summary>
        /// This template is changed on each add call. It is not copied first.
        /// </summary>
        private GameObject objectInit;
        private Engine engine;

        public DragonFire(Engine engine, GameObject objectInit, Script script)
        {
            this.engine = engine;
            this.script = script;
            this.objectInit = objectInit;
        }

        public void add(float x, float y)
        {
            objectInit.animationRunnerVariables.animation = 11;
            objectInit.extraInteger = 11;
            objectInit.energy = 1;
            objectInit.collisionWith = 0;
            int offY = 96;
            // Puts the fire 96 px above the given y.
            objectInit.position.init(x, y - offY);
            GameObject newObject = engine.gameObjectManager.addObject(0, objectInit, script);
            // The speed is set on the object returned by the manager, not on the template.
            newObject.movement.speed = 4;
        }
    }
}
