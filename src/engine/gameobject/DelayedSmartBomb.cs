/*
 * Holds the settings of a smart bomb whose effect is postponed. The area object is created once,
 * and set() refills it each time, so one instance can be reused for many bombs.
 */
using com.alrania.engine.util;
namespace com.alrania.engine.gameobject
{
    public class DelayedSmartBomb
    {
        public int delay;
        public int hits;
        public GameObject gameObjectWithArea;
        public int objectArray;
        public GameObject byGameObject;
        public bool evenUncollidables;
        public V2 cameraPosition;

        public DelayedSmartBomb()
        {
            // This object belongs to the instance and is reused: set() fills it from the caller's
            // object instead of keeping the caller's reference.
            gameObjectWithArea = new GameObject();
        }

        public void set(int delay, int hits, GameObject gameObjectWithArea, int objectArray, GameObject byGameObject,
            bool evenUncollidables, V2 cameraPosition)
        {
            this.delay = delay;
            this.hits = hits;
            // Requires the source object to have a script in scriptHolder slot 0, because that
            // script is passed on to init.
            this.gameObjectWithArea.init(0, gameObjectWithArea, gameObjectWithArea.scriptHolder[0].script, 0);
            this.objectArray = objectArray;
            this.cameraPosition = cameraPosition;
            this.byGameObject = byGameObject;
            this.evenUncollidables = evenUncollidables;
        }


    }
}
