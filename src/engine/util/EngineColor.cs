/*
 * A mutable RGB colour of three floats, zero by default. set copies another colour's components
 * into this one rather than sharing the instance.
 */
namespace com.alrania.engine.util
{
    public class EngineColor
    {
        public float r;
        public float g;
        public float b;

        public EngineColor(float i, float j, float k)
        {
            this.r = i;
            this.g = j;
            this.b = k;
        }

        public EngineColor()
        {
            r = 0;
            g = 0;
            b = 0;            
        }

        public void set(EngineColor color)
        {
            r = color.r;
            g = color.g;
            b = color.b;
        }
    }
}
