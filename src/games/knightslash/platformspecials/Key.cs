/*
 * Places a key object by filling in one shared template GameObject and adding it with the stored
 * script. Each call to add overwrites the template's fields before addObject, so the template
 * holds the last position used.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.knightslash.platformspecials
{
    public class Key : PlatformSpecial
    {
        private Script script;
        private GameObject objectInit;
        private Engine engine;

        public Key(Engine engine, GameObject objectInit, Script script)
        {
            this.engine = engine;
            this.script = script;
            this.objectInit = objectInit;
        }

        public virtual void add(float x, float y)
        {
            // The animation and extraInteger are both set to 3, with energy 1, movement speed 0
            // and gravity off, before the template is added in group 5.
            objectInit.animationRunnerVariables.animation = 3;
            objectInit.extraInteger = 3;
            objectInit.energy = 1;
            objectInit.collisionWith = 2;
            objectInit.position.init(x, y);
            objectInit.movement.speed = 0;
            objectInit.gravityRunner.active = false;
            engine.gameObjectManager.addObject(5, objectInit, script);
        }
    }
}
