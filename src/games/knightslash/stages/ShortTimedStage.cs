/*
 * A timed stage variant. init sets its time to 900, and draw passes the current time and that 900
 * to the shared progress bar. isStageComplete holds only when the given time equals that stored
 * value. setIcon, update and registerObjectDead do nothing, and getPickupTypeTab returns null.
 * Title, text and the ten-slot special table are fixed when the object is built.
 */
using com.alrania.games.knightslash.states;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.engine.font;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash.stages
{
	public class ShortTimedStage : Stage
	{
		private const int MULTIPLIER = 300;		
		CharacterIntArray lengthCia = new CharacterIntArray(10);
		/// <summary>
		/// Entries repeat, so chest fills 4 of the 10 slots, bat and spider 2 each, and frog and
		/// ladyBug 1 each.
		/// </summary>
		PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[10];
		private int time;
		private ProgressBar progressBar;
		ColorFormatedText title = new ColorFormatedText ("Chamber");
		ColorFormatedText text = new ColorFormatedText ("Get to the Door!");
		
		public ShortTimedStage(EnemyAndItemsCollection enemyCollection, ProgressBar progressBar) {
			randomPlatformSpecialTab [0] = enemyCollection.chest; 
			randomPlatformSpecialTab [1] = enemyCollection.chest; 
			randomPlatformSpecialTab [2] = enemyCollection.chest; 
			randomPlatformSpecialTab [3] = enemyCollection.chest; 
			randomPlatformSpecialTab [4] = enemyCollection.bat; 
			randomPlatformSpecialTab [5] = enemyCollection.bat; 
			randomPlatformSpecialTab [6] = enemyCollection.frog; 
			randomPlatformSpecialTab [7] = enemyCollection.ladyBug; 
			randomPlatformSpecialTab [8] = enemyCollection.spider; 
			randomPlatformSpecialTab [9] = enemyCollection.spider; 
			
			this.progressBar = progressBar;
		}
		
		public void setIcon(Engine engine, float x, float y, BoardTile tile) {
		}
		
		public PlatformSpecial[] getPlatformSpecialTab() {
			return randomPlatformSpecialTab;
		}
		
		/// <summary>
		/// An exact comparison, so after init this is true only for a passed time of exactly 900,
		/// not for any value past it.
		/// </summary>
		public bool isStageComplete(int time) {
			return this.time == time;
		}
		
		public void init() {
			time = 900;
		}
		
		public void update(int time) {		
		}
		
		public void draw(Font font, int time) {		
			this.progressBar.draw(time, this.time);
		}
		
		public void registerObjectDead (GameObject gameObject) {
		}
		
		public int[] getPickupTypeTab() {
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
