/*
 * A Z-sort strategy built from x and y maxima and a z range. getZFor weights position.y / yMax and
 * (xMax - x) / xMax, each by (zMax - zMin) * 0.
 */
namespace com.alrania.engine.util
{    
    public class ZSortStrategyUpperRight:ZSortStrategy
    {
        private float xMax, yMax, zMin, zMax;

        public ZSortStrategyUpperRight(float xMax, float yMax, float zMin, float zMax)
        {
            this.xMax = xMax;
            this.yMax = yMax;
            this.zMin = zMin;
            this.zMax = zMax;
        }

        public float getZFor(V2 position)
        {
            return (position.y/yMax) * ((zMax - zMin)*0) + ((xMax-position.x) / xMax) * ((zMax - zMin) * 0);
        }
    }
}
