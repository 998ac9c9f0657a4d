/*
 * Keeps a fixed pool of ten floating scores that are reused rather than allocated. add takes the
 * first inactive slot, and update and draw touch only active ones.
 */
namespace com.alrania.games.pig {
	using com.alrania.engine.font;
	using com.alrania.engine.util;

	public class FloatingScoreHandler {
		private readonly FloatingScore[] floatingScores = new FloatingScore[10];

		public FloatingScoreHandler() {
			for (int i = 0; i < this.floatingScores.Length; i++) {
				this.floatingScores[i] = new FloatingScore();
			}
		}

		public void add(float x, float y, int score) {
			for (int i = 0; i < this.floatingScores.Length; i++) {
				if (!this.floatingScores[i].active) {
					this.floatingScores[i].init(x, y, score);
					// When all ten are active, the new score is dropped without notice.
					break;
				}
			}
		}

		public void update() {
			for (int i = 0; i < this.floatingScores.Length; i++) {
				if (this.floatingScores[i].active) {
					this.floatingScores[i].update();
				}
			}
		}

		public void draw(Font font) {
			for (int i = 0; i < this.floatingScores.Length; i++) {
				if (this.floatingScores[i].active) {
					this.floatingScores[i].draw(font);
				}
			}
		}
	}
}
