/*
 * Grants extra lives when added score carries the total across the next multiple of a fixed
 * threshold, and builds a colored label showing that threshold.
 */
using com.alrania.engine.util;

namespace com.alrania.games.beaststg
{
public class ExtendEvery
{
	public int score;
	public ColoredCharacterIntArray extendEveryCCIA;

	public ExtendEvery(int score)
	{
		this.score = score;

		this.extendEveryCCIA = new ColorFormatedText("Extend every: <255,192,0>" + score).getColoredText();
	}

	public bool checkAndDoExtend(Player player, int score, int scoreToAdd)
	{
		int modulus = score % this.score;

		// Example with threshold 100000: score 95000 plus 10000 gives 95000 + 10000 >= 100000, so
		// lives grow by 1 + 10000/100000 = 1.
		if (modulus + scoreToAdd >= this.score)
		{
			player.lives += (1 + (scoreToAdd / this.score));

			return true;
		}

		return false;
	}
}
}
