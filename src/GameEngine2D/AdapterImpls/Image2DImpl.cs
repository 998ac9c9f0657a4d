/*
 * Draws one XNA texture through shared static sprite batches for the engine's Image2D adapter. The
 * static SpriteBatch and AdditiveSpriteBatch must be assigned before any draw call, since each
 * overload uses them directly. Each overload reuses the instance's destination rectangle, source
 * rectangle, origin and color as scratch values, overwriting them on every call. Every draw asks
 * calcZ for its layer depth, which also advances the shared zOrderCounter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameEngine2D.AdapterImpls {
    class Image2DImpl : com.alrania.engine.adapters.Image2D {

        /// <summary>
        /// Added to every depth calcZ computes and raised by 0.0001 per call, so among draws with
        /// the same z, later ones get a slightly larger depth. Nothing in this class resets it.
        /// </summary>
        public static float zOrderCounter = 0;

        public static SpriteBatch SpriteBatch;
        public static SpriteBatch AdditiveSpriteBatch;
        public static GraphicsDevice gd;

        private Texture2D image;

        private Rectangle rect;
        /// <summary>
        /// Starts as 32x32 but is overwritten before each source-rectangle draw, so the initial
        /// size is never drawn with.
        /// </summary>
        private Rectangle srect;
        private Vector2 origin;
        private Color color = Color.White;

        private int width;
        private int height;


        private float rotation;

        /// <summary>
        /// Caches the texture size so scaling and getWidth/getHeight don't query the texture again.
        /// </summary>
        public Image2DImpl(Texture2D image) {
            this.image = image;
            width = image.Width;
            height = image.Height;
            rect = new Rectangle(0, 0, image.Width, image.Height);
            srect = new Rectangle(0, 0, 32, 32);
            origin = new Vector2(0, 0);
        }

        /// <summary>
        /// Color channels and alpha are expected in 0..1; color * a scales all four channels of the
        /// color. For example, alpha 0.5 with r=g=b=1 gives a color of about 127 in every channel.
        /// Destination size is the texture size times the scale, truncated: a 64-pixel-wide image
        /// at scaleX 1.5 gets width 96.
        /// </summary>
        public void draw(float x, float y, float pivotX, float pivotY,
                          float angle, int mirrorX, int mirrorY,
                          float alpha, float scaleX, float scaleY, float z, float r, float g, float b,
                          bool blink, bool additive) {
            float a = alpha;
            color.A = 255;
            color.R = (byte)(r * 255);
            color.G = (byte)(g * 255);
            color.B = (byte)(b * 255);
            rect.X = (int)x;
            rect.Y = (int)y;
            rect.Width = (int)(width * scaleX);
            rect.Height = (int)(height * scaleY);
            // The origin is measured in texture pixels from the texture's centre, so pivot 0,0
            // rotates and places the image around its middle.
            origin.X = width / 2 + pivotX;
            origin.Y = height / 2 + pivotY;
            // Converts degrees to radians; 90 degrees gives about 1.5708.
            rotation = angle * 0.0174532925f;
            SpriteEffects se = 0;
            // Only exactly -1 flips; any other mirror value leaves the image unflipped on that
            // axis.
            if (mirrorX == -1) {
                se |= SpriteEffects.FlipHorizontally;
            }
            if (mirrorY == -1) {
                se |= SpriteEffects.FlipVertically;
            }
            if (additive) {
                AdditiveSpriteBatch.Draw(image, rect, null, color * a, rotation, origin, se, calcZ(z));
            } else {
                SpriteBatch.Draw(image, rect, null, color * a, rotation, origin, se, calcZ(z));
            }
            // Blinking adds a second additive pass with green and blue zeroed, so only the red
            // part of the tint is added on top of the normal draw.
            if (blink) {
                color.G = 0;
                color.B = 0;
                AdditiveSpriteBatch.Draw(image, rect, null, color * a, rotation, origin, se, calcZ(z));
            }
        }
        public void draw(float x, float y, float pivotX, float pivotY,
                          float angle, int mirrorX, int mirrorY,
                          float alpha, float scaleX, float scaleY, float z, float r, float g, float b,
                          bool blink) {
            // Same draw with additive blending off.
            draw(x, y, pivotX, pivotY, angle, mirrorX, mirrorY, alpha, scaleX, scaleY, z, r, g, b, blink, false);
        }

        /// <summary>
        /// Copies a source region to the screen at its own size, with no rotation, scaling or
        /// mirroring, always through the normal sprite batch.
        /// </summary>
        public void draw(float x, float y, float z, int sourceX, int sourceY,
                           int sourceWidth, int sourceHeight, float r, float g, float b, float a) {
            rect.X = (int)x;
            rect.Y = (int)y;
            rect.Width = sourceWidth;
            rect.Height = sourceHeight;
            color.A = 255;
            color.R = (byte)(r * 255);
            color.G = (byte)(g * 255);
            color.B = (byte)(b * 255);
            srect.X = sourceX;
            srect.Y = sourceY;
            srect.Width = sourceWidth;
            srect.Height = sourceHeight;
            // A zero origin makes x and y the top-left corner of the drawn region.
            origin.X = 0;
            origin.Y = 0;
            SpriteBatch.Draw(image, rect, srect, color * a, 0, origin, 0, calcZ(z));
        }

        public void draw(float x, float y, float z, int sourceX, int sourceY,
                           int sourceWidth, int sourceHeight, float r, float g, float b, float a, float angle) {
            rect.X = (int)x;
            rect.Y = (int)y;
            rect.Width = sourceWidth;
            rect.Height = sourceHeight;
            color.A = 255;
            color.R = (byte)(r * 255);
            color.G = (byte)(g * 255);
            color.B = (byte)(b * 255);
            srect.X = sourceX;
            srect.Y = sourceY;
            srect.Width = sourceWidth;
            srect.Height = sourceHeight;
            origin.X = 0;
            origin.Y = 0;
            // Rotation turns about the top-left corner, because the origin is zero here.
            rotation = angle * 0.0174532925f;
            SpriteBatch.Draw(image, rect, srect, color * a, rotation, origin, 0, calcZ(z));
        }

        /// <summary>
        /// Maps z in the range -20..20 onto a layer depth of 0..1: z = 0 with the counter at 0
        /// gives 20/40 = 0.5. The counter grows by 0.0001 per call, so many calls can push the
        /// depth a little past that range.
        /// </summary>
        private float calcZ(float z) {
            float cz = (z + 20 + zOrderCounter) / 40;
            zOrderCounter += 0.0001f;
            return cz;
        }

        public void update() {
        }

        public int getWidth() {
            return width;
        }

        public int getHeight() {
            return height;
        }

        /// <summary>
        /// Unlike the other source-region overloads, stretches the source region to the given w and
        /// h.
        /// </summary>
        public void draw(float x, float y, float z, int w, int h, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a) {
            rect.X = (int)x;
            rect.Y = (int)y;
            rect.Width = w;
            rect.Height = h;
            color.A = 255;
            color.R = (byte)(r * 255);
            color.G = (byte)(g * 255);
            color.B = (byte)(b * 255);
            srect.X = sourceX;
            srect.Y = sourceY;
            srect.Width = sourceWidth;
            srect.Height = sourceHeight;
            origin.X = 0;
            origin.Y = 0;
            SpriteBatch.Draw(image, rect, srect, color * a, 0, origin, 0, calcZ(z));
        }
    }
}
