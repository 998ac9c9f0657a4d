/*
 * Defines a stage that is won by surviving until a random target time, drawn as a progress bar. It
 * hands out a weighted table of platform specials and returns no pickup types; the remaining stage
 * hooks do nothing.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages
{
public class TimedStage : Stage
{
	public const int MULTIPLIER = 300;
	private int time;
	private ProgressBar progressBar;
	/// <summary>
	/// Duplicated entries weight the random pick: chests 3 of 10, bats, spiders and ladybugs 2
	/// each, frogs 1.
	/// </summary>
	private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[10];
	private ColorFormatedText title = new ColorFormatedText("Chamber");
	private ColorFormatedText text = new ColorFormatedText("Get to the door!");
	private CharacterIntArray lengthCia = new CharacterIntArray(10);

	public TimedStage(EnemyAndItemsCollection enemyCollection, ProgressBar progressBar)
	{
		this.randomPlatformSpecialTab[0] = enemyCollection.bat;
		this.randomPlatformSpecialTab[1] = enemyCollection.bat;
		this.randomPlatformSpecialTab[2] = enemyCollection.chest;
		this.randomPlatformSpecialTab[3] = enemyCollection.chest;
		this.randomPlatformSpecialTab[4] = enemyCollection.chest;
		this.randomPlatformSpecialTab[5] = enemyCollection.spider;
		this.randomPlatformSpecialTab[6] = enemyCollection.frog;
		this.randomPlatformSpecialTab[7] = enemyCollection.ladyBug;
		this.randomPlatformSpecialTab[8] = enemyCollection.ladyBug;
		this.randomPlatformSpecialTab[9] = enemyCollection.spider;

		this.progressBar = progressBar;
	}

	public void setIcon(Engine engine, float x, float y, BoardTile tile)
	{
	}

	public PlatformSpecial[] getPlatformSpecialTab()
	{
		return this.randomPlatformSpecialTab;
	}

	public bool isStageComplete(int time)
	{
		// Completion is an exact match, so the stage ends only on the tick where the time equals
		// the target.
		return time == this.time;
	}

	public void init()
	{
		// random * 5 truncates to 0 to 4, so the target is 4 to 8 times 300: 1200 to 2400.
		this.time = (4 + (int)(StaticHolder.math.random() * 5)) * MULTIPLIER;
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

	public int[] getPickupTypeTab()
	{
		// This stage has no pickup type table and returns null.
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
