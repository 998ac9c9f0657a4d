/*
 * Draws a segmented progress track whose right end is at x 820, with one bar image per whole 600
 * units of maxTime. A dot marks each segment boundary reached, and a knight marker shows the
 * current position. The local y holds that horizontal right end.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;

namespace com.alrania.games.knightslash.stages {
	public class ProgressBar {
		private Image2D progressBar;
		private Image2D progressPlupp;
		private Image2D progressKnight;

		private int progressBarWidth;
		public ProgressBar(Engine engine) {
			progressBar = engine.imageCollection.getImage("progress_bar.png");
			progressPlupp = engine.imageCollection.getImage("progress_plupp.png");
			progressKnight = engine.imageCollection.getImage("progress_knight.png");
		
			progressBarWidth = 96;
		}
		
		public void draw(int time, int maxTime) {
			int y = 820;
			int width = (maxTime / 600) * progressBarWidth;
			int progressBarY = 40;

			// Progress is measured from time 60. With maxTime 1800 there are 3 segments, 288 wide
			// and starting at x 532, and time 930 gives pos 144, so the knight is drawn at 532 +
			// 144 - 48.
			int pos = (int)(((float)(time - 60) / (maxTime - 60)) * (maxTime / 600) * progressBarWidth);
			int progressKnightY = 40 - (progressKnight.getHeight() / 2);
			int i;
			for (i = 0; i < (maxTime / 600); i++) {
				progressBar.draw(y - width + (i * progressBarWidth), progressBarY, 0, 0, 0,
						1, 1, 1, 1, 1, 5, 1, 1, 1,false);
				if (pos >= (i * progressBarWidth)) {
					progressPlupp.draw(y - width + (i * progressBarWidth) - (progressBarWidth / 2), progressBarY - 2, 0, 0, 0,
							1, 1, 1, 1, 1, 5, 1, 1, 1,false);
				}
			}
			if (pos >= (i * progressBarWidth)) {
				progressPlupp.draw(y - width + (i * progressBarWidth) - (progressBarWidth / 2), progressBarY - 2, 0, 0, 0,
						1, 1, 1, 1, 1, 5, 1, 1, 1,false);
			}
			progressKnight.draw(y - width + pos - (progressBarWidth / 2), progressKnightY, 0, 0, 0,
					1, 1, 1, 1, 1, 5, 1, 1, 1,false);
		}
	}
}
