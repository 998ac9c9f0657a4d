/*
 * Holds timed intro text lines that follow each other and draws those active at the current tick
 * with a fade. Each added line starts when the previous one ends, so the order of add calls sets
 * the timeline. update advances the tick, and reset restarts it without removing lines.
 */
using com.alrania.engine.font;
using com.alrania.engine.util;

namespace com.alrania.games.flowers
{
public class IntroTexts
{
	private IntroText[] texts;
	private int index;
	private int currentTime;
	private int indexTime;

	public IntroTexts(int capacity)
	{
		this.texts = new IntroText[capacity];
	}

	public void reset()
	{
		this.currentTime = 0;
	}

	public void add(int time, EngineColor color, string text)
	{
		// The start time is the sum of earlier durations: add(60, ...) then add(90, ...) starts
		// the second line at 60 and gives a total time of 150.
		this.texts[this.index++] = new IntroText(this.indexTime, time, color, text);

		this.indexTime += time;
	}

	public void update()
	{
		this.currentTime++;
	}

	public void draw(int x, int y, Font font)
	{
		for (int loop0 = 0; loop0 < this.index; loop0++)
		{
			if (this.texts[loop0].isWithinTime(this.currentTime))
			{
				// Alpha is computed by the text itself from the current tick, with 30 passed as
				// the fade length.
				this.texts[loop0].draw(x, y, font, this.texts[loop0].getAlpha(this.currentTime, 30));
			}
		}
	}

	public void drawUncentered(int x, int y, Font font)
	{
		for (int loop0 = 0; loop0 < this.index; loop0++)
		{
			if (this.texts[loop0].isWithinTime(this.currentTime))
			{
				this.texts[loop0].drawUncentered(x, y, font, this.texts[loop0].getAlpha(this.currentTime, 30));
			}
		}
	}

	public int getTotalTime()
	{
		return this.indexTime;
	}
}
}
