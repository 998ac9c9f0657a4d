/*
 * Boss stage. init places a small dragon and clears the dead flag, registerObjectDead sets the
 * flag when the dragon dies, and isStageComplete reports only that flag, ignoring time. The stage
 * also supplies fixed tables of platform specials and pickup types, and setIcon adds a dragon icon
 * for visible board tiles.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages {
	public class DragonStage:Stage {
		/// <summary>
		/// Entries repeat, so chest takes three of the seven slots, dragonFire two, and spike and
		/// mist one each.
		/// </summary>
		private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[7];
		private GameObject boardPieces;
		private Script script;
		/// <summary>
		/// Values 2 and 4 appear twice each and 1 appears once.
		/// </summary>
		private int[] pickupTypeTab = new int[5];
		private EnemyAndItemsCollection enemyCollection;
		
		private ColorFormatedText title = new ColorFormatedText("Weak Dragon");
		private ColorFormatedText text = new ColorFormatedText("Slay the Dragon!");
		
		private bool dragonDead = false;
		
		public DragonStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script) {
			this.boardPieces = boardPieces;
			this.script = script;
			randomPlatformSpecialTab[0] = enemyCollection.chest;
			randomPlatformSpecialTab[1] = enemyCollection.chest;
			randomPlatformSpecialTab[2] = enemyCollection.chest;
			randomPlatformSpecialTab[3] = enemyCollection.spike;
			randomPlatformSpecialTab[4] = enemyCollection.mist;
			randomPlatformSpecialTab[5] = enemyCollection.dragonFire;
			randomPlatformSpecialTab[6] = enemyCollection.dragonFire;
			pickupTypeTab[0] = 2;
			pickupTypeTab[1] = 2;
			pickupTypeTab[2] = 4;
			pickupTypeTab[3] = 4;
			pickupTypeTab[4] = 1;
			this.enemyCollection = enemyCollection;
		}

		public void setIcon(Engine engine, float x, float y, BoardTile tile) {
			if (!tile.isVisible())
				return;
			boardPieces.position.x = x;
			boardPieces.position.y = y;
			boardPieces.animationRunnerVariables.animation = 11; // Dragon in box
			// The first argument is 0 for a tile whose alpha is exactly 1 and 20 for any other
			// alpha.
			engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, GameObjectManager.NON_INTERACITVE, boardPieces, script, null);
		}
		
		public PlatformSpecial[] getPlatformSpecialTab() {
			return randomPlatformSpecialTab;
		}

		public bool isStageComplete(int time) {
			return dragonDead;
		}

		public void init() {
			enemyCollection.smallDragon.add(820, 100);
			dragonDead = false;
		}

		public void update(int time) {
		}

		public void setDragonEnergy(int energy) {
		}

		public void draw(Font font, int time) {
		}

		public void registerObjectDead(GameObject gameObject) {
			// Calling Equals on the literal means a null propertiesName yields false. Only an
			// enemies.g2d object with extraInteger 10 counts; a spike, which Spike gives 5, does
			// not.
			if ("enemies.g2d".Equals(gameObject.propertiesName)) {
				if (gameObject.extraInteger == 10) {
					dragonDead = true;
				}
			}
		}

		public int[] getPickupTypeTab() {
			return pickupTypeTab;
		}

		public ColorFormatedText getTitle() {
			return title;
		}

		public ColorFormatedText getText() {
			return text;
		}
	}
}
