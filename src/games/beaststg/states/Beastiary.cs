/*
 * Screen state for paging through unlocked beasts. init clears game objects and bullet patterns,
 * loads the beastiary scene and resets the manager. Each update returns to the title on OK and
 * pages on left or right, then advances the manager, the shared background and the arrows. draw
 * shows the arrows and the manager's content.
 */
using com.alrania.engine;
using com.alrania.engine.scene;
using com.alrania.engine.statehandling;
using com.alrania.games.beaststg.beastiary;
using com.alrania.engine.input;

namespace com.alrania.games.beaststg.states {
	public class Beastiary:State {
		public const int SKY_0_LAYER = 3;

		BeastiaryManager manager;
		GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
		CommonBackground commonBackground;

		private NavigationArrowsHandler arrowHandler;

		public Beastiary(Engine e, BeastiaryManager manager, CommonBackground commonBackground, NavigationArrowsHandler arrowHandler) {
			this.manager = manager;
			this.commonBackground = commonBackground;
			this.arrowHandler = arrowHandler;
		}

		public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters) {
			if (inputAdapters[0].isPressedUnrepeated(WindowInputHelper.OK)) {
				stateManager.change(BeastSTG.STATE_TITLE, null);
			}

			// Paging here and the arrows in draw both need more than one unlocked beast, so a
			// single beast is shown without arrows and left or right is ignored.
			if (manager.hasBeastsUnlocked() > 1) {
				if (inputAdapters[0].isPressedUnrepeated(WindowInputHelper.RIGHT)) {
                    manager.showNext();
				}
				if (inputAdapters[0].isPressedUnrepeated(WindowInputHelper.LEFT)) {
					manager.showPrevious();
				}
			}
			
			manager.update();

			commonBackground.update(-.5f);
			arrowHandler.update();
		}

		public void init(Engine engine, StateResult result) {
			engine.gameObjectManager.clearAll();
            engine.gameObjectManager.clearBulletPatterns();
            engine.loadAndShowScene("beastiary.s2d", gotkto);
			// Indexes layer 3 of the freshly loaded scene, so that scene needs at least four
			// layers.
			engine.getScene().getMap().layerProperties[SKY_0_LAYER].positionMultiplicatorX = 1;
            commonBackground.setAtMiddleBottom();
			manager.clear();
		}

		public void draw(Engine engine) {
			if (manager.hasBeastsUnlocked() > 1) {
				arrowHandler.drawLeft(24, 228);
				arrowHandler.drawRight(BeastSTG.SCREEN_WIDTH - 24, 228);
			}
			manager.draw(16, 16, BeastSTG.SCREEN_WIDTH-32);
		}

		public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex) {
		}
	}
}
