/*
 * Draws a background into an integer rectangle with an alpha value.
 */
using System.Runtime;
namespace com.alrania.engine.windowsystem
{
	public interface WindowBackground
	{
		void draw(int x, int y, int w, int h, float alpha);
	}
}
