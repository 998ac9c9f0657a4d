/*
 * Places a mist object from a shared template, using the "mist.txt" script loaded once in the
 * constructor. Each call to add overwrites the template, then adds it with 0 as the first
 * argument.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.knightslash.platformspecials
{
    public class Mist : PlatformSpecial
    {
        private Script script;
        private GameObject objectInit;
        private Engine engine;

        public Mist(Engine engine, GameObject objectInit)
        {
            this.engine = engine;
            this.script = engine.getScriptCollection().get("mist.txt");
            this.objectInit = objectInit;
        }

        public virtual void add(float x, float y)
        {
            objectInit.animationRunnerVariables.animation = 8;
            objectInit.extraInteger = 8;
            objectInit.energy = 99999;
            objectInit.collisionWith = 2;

            int MIST_HEIGHT = 64;

            // The object is raised by MIST_HEIGHT; for example, add(100, 200) places it at (100,
            // 136).
            objectInit.position.init(x, y - MIST_HEIGHT);
            engine.gameObjectManager.addObject(0, objectInit, script);
        }
    }
}
