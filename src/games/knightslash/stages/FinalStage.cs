/*
 * Stage won by killing the dragon. init places the dragon and resets the shown energy to 5, draw
 * prints "energy/5" near the top right, and registerObjectDead sets the completion flag when an
 * enemies.g2d object whose extraInteger is 10 dies. isStageComplete ignores the time it is given
 * and reports only that flag.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;
using System;
namespace com.alrania.games.knightslash.stages {
	public class FinalStage : com.alrania.games.knightslash.stages.Stage {
		private CharacterIntArray lengthCia = new CharacterIntArray(10);
		private bool dragonDead;
		private int energy;
		private GameObject boardPieces;
		private Script script;
		private EnemyAndItemsCollection enemyCollection;
		/// <summary>
		/// Of the seven entries, three are chest, two are dragonFire, and spike and mist appear
		/// once each.
		/// </summary>
		private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[7];
		private int[] pickupTypeTab = new int[5];
		private ColorFormatedText title = new ColorFormatedText("Dragons Lair");
		private ColorFormatedText text = new ColorFormatedText("Slay the Dragon!");
		public FinalStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script)
			: base() {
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
		/// <summary>
		/// The tile is not consulted, so every board tile gets the same icon with animation 1.
		/// </summary>
		public void setIcon(com.alrania.engine.Engine engine, float x, float y, com.alrania.games.knightslash.states.BoardTile tile) {
			boardPieces.position.x = x;
			boardPieces.position.y = y;
			boardPieces.animationRunnerVariables.animation = 1;
			engine.gameObjectManager.addObject(4, boardPieces, script);
		}
		public PlatformSpecial[] getPlatformSpecialTab() {
			return randomPlatformSpecialTab;
		}
		public bool isStageComplete(int time) {
			return dragonDead;
		}
		/// <summary>
		/// Must run before the stage is played, since it adds the dragon and clears the completion
		/// flag.
		/// </summary>
		public void init() {
			enemyCollection.dragon.add(820, 100);
			energy = 5;
			dragonDead = false;
		}
		public void update(int time) {
		}
		/// <summary>
		/// Only sets the number shown by draw; completion does not depend on it.
		/// </summary>
		public void setDragonEnergy(int energy) {
			this.energy = energy;
		}
		public void draw(Font font, int time) {
			lengthCia.reset();
			lengthCia.add(energy);
			lengthCia.add("/5");
			font.drawAnchoredText(768, 10, lengthCia, 1, Font.BLACK, Font.WHITE, 1, 1);
		}
		public void registerObjectDead(GameObject gameObject) {
			// Equals is called on the literal, so a null propertiesName just gives false.
			if ("enemies.g2d".Equals(gameObject.propertiesName) && gameObject.extraInteger == 10) {
				dragonDead = true;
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
