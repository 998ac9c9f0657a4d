/*
 * Shows the ending screen: a picture, four fixed story lines, the player and, after a delay, a
 * blinking prompt. init resets the delay counter, runs the hiscore check, loads a scene and
 * repositions the shared background. update then counts frames, scrolls the background and, once
 * the delay has passed, changes to the title state on an unrepeated press of input 4. draw reads
 * the same counter to decide whether the prompt appears and whether it is lit.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.statehandling;

namespace com.alrania.games.beaststg.states
{
	public class Ending : State
	{
		private Image2D endingPic;
		private Font font;
		private Player player;
		private int showPressFireCounter;
		/// <summary>
		/// One result object is created here and handed to every change to the title state.
		/// </summary>
		private StateResult result = new StateResult(1);
		private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
		private CommonBackground commonBackground;

		public Ending(Engine e, Font font, Player player, CommonBackground commonBackground) {
			endingPic = e.imageCollection.getImage("unsourced/end_pic.png");
			this.font = font;
			this.player = player;
			this.commonBackground = commonBackground;
		}	

		public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters) {
			showPressFireCounter++;
			// For the first 120 updates presses are ignored, so a button already held or tapped as
			// the ending begins cannot skip it.
			if (showPressFireCounter > 120 && inputAdapters[0].isPressedUnrepeated(4)) {
				stateManager.change(BeastSTG.STATE_TITLE, result);
			}
			// The background scrolls on every update, including during the input delay.
			commonBackground.update(-0.5f);
		}

		public void init(Engine engine, StateResult result) {
			showPressFireCounter = 0;
			player.doHiscoreCheckAndSet(8);
			engine.loadAndShowScene("ship_select.s2d", gotkto);
			commonBackground.setAtMiddleBottom ();
		}

		public void draw(Engine engine) {
			int x = 40;
			endingPic.draw(BeastSTG.SCREEN_HALF_WIDTH, 0, 0, 0-endingPic.getHeight()/2, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, false);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, x, "We all decided to", 1, Font.RED, Font.WHITE, 1, 2);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, x+10, "leave this planet.", 1, Font.RED, Font.WHITE, 1, 2);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, x+30, "Pearl technology", 1, Font.RED, Font.WHITE, 1, 2);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, x+40, "should be left alone.", 1, Font.RED, Font.WHITE, 1, 2);

			if (showPressFireCounter > 120) {
				// The value passed is 1 when counter % 120 < 60 and 0 otherwise, so the prompt
				// toggles every 60 updates; for example 150 % 120 = 30 gives 1 and 190 % 120 = 70
				// gives 0.
				font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 120, "Press Fire To End.", 1, Font.RED, Font.YELLOW, showPressFireCounter % 120 < 60 ? 1 : 0, 2);
			}
			player.draw(engine);
		}

		public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex) {
		}
	}
}
