/*
 * Scrolls a background position that the caller passes in, changing that same object, which
 * getPosition returns. update adds speed to y and, once y drops below zero, wraps it to the map
 * height minus 352. setAtMiddleBottom sets that same y and centres x on 160.
 */
using com.alrania.engine;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.states {
	public class CommonBackground {
		private V2 backgroundPosition;
		private Engine engine;

		public CommonBackground(Engine engine, V2 backgroundPosition) {
			this.backgroundPosition = backgroundPosition;
			this.engine = engine;
		}

		public void update(float speed) {
			backgroundPosition.y += speed;
			if (backgroundPosition.y < 0) {
				backgroundPosition.y = engine.getScene().getMap().getHeight() - 352;
			}
		}

		public void setAtMiddleBottom() {
			backgroundPosition.x = 160 - BeastSTG.SCREEN_WIDTH/2;
			backgroundPosition.y = engine.getScene().getMap().getHeight() - 352;
		}

		public V2 getPosition() {
			return backgroundPosition;
		}
	}
}
