/*
 * Declares an image that callers render through one of five draw overloads and query for its pixel
 * width and height.
 */
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface Image2D
	{
		/// <summary>
		/// Draws with pivot, rotation, mirror flags, alpha, scale, depth and RGB tint; the next
		/// overload takes the same values plus one more flag, additive.
		/// </summary>
		void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, float r, float g, float b, bool objectHitOverlayEffect);
		void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, float r, float g, float b, bool objectHitOverlayEffect, bool additive);
		/// <summary>
		/// Draws a source rectangle of the image at x, y and depth with an RGBA tint; the next
		/// overload adds rotation, and the one after takes w and h before the source rectangle.
		/// </summary>
		void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a);
		void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a, float rotation);
		void draw(float x, float y, float z, int w, int h, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a);
		void update();
		int getWidth();
		int getHeight();
	}
}
