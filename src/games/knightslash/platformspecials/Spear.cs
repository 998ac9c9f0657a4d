/*
 * Spawns a spear object 60 px above a platform point. It fills one shared template and adds it to
 * the game object manager with the spear script.
 */
using com.alrania.engine;
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
namespace com.alrania.games.knightslash.platformspecials
{
    public class Spear : PlatformSpecial
    {
        private Script script;
        private GameObject objectInit;
        private Engine engine;

        public Spear(Engine engine, GameObject objectInit)
        {
            this.engine = engine;
            // Looks up the script by file name once, when the object is built, and keeps it for
            // every spawn.
            script = engine.getScriptCollection().get("spear.txt");
            this.objectInit = objectInit;
        }

        public void add(float x, float y)
        {
            // Sets animation and extraInteger to 4 on each call, because the template is shared
            // and other code may change it between spawns.
            objectInit.animationRunnerVariables.animation = 4;
            objectInit.extraInteger = 4;
            objectInit.energy = 1;
            objectInit.collisionWith = 0;
            objectInit.position.init(x, y - 60);
            engine.gameObjectManager.addObject(0, objectInit, script);
        }
    }
}
