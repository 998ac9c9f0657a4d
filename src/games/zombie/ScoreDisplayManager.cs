/*
 * Runs a fixed pool of 16 score popups. add reuses the first inactive popup and drops the request
 * when all are active. draw and update touch only active popups, and clear deactivates them all.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.util;

namespace com.alrania.games.zombie {
	public class ScoreDisplayManager {
		ScoreDisplay[] displays = new ScoreDisplay[16];
		/// <summary>
		/// One 10-character buffer is shared by every popup while drawing.
		/// </summary>
		CharacterIntArray cia = new CharacterIntArray(10);

		public ScoreDisplayManager() {
			for ( int i = 0; i < displays.Length; i++ ) {
				displays[i] = new ScoreDisplay();
			}
		}

		public void add(V2 pos, int score, int multiplier) {
			for ( int i = 0; i < displays.Length; i++ ) {
				if ( !displays[i].active ) {
					displays[i].init(pos, score, multiplier);
					return;
				}
			}
		}

		public void draw(Font font) {
			for ( int i = 0; i < displays.Length; i++ ) {
				if ( displays[i].active ) {
					displays[i].draw(font, cia);
				}
			}
		}

		public void update() {
			for ( int i = 0; i < displays.Length; i++ ) {
				if ( displays[i].active ) {
					displays[i].update();
				}
			}
		}

		public void clear() {
			for ( int i = 0; i < displays.Length; i++ ) {
				displays[i].active = false;
			}
		}
	}
}
