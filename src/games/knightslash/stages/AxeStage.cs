/*
 * A survival stage: if StaticHolder.math.random returns values in [0,1), init picks a length of
 * 600 or 900 ticks. isStageComplete matches only that exact tick, and draw shows progress toward
 * it on the progress bar. Each visible board tile is spawned from the shared boardPieces template
 * with animation 8. The special table holds axe three times and spider, bat and chest once each.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;
using com.alrania.games.kng;
namespace com.alrania.games.knightslash.stages
{
	public class AxeStage : Stage
	{
		private const int MULTIPLIER = 300;
		private int time;
		private GameObject boardPieces;
		private Script script;
		private CharacterIntArray lengthCia = new CharacterIntArray(10);
		private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[6];
		private ColorFormatedText title = new ColorFormatedText("Axe Trap");
		private ColorFormatedText text = new ColorFormatedText("Avoid the <255,128,0>Axes");
		private ProgressBar progressBar;
		public AxeStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script, ProgressBar progressBar)
		{
			this.randomPlatformSpecialTab[0] = enemyCollection.axe;
			this.randomPlatformSpecialTab[1] = enemyCollection.axe;
			this.randomPlatformSpecialTab[2] = enemyCollection.axe;
			this.randomPlatformSpecialTab[3] = enemyCollection.spider;
			this.randomPlatformSpecialTab[4] = enemyCollection.bat;
			this.randomPlatformSpecialTab[5] = enemyCollection.chest;
			this.progressBar = progressBar;
			this.boardPieces = boardPieces;
			this.script = script;
		}
		public void setIcon(Engine engine, float x, float y, BoardTile tile)
		{
			if (!tile.isVisible())
			{
				return;
			}
			this.boardPieces.position.x = x;
			this.boardPieces.position.y = y;
			this.boardPieces.animationRunnerVariables.animation = 8;
			// The template is reused, so position and animation are overwritten before each
			// addObject; a tile whose alpha is not 1 passes 20 instead of 0 as the first argument.
			engine.gameObjectManager.addObject((tile.alpha == 1f) ? 0 : 20, 4, this.boardPieces, this.script, null);
		}
		public PlatformSpecial[] getPlatformSpecialTab()
		{
			return this.randomPlatformSpecialTab;
		}
		public bool isStageComplete(int time)
		{
			// Exact match, so the passed time must step through this value to complete the stage.
			return time == this.time;
		}
		public void init()
		{
			// (2 + 0 or 1) * 300 gives 600 or 900.
			this.time = (2 + (int)(StaticHolder.math.random() * 2.0)) * MULTIPLIER;
		}
		public void update(int time)
		{
		}
		public void draw(Font font, int time)
		{
			this.progressBar.draw(time, this.time);
		}
		public void registerObjectDead(GameObject gameObject)
		{
		}
		/// <summary>
		/// This stage has no pickup table; callers get null.
		/// </summary>
		public int[] getPickupTypeTab()
		{
			return null;
		}
		public ColorFormatedText getTitle()
		{
			return this.title;
		}
		public ColorFormatedText getText()
		{
			return this.text;
		}
	}
}
