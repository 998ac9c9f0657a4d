 /*
  * Draws an image stretched to cover a rectangle, with a fixed alpha and depth.
  */
 using com.alrania.engine.util;
using com.alrania.engine.adapters;
namespace com.alrania.engine.util
{
	public class FadedSquare
	{
		private Image2D image;
		private V2 pos;
		private V2 size;
		private float alpha;
		private float z;
		
		public FadedSquare(Image2D image, V4 pos, float alpha, float z)
		{
			this.pos = new V2();
			this.size = new V2();
			this.z = z;
			this.image = image;
			this.pos.x = pos.x0;
			this.pos.y = pos.y0;
			// The scale is the rectangle width divided by the image width: a 64-wide rectangle
			// with a 16-pixel image gives 4.
			size.x = (pos.x1 - pos.x0) / image.getWidth();
			size.y = (pos.y1 - pos.y0) / image.getHeight();
			this.alpha = alpha;
		}
		
		public virtual void draw()
		{
			draw(pos.x, pos.y);
		}
		
		public virtual void draw(float x, float y)
		{
			image.draw(x, y, -(image.getWidth() / 2), -(image.getHeight() / 2), 0, 1, 1, alpha, size.x, size.y, z, 0, 0, 0, false);
		}
	}
}
