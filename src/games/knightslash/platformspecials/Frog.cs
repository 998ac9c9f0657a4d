/*
 * Places a frog platform special. add resets the single stored template object's animation,
 * counter, energy and collision mask, moves it to the given point, and hands it with the stored
 * script to the engine's object manager.
 */
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.games.knightslash.platformspecials;

namespace com.alrania.games.knightslash.platformspecials
{
    public class Frog : PlatformSpecial
    {
        private Script script;
        private GameObject objectInit;
        private Engine engine;

        public Frog(Engine engine, GameObject objectInit, Script script)
        {
            this.engine = engine;
            this.script = script;
            this.objectInit = objectInit;
        }

        public void add(float x, float y)
        {
            objectInit.animationRunnerVariables.animation = 0;
            objectInit.extraInteger = 0;
            objectInit.energy = 1;
            objectInit.collisionWith = 0x00;
            objectInit.position.init(x, y);

            // The same template is reset and passed on with every call.
            engine.gameObjectManager.addObject(0, objectInit, script);
        }
    }
}
