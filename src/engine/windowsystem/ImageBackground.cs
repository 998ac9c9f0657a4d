/*
 * Draws an image as a window background stretched over the rectangle it is given, and keeps the
 * image's native size so draw can work out the scale.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem {
	public class ImageBackground : WindowBackground {
		public string filename;
		public int width;
		public int height;
		public Image2D image;
		public float sx;
		public float sy;
		public float alpha;

		public ImageBackground(Image2D image, string filename, float alpha) {
			this.image = image;
			this.width = image.getWidth();
			this.height = image.getHeight();
			this.filename = filename;
			this.alpha = alpha;
		}

		public void draw(int x, int y, int w, int h, float alpha) {
			// A 64x32 image drawn into 128x32 gives sx 2 and sy 1; the given alpha is multiplied
			// by the stored one.
			sx = w/(float)width;
			sy = h/(float)height;
			this.image.draw(x, y, -width/2, -height/2, 0, 1, 1, alpha * this.alpha, sx, sy, 5, 1, 1, 1, false);
		}
	}
}
