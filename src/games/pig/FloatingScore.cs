/*
 * Shows a "+score" label that rises and fades out over 60 updates.
 */
using Microsoft.Xna.Framework;
using com.alrania.engine.font;
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games.pig
{
	/// <summary>
	/// FloatingScore.
	/// </summary>
	public class FloatingScore
	{
		private const int COUNTER_MAX = 60;
		
		private float x, y;
		
		private int counter;
		
		public bool active;
		
		public float alpha = 1;
		
		private int score;
		
		public CharacterIntArray cia = new CharacterIntArray(5);
		
		public void init (float x, float y, int score)
		{
			active = true;
			
			this.x = x;
			
			this.y = y;
			
			counter = COUNTER_MAX;
			
			alpha = 1;
			
			this.score = score;
		}
		
		/// <summary>
		/// Every update moves the label up 2 pixels and lowers alpha by 1/60, so alpha is about 0
		/// when counter reaches 0 and active turns false.
		/// </summary>
		public void update ()
		{
			counter--;
			if (counter == 0)
			{
				active = false;
			}
			
			y-=2;
			alpha -= 1f/COUNTER_MAX;
		}
		
		public void draw (Font font)
		{
			// The text is built again on each draw; score 250 gives "+250", and cia holds 5
			// characters.
			cia.reset();
			cia.add ("+");
			cia.add (score);
			font.drawText ((int) x, (int) y, cia, 1, Font.BLACK, Font.WHITE, alpha);
		}
	}
}
