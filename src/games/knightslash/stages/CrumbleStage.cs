/*
 * A stage that completes when a time limit is reached; init picks that limit at random. While the
 * stage runs it only draws progress toward the limit and hands out a fixed table of platform
 * specials. update and registerObjectDead do nothing here. init must run before isStageComplete or
 * draw, or the limit stays 0.
 */
namespace com.alrania.games.knightslash.stages {
	using com.alrania.games.knightslash.platformspecials;
	using com.alrania.games.knightslash.states;
	using com.alrania.engine.adapters;
	using com.alrania.engine.font;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script;
	using com.alrania.engine.util;
	using com.alrania.engine;

	public class CrumbleStage : Stage {
		/// <summary>
		/// One step of the random time limit; init multiplies it by 2 or 3.
		/// </summary>
		private const int MULTIPLIER = 60 * 5;
		private int time;
		private GameObject boardPieces;
		private Script script;

		/// <summary>
		/// Brick fills three of the six slots, so a uniform pick over this table gives a brick half
		/// the time.
		/// </summary>
		private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[6];

		private CharacterIntArray lengthCia = new CharacterIntArray(10);
		private ProgressBar progressBar;
		private ColorFormatedText title = new ColorFormatedText("Collapsing Ceiling");
		private ColorFormatedText text = new ColorFormatedText("Beware of the <255,128,0>Bricks");

		public CrumbleStage(
		  EnemyAndItemsCollection enemyCollection,
		  GameObject boardPieces,
		  Script script,
		  ProgressBar progressBar
		) {
			this.randomPlatformSpecialTab[0] = enemyCollection.brick;
			this.randomPlatformSpecialTab[1] = enemyCollection.brick;
			this.randomPlatformSpecialTab[2] = enemyCollection.brick;
			this.randomPlatformSpecialTab[3] = enemyCollection.ladyBug;
			this.randomPlatformSpecialTab[4] = enemyCollection.bat;
			this.randomPlatformSpecialTab[5] = enemyCollection.chest;
			this.boardPieces = boardPieces;
			this.script = script;

			this.progressBar = progressBar;
		}

		public void setIcon(Engine engine, float x, float y, BoardTile tile) {
			if (!tile.isVisible()) {
				return;
			}

			// The shared boardPieces template is overwritten on each call and then passed to
			// addObject, so the position and animation must be set before that call.
			this.boardPieces.position.x = x;
			this.boardPieces.position.y = y;
			this.boardPieces.animationRunnerVariables.animation = 9;
			// The first argument depends only on tile alpha: exactly 1f gives 0, and any other
			// alpha, such as 0.5f, gives 20.
			engine.gameObjectManager.addObject(
			  (tile.alpha == 1f) ? 0 : 20,
			  4,
			  this.boardPieces,
			  this.script,
			  null
			);
		}

		public PlatformSpecial[] getPlatformSpecialTab() {
			return this.randomPlatformSpecialTab;
		}

		public bool isStageComplete(int time) {
			// This is an exact match, so the stage completes only on the call whose time equals
			// the limit; a time that jumps past it never completes.
			return time == this.time;
		}

		public void init() {
			// For random values in [0, 1), the factor is 2 or 3: random 0.7 gives (int)1.4 = 1, so
			// 3 * 300 = 900, and random 0.2 gives 2 * 300 = 600.
			this.time = ((2 + (int) (StaticHolder.math.random() * 2)) * MULTIPLIER);
		}

		public void update(int time) {
		}

		public void draw(Font font, int time) {
			this.progressBar.draw(time, this.time);
		}

		public void registerObjectDead(GameObject gameObject) {
		}

		/// <summary>
		/// Callers must accept null here.
		/// </summary>
		public int[] getPickupTypeTab() {
			return null;
		}

		public ColorFormatedText getTitle() {
			return this.title;
		}

		public ColorFormatedText getText() {
			return this.text;
		}
	}
}
