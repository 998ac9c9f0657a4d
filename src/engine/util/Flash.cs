/*
 * Makes a pulsing tint: update() moves a level between 0 and 0.8 by 1/30 per call, and the level
 * times the base RGB becomes the color.
 */
namespace com.alrania.engine.util
{
    public class Flash
    {
        private EngineColor color;
        private float r, g, b;
        private float value = 0;
        /// <summary>
        /// With a step of 1/30, a full rise from 0 to 0.8, or a full fall, takes about 24 calls.
        /// </summary>
        private float dir = 1f / 30;

        public Flash(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            // The color starts as white and takes on the scaled base color only after the first
            // update().
            color = new EngineColor(1, 1, 1);
        }

        public void update()
        {
            value += dir;

            if (value > 0.8f)
            {
                value = 0.8f;
                // Clamping before the direction flips keeps the level inside 0..0.8 on each turn.
                dir *= -1;
            }

            if (value < 0)
            {
                value = 0;
                dir *= -1;
            }

            color.r = value * r;
            color.g = value * g;
            color.b = value * b;
        }

        public EngineColor getColor()
        {
            return color;
        }
        /// <summary>
        /// Only the base channels change here. The output color picks them up on the next update().
        /// </summary>
        public void set(EngineColor flashColor)
        {
            this.r = flashColor.r;
            this.g = flashColor.g;
            this.b = flashColor.b;
        }
    }
}
