/*
 * State shown after a stage is cleared that turns the mission reward and the remaining pearls,
 * lives and bombs into score. init reads the counts, multiplier and mission data from the incoming
 * result and prepares an outgoing result carrying the next stage number. update takes one step
 * every sixth call: after a 10-step pause it grants the mission award once, then drains pearls,
 * lives and bombs one unit per step, each worth its value times the multiplier. When all are
 * spent, a 30-step end counter runs and then moves to the ending after stage 6 or back to the map
 * otherwise.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.statehandling;
using com.alrania.engine.util;
using Object = System.Object;
using com.alrania.engine;
namespace com.alrania.games.beaststg.states {
	public class BonusCount : State {
		private const int PEARL_VALUE = 500;
		private const int LIVES_VALUE = 2500;
		private const int BOMBS_VALUE = 800;

		private Font font;
		private Font font16;
		private ColoredCharacterIntArray cia = new ColoredCharacterIntArray(60);
		private CommonBackground commonBackground;
		/// <summary>
		/// Outgoing result handed to the next state; init fills it, and reward type 4 adds to it
		/// when the award is counted.
		/// </summary>
		private StateResult result = new StateResult(5);
		private int lives;
		private int bombs;
		private int pearls;
		private int multiplier;
		private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
		private SoundAdapter pearlSound;
		private Player player;
		private int totalBonus;
		private int bonusEndCounter;
		private int bonusTimer;
		private bool bonusEndCounterStarted;
		private int missionComplete;
		/// <summary>
		/// bonusTimer0 counts raw update calls and sets the pace, while bonusTimer counts steps
		/// actually taken.
		/// </summary>
		private int bonusTimer0;
		private int missionRewardType;
		private int missionValue;
		private ColorFormatedText missionAward2Bombs = new ColorFormatedText("Mission: <255,128,0>Bombs +2");
		private ColorFormatedText missionAwardNothing = new ColorFormatedText("Mission: <255,128,0>Nothing");
		private ColorFormatedText missionAward5x = new ColorFormatedText("Mission: <255,128,0>BONUS +5X");
		private ColorFormatedText missionAwardLivesPlus1 = new ColorFormatedText("Mission: <255,128,0>Lives +1");
		private ColorFormatedText missionAwardBonusXHeld = new ColorFormatedText("Mission: <255,128,0>Bonus X Held");
		private bool missionAwardCounted;
		private int newStage;

		public BonusCount(Font font, Font font16, SoundAdapter pearlSound, Player player, CommonBackground commonBackground) {
			this.font = font;
			this.font16 = font16;
			this.pearlSound = pearlSound;
			this.player = player;
			this.commonBackground = commonBackground;
		}
		public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters) {
			bool play = false;
			// While input 4 reports pressed, bonusTimer0 becomes -1 and the increment below makes
			// it 0, so the call always takes a step and the pearl sound is skipped; this speeds
			// the count from every sixth call to every call.
			if (inputAdapters[0].isPressed(4)) {
				bonusTimer0 = -1;
				play = true;
			}
			commonBackground.update(-0.5f);
			bonusTimer0++;
			if (bonusTimer0 % 6 != 0) {
				return;
			}
			bonusTimer++;
			// Counting starts only once bonusTimer passes 10, which gives a 10-step pause before
			// anything is added.
			if (bonusTimer > 10) {
				// The mission award comes first and is counted once; when the mission is not
				// complete this branch is skipped on every step and counting goes straight to
				// pearls.
				if (missionComplete > 0 && !missionAwardCounted) {
					// Type 0 adds missionValue times the multiplier, for example 1000 with a
					// multiplier of 3 gives 3000.
					if (missionRewardType == 0) {
						player.addScore(missionValue * multiplier);
						totalBonus += missionValue * multiplier;
						missionAwardCounted = true;
					}
					else if (missionRewardType == 3) {
						player.bombs += 2;
						missionAwardCounted = true;
					}
					else if (missionRewardType == 2) {
						// Type 2 raises the multiplier before pearls, lives and bombs are counted,
						// so every later row and step uses the larger value.
						multiplier += 5;
						player.pearlX += 5;
						missionAwardCounted = true;
					}
					else if (missionRewardType == 1) {
						player.lives++;
						missionAwardCounted = true;
					}
					else if (missionRewardType == 4) {
						// Type 4 hands the player's pearlX on to the next state in result slot 3.
						result.add(3, player.pearlX);
						missionAwardCounted = true;
					}
				}
				else if (pearls > 0) {
					// Each step removes one pearl: with 4 pearls and a multiplier of 2, four steps
					// add 1000 each, 4000 in all.
					pearls--;
					if (!play) {
						pearlSound.play(1, false);
					}
					player.addScore(PEARL_VALUE * multiplier);
					totalBonus += PEARL_VALUE * multiplier;
				}
				else if (lives > 0) {
					lives--;
					player.addScore(LIVES_VALUE * multiplier);
					totalBonus += LIVES_VALUE * multiplier;
				}
				else if (bombs > 0) {
					bombs--;
					player.addScore(BOMBS_VALUE * multiplier);
					totalBonus += BOMBS_VALUE * multiplier;
				}
				else if (!bonusEndCounterStarted) {
					bonusEndCounter = 30;
					bonusEndCounterStarted = true;
					player.clearPearls();
				}
			}
			// Ticks once per step, so the 30 steps take 180 calls at normal pace.
			if (bonusEndCounter > 0) {
				bonusEndCounter--;
				if (bonusEndCounter == 0) {
					if (newStage == 7) {
						stateManager.change(BeastSTG.STATE_ENDING, result);
					}
					else {
						stateManager.change(BeastSTG.STATE_MAP, result);
					}
				}
			}
		}
		/// <summary>
		/// Incoming slots read here: 1 stage, 0 copied on, 7 mission complete, 8 reward type, 9
		/// mission value, 4 pearls, 3 multiplier, 5 lives, 6 bombs.
		/// </summary>
		public void init(Engine engine, StateResult result) {
			bonusEndCounterStarted = false;
			missionAwardCounted = false;
			newStage = result.get(1) + 1;
			// The outgoing result is reset before it is filled, so nothing from an earlier visit
			// carries over.
			this.result.reset();
			this.result.add(1, newStage);
			this.result.add(2, 0);
			this.result.add(0, result.get(0));
			missionComplete = result.get(7);
			missionRewardType = result.get(8);
			missionValue = result.get(9);
			pearls = result.get(4);
			multiplier = result.get(3);
			lives = result.get(5);
			bombs = result.get(6);
			bonusTimer = 0;
			totalBonus = 0;
			// Game objects and bullet patterns are cleared before the ship select scene is loaded
			// as the backdrop.
			engine.gameObjectManager.clearAll();
			engine.gameObjectManager.clearBulletPatterns();
			engine.loadAndShowScene("ship_select.s2d", gotkto);
			commonBackground.setAtMiddleBottom();
		}
		public void draw(Engine engine) {
			player.draw(engine);
			font16.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 80, "Stage Clear", 1, Font.BLUE, Font.WHITE, 1, 2);
			// Type 0 shows its arithmetic row whether or not the mission was completed; the other
			// types show their award text or "Nothing".
			if (missionRewardType == 0) {
				drawSimpleBonusRow("Mission: ", missionValue, 120);
			}
			else if (missionRewardType == 3) {
				if (missionComplete > 0) {
					drawAwardBonusRow(missionAward2Bombs.getColoredText(), 120);
				}
				else {
					drawAwardBonusRow(missionAwardNothing.getColoredText(), 120);
				}

			}
			else if (missionRewardType == 2) {
				if (missionComplete > 0) {
					drawAwardBonusRow(missionAward5x.getColoredText(), 120);
				}
				else {
					drawAwardBonusRow(missionAwardNothing.getColoredText(), 120);
				}

			}
			else if (missionRewardType == 1) {
				if (missionComplete > 0) {
					drawAwardBonusRow(missionAwardLivesPlus1.getColoredText(), 120);
				}
				else {
					drawAwardBonusRow(missionAwardNothing.getColoredText(), 120);
				}

			}
			else if (missionRewardType == 4) {
				if (missionComplete > 0) {
					drawAwardBonusRow(missionAwardBonusXHeld.getColoredText(), 120);
				}
				else {
					drawAwardBonusRow(missionAwardNothing.getColoredText(), 120);
				}

			}
			// Rows show the remaining counts, so they shrink as update drains them while the total
			// grows.
			drawBonusRow("Pearls ", pearls, PEARL_VALUE, 140);
			drawBonusRow("Lives ", lives, LIVES_VALUE, 160);
			drawBonusRow("Bombs ", bombs, BOMBS_VALUE, 180);
			// cia is one shared buffer, so every row resets it before adding its own text.
			cia.reset();
			cia.add("Total", Font.WHITE);
			cia.add(" ", Font.WHITE);
			cia.add(totalBonus, Font.YELLOW);
			font16.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 210, cia, 1, Font.BLACK, 1, 2);
		}
		private void drawAwardBonusRow(ColoredCharacterIntArray text, int y) {
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y, text, 1, Font.BLACK, 1, 2);
		}
		private void drawSimpleBonusRow(string title, int value, int y) {
			cia.reset();
			cia.add(title, Font.WHITE);
			cia.add(value, Font.LIGHT_BLUE);
			cia.add(" x ", com.alrania.engine.font.Font.WHITE);
			cia.add(multiplier, Font.YELLOW);
			cia.add(" = ", com.alrania.engine.font.Font.WHITE);
			cia.add(multiplier * value, Font.YELLOW);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y, cia, 1, Font.BLACK, 1, 2);
		}
		/// <summary>
		/// Shows count times multiplier times unit value: 3 lives with a multiplier of 2 reads
		/// "Lives 3 x 2 x 2500 = 15000".
		/// </summary>
		private void drawBonusRow(string title, int num, int value, int y) {
			cia.reset();
			cia.add(title, Font.WHITE);
			cia.add(num, Font.LIGHT_BLUE);
			cia.add(" x ", com.alrania.engine.font.Font.WHITE);
			cia.add(multiplier, Font.YELLOW);
			cia.add(" x ", com.alrania.engine.font.Font.WHITE);
			cia.add(value, Font.WHITE);
			cia.add(" = ", com.alrania.engine.font.Font.WHITE);
			cia.add(multiplier * num * value, Font.YELLOW);
			font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y, cia, 1, Font.BLACK, 1, 2);
		}
		/// <summary>
		/// This state reacts to no actions.
		/// </summary>
		public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex) { }
	}
}
