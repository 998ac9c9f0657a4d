/*
 * Holds one particle's simulation parameters as public fields for outside code to step, plus
 * private render state that the setters fill and draw uses.
 */
namespace com.alrania.engine.gameobject.particles
{
    public class Particle
    {
        public int life;
        public int currentLife;
        public float scale;
        public float scaleDiff;
        public float rotation;
        public float rotationDiff;
        public float velocity;
        public float velocityDiff;
        public float angle;
        public float angleDiff;
        public float angleCos;
        public float angleSin;
        public float transparency;
        public float transparencyDiff;
        public float wind;
        public float windDiff;
        public float gravity;
        public float gravityDiff;
        public float[] tint;
        public bool additive;

        private float x;
        private float y;
        private float r;
        private float g;
        private float b;
        private float a;
        private float s;
        private float rot;

        /// <summary>
        /// The default of 1 means unmirrored until flip is called.
        /// </summary>
        private int mirrorX = 1;
        private int mirrorY = 1;

        public void setScale(float f)
        {
            s = f;
        }

        public void setRotation(float rotation)
        {
            rot = rotation;
        }

        /// <summary>
        /// y is reduced by velocityY, so a positive velocityY lowers y.
        /// </summary>
        public void translate(float velocityX, float velocityY)
        {
            x += velocityX;
            y -= velocityY;
        }

        public void setColor(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Mirroring is passed to the image's draw call as -1 or 1.
        /// </summary>
        public void flip(bool flipX, bool flipY)
        {
            this.mirrorX = flipX ? -1 : 1;
            this.mirrorY = flipY ? -1 : 1;
        }

        public void setBounds(float x, float y, float w, float h)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Draws at the emitter offset (x0, y0) plus the particle's own position, with a 0,0 pivot,
        /// the same scale on both axes, and additive blending when additive is set.
        /// </summary>
        public void draw(adapters.Image2D image, float x0, float y0, float z0)
        {
            image.draw(x0 + x, y0 + y, 0, 0, rot, mirrorX, mirrorY, a, s, s, z0, r, g, b, false, additive);
        }
    }
}
