/*
 * Defines a stage whose goal is three gems. registerObjectDead counts each qualifying dead pickup,
 * and isStageComplete reports success once the count is three. draw shows three gem icons whose
 * opacity reflects progress. The stage also hands out its table of platform specials, its pickup
 * types, and its title and text, and places its icon on visible board tiles. init resets the count
 * and prepares the icon object that update and draw then reuse.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash.stages
{
	public class RubyStage : Stage
	{
		private GameObject boardPieces;
		private Script script;
		private int numRubies=0;
		private Engine engine;
		/// <summary>
		/// Four of the ten entries are the chest, and bat, frog and spider fill two each.
		/// getPlatformSpecialTab returns this array itself.
		/// </summary>
		private PlatformSpecial[] randomPlatformSpecialTab=new PlatformSpecial[10];
		/// <summary>
		/// Type 4 appears twice here, the same value that registerObjectDead checks in
		/// extraInteger.
		/// </summary>
		private int[] pickupTypeTab=new int[5];
		private CharacterIntArray lengthCia=new CharacterIntArray (10);
		private GameObject rubyObject=new GameObject();
		private ColorFormatedText title = new ColorFormatedText ("Gems");
		private ColorFormatedText text = new ColorFormatedText ("Collect <255,128,0>3<255,255,255> Gems");

		public RubyStage (Engine engine,EnemyAndItemsCollection enemyCollection,GameObject boardPieces,Script script)
		{
			this.boardPieces = boardPieces;
			this.script = script;
			randomPlatformSpecialTab [0] = enemyCollection.chest;
			randomPlatformSpecialTab [1] = enemyCollection.chest;
			randomPlatformSpecialTab [2] = enemyCollection.chest;
			randomPlatformSpecialTab [3] = enemyCollection.chest;
			randomPlatformSpecialTab [4] = enemyCollection.bat;
			randomPlatformSpecialTab [5] = enemyCollection.bat;
			randomPlatformSpecialTab [6] = enemyCollection.frog;
			randomPlatformSpecialTab [7] = enemyCollection.frog;
			randomPlatformSpecialTab [8] = enemyCollection.spider;
			randomPlatformSpecialTab [9] = enemyCollection.spider;
			pickupTypeTab [0] = 0;
			pickupTypeTab [1] = 0;
			pickupTypeTab [2] = 2;
			pickupTypeTab [3] = 4;
			pickupTypeTab [4] = 4;
			this.engine = engine;
		}

		public void setIcon (Engine engine, float x, float y, BoardTile tile)
		{
			// Hidden tiles get no icon.
			if (!tile.isVisible ()) {
				return;
			}
			boardPieces.position.x = x;
			boardPieces.position.y = y;
			boardPieces.animationRunnerVariables.animation=6;
			// The first addObject argument is 0 for a fully opaque tile and 20 while the tile is
			// still fading in.
			engine.gameObjectManager.addObject (tile.alpha==1f?0:20, 4, boardPieces, script, null);
		}

		public PlatformSpecial[] getPlatformSpecialTab ()
		{
			return randomPlatformSpecialTab;
		}

		public bool isStageComplete (int time)
		{
			// The time argument is ignored; completion needs exactly three counted gems.
			return numRubies==3;
		}


		public void init ()
		{
			numRubies=0;
			rubyObject.init (0, boardPieces, script, 0);
			rubyObject.animationRunnerVariables.animation=6;
		}

		public void update (int time)
		{
			engine.gameObjectManager.updateSimple (rubyObject);
		}

		public void draw (Font font, int time)
		{
			// Icons sit at x = 760, 710 and 660 on y = 40. With numRubies = 2, the first two are
			// opaque and the third stays at 0.25 alpha.
			for (int i = 0; i < 3; i++) {
				rubyObject.alpha = 0.25f;
				if (numRubies > i) {
					rubyObject.alpha = 1.0f;
				}
				rubyObject.position.x = 760-50*i;
				rubyObject.position.y = 40;
				engine.gameObjectManager.drawSimple (rubyObject);
			}
		}

		public void registerObjectDead (GameObject gameObject)
		{
			// Only dead objects with "pickups.g2d" properties and extraInteger 4 count, and each
			// such report adds one.
			if ("pickups.g2d".Equals (gameObject.propertiesName) && gameObject.extraInteger==4) {
				numRubies++;
			}
		}

		public int[] getPickupTypeTab ()
		{
			return pickupTypeTab;
		}

		public ColorFormatedText getTitle ()
		{
			return title;
		}

		public ColorFormatedText getText ()
		{
			return text;
		}
	}
}
