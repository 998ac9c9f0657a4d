/*
 * Spawns a bat through the game object manager. add writes a fixed animation, extra integer,
 * energy 1 and collision setting into the stored template object, places it 200 units above the
 * given y, and hands it to the manager as type 0 with the bat script, which is loaded once at
 * construction.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.knightslash.platformspecials
{
    public class Bat : PlatformSpecial
    {
        private Script script;
        private GameObject objectInit;
        private Engine engine;

        public Bat(Engine engine, GameObject objectInit)
        {
            this.engine = engine;
            script = engine.getScriptCollection().get("bat.txt");
            this.objectInit = objectInit;
        }

        public void add(float x, float y)
        {
            objectInit.animationRunnerVariables.animation = 12;
            objectInit.extraInteger = 12;
            objectInit.energy = 1;
            objectInit.collisionWith = 0;
            objectInit.position.init(x, y - 200f);
            engine.gameObjectManager.addObject(0, objectInit, script);
        }
    }
}
