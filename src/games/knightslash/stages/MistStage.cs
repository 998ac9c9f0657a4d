/*
 * Survival stage: init picks a target time, draw hands the current and target times to the
 * progress bar, and the stage is complete when the given time equals the target. The random table
 * is mostly mist, and the board icon is drawn only on visible tiles. There is no pickup table.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;
using com.alrania.engine;
namespace com.alrania.games.knightslash.stages {
	public class MistStage : com.alrania.games.knightslash.stages.Stage {
		private const int MULTIPLIER = 300;
		private int time;
		private CharacterIntArray lengthCia = new CharacterIntArray(10);
		/// <summary>
		/// Four of the six entries are mist, with bat and chest once each.
		/// </summary>
		private com.alrania.games.knightslash.PlatformSpecial[] randomPlatformSpecialTab = new com.alrania.games.knightslash.PlatformSpecial[6];
		private com.alrania.engine.gameobject.GameObject boardPieces;
		private Script script;
		private ProgressBar progressBar;
		private ColorFormatedText title = new ColorFormatedText("Poison Mist");
		private ColorFormatedText text = new ColorFormatedText("Push the <255,0,255>Mist<255,255,255> away");
		public MistStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script, ProgressBar progressBar)
			: base() {
			randomPlatformSpecialTab[0] = enemyCollection.mist;
			randomPlatformSpecialTab[1] = enemyCollection.mist;
			randomPlatformSpecialTab[2] = enemyCollection.mist;
			randomPlatformSpecialTab[3] = enemyCollection.mist;
			randomPlatformSpecialTab[4] = enemyCollection.bat;
			randomPlatformSpecialTab[5] = enemyCollection.chest;
			this.boardPieces = boardPieces;
			this.script = script;
			this.progressBar = progressBar;
		}
		public void setIcon(com.alrania.engine.Engine engine, float x, float y, com.alrania.games.knightslash.states.BoardTile tile) {
			// Tiles that are not visible get no icon.
			if (!tile.isVisible()) {
				return;
			}
			boardPieces.position.x = x;
			boardPieces.position.y = y;
			boardPieces.animationRunnerVariables.animation = 10;
			// A fully opaque tile passes 0 as the first argument, any other alpha passes 20.
			engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null);
		}
		public PlatformSpecial[] getPlatformSpecialTab() {
			return randomPlatformSpecialTab;
		}
		public bool isStageComplete(int time) {
			// Equality rather than at-least, so completion is seen only on the exact tick that
			// matches the target.
			return time == this.time;
		}
		public void init() {
			// Target is 2 plus the truncated random() * 2, times 300: a random value of 0.7 gives
			// (2 + 1) * 300 = 900.
			time = (2 + (int)(StaticHolder.math.random() * 2)) * MULTIPLIER;
		}
		public void update(int time) {
		}
		public void draw(Font font, int time) {
			progressBar.draw(time, this.time);
		}
		public void registerObjectDead(GameObject gameObject) {
		}
		public int[] getPickupTypeTab() {
			// This stage has no pickup table and returns null.
			return null;
		}
		public ColorFormatedText getTitle() {
			return title;
		}
		public ColorFormatedText getText() {
			return text;
		}
	}
}
