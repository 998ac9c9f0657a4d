/*
 * Records whether a position is world-relative or screen-relative (0 or 1). setNew switches an
 * object's mode: it adds the camera offset when going from screen to world, subtracts it the other
 * way, and otherwise leaves the position alone.
 */
using com.alrania.engine.gameobject;

namespace com.alrania.engine.util
{
    public class RelativeType
    {
        public static int WORLD = 0;
        public static int SCREEN = 1;

        public int value;

        public void init(RelativeType relative)
        {
            this.value = relative.value;
        }

        /// <summary>
        /// Reads and writes gameObject.relative, not this instance.
        /// </summary>
        public void setNew(int newVal, GameObject gameObject, V2 camera)
        {
            if (gameObject.relative.value == RelativeType.SCREEN && newVal == RelativeType.WORLD)
            {
                gameObject.position.x += camera.x;
                gameObject.position.y += camera.y;
            }
            else if (gameObject.relative.value == RelativeType.WORLD && newVal == RelativeType.SCREEN)
            {
                gameObject.position.x -= camera.x;
                gameObject.position.y -= camera.y;
            }
            gameObject.relative.value = newVal;
        }
    }
}
