/*
 * Loads a left and a right arrow image and draws either at a shared, pulsing scale. update must
 * run once per frame, since its counter drives the pulse that both draw methods use.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;

namespace com.alrania.games.beaststg
{
	public class NavigationArrowsHandler
	{
		private float arrowScale;
		private int counter;
		private Image2D[] arrows = new Image2D[2];

		public NavigationArrowsHandler(Engine e) {
			arrows[0] = e.imageCollection.getImage("arrow_left.png");
			arrows[1] = e.imageCollection.getImage("arrow_right.png");
		}

		public void update() {
			counter++;
			// If sin returns values from -1 to 1, the scale swings between 0.5 and 1.0 around
			// 0.75.
			arrowScale = 0.75f + StaticHolder.math.sin(counter*16f) * 0.25f;
		}

		public void drawRight(int x, int y) {
			arrows[1].draw(x, y, 0, 0, 0, 1, 1, 1, arrowScale, arrowScale, 4, 1, 1, 1, false);
		}

		public void drawLeft(int x, int y) {
			arrows[0].draw(x, y, 0, 0, 0, 1, 1, 1, arrowScale, arrowScale, 4, 1, 1, 1, false);
		}
	}
}
