/*
 * Holds the runtime state of one bullet pattern: whether it is active, its counters, its angle
 * shift and its speed.
 */
namespace com.alrania.engine.gameobject.bulletscript
{
    public class BulletPatternObject
    {
        public BulletPattern bulletPattern;
        public bool active;
        public int delayCounter;
        public int loopCounter;

        public float angleShift;
        public float speed;
    }
}
