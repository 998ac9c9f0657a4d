/*
 * Draws a rectangle of any size from one image cut into a 3x3 grid of equal cells, so the image's
 * width and height should be multiples of three. The four corner cells are drawn at their own
 * size. The edge cells and the centre cell cover whatever width and height are left between the
 * corners.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{

	public class NinePatchBackground : WindowBackground
	{
		private Image2D image;
		private int squareWidth;
		private int squareHeight;
		public string filename;
		public float alpha;

		public NinePatchBackground (Image2D image, string filename, float alpha)
		{
			this.image = image;
			// Integer division drops any remainder, so for a 100-pixel-wide image each cell is 33
			// pixels and the last pixel column is never sampled.
			this.squareWidth = image.getWidth () / 3;
			this.squareHeight = image.getHeight () / 3;
			this.filename = filename;
			this.alpha = alpha;
		}

		public void draw (int x, int y, float z, int w, int h, float alpha)
		{
			// The per-call alpha is scaled by the background's own alpha, so 0.75 passed in with a
			// stored 0.5 draws at 0.375.
			alpha *= this.alpha;
			// Example with 16-pixel cells and w = 100: right = x + 84 and innerWidth = 68. If w is
			// below two cells, innerWidth goes negative.
			int right = x + (w - squareWidth);
			int bottom = y + (h - squareHeight);
			int innerWidth = w - 2 * squareWidth;
			int innerHeight = h - 2 * squareHeight;

			// Corners
			image.draw (x, y, z, 0, 0, squareWidth, squareHeight, 1, 1, 1, alpha);
			image.draw (right, y, z, squareWidth * 2, 0, squareWidth, squareHeight, 1, 1, 1, alpha);
			image.draw (x, bottom, z, 0, squareHeight * 2, squareWidth, squareHeight, 1, 1, 1, alpha);
			image.draw (right, bottom, z, squareWidth * 2, squareHeight * 2, squareWidth, squareHeight, 1, 1, 1, alpha);

			// Top and bottom edges
			image.draw (x + squareWidth, y, z, innerWidth, squareHeight, squareWidth, 0, squareWidth, squareHeight, 1, 1, 1, alpha);
			image.draw (x + squareWidth, bottom, z, innerWidth, squareHeight, squareWidth, squareHeight * 2, squareWidth, squareHeight, 1, 1, 1, alpha);

			// Left and right edges
			image.draw (x, y + squareHeight, z, squareWidth, innerHeight, 0, squareHeight, squareWidth, squareHeight, 1, 1, 1, alpha);
			image.draw (right, y + squareHeight, z, squareWidth, innerHeight, squareWidth * 2, squareHeight, squareWidth, squareHeight, 1, 1, 1, alpha);

			// Center
			image.draw (x + squareWidth, y + squareHeight, z, innerWidth, innerHeight, squareWidth, squareHeight, squareWidth, squareHeight, 1, 1, 1, alpha);
		}

		public void draw (int x, int y, int w, int h, float alpha)
		{
			// Callers that give no depth draw at z = 5.
			draw (x, y, 5, w, h, alpha);
		}
	}
}
