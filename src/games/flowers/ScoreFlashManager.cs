/*
 * Shows score pop-ups from a fixed pool of five ScoreFlash entries that are updated and drawn
 * together. The add method reuses the first entry whose time is 0; when all five are busy, the new
 * score is dropped.
 */
using com.alrania.engine.font;
using com.alrania.engine.util;


namespace com.alrania.games.flowers
{
	public class ScoreFlashManager
	{
		private Font font;
		private ScoreFlash[] scores = new ScoreFlash[5];

		public ScoreFlashManager(Font font)
		{
			this.font = font;
			for (int i = 0; i < scores.Length; i++)
			{
				scores[i] = new ScoreFlash();
			}
		}

		public virtual void update()
		{
			for (int i = 0; i < scores.Length; i++)
			{
				scores[i].update();
			}
		}

		public virtual void draw()
		{
			for (int i = 0; i < scores.Length; i++)
			{
				scores[i].draw(font);
			}
		}

		public virtual void add(int time, int score, V2 pos)
		{
			for (int i = 0; i < scores.Length; i++)
			{
				if (scores[i].time == 0)
				{
					scores[i].init(time, score, pos);
					return;
				}
			}
		}
	}
}
