/*
 * Stores one hiscore row and builds its display line for a given place.
 */
namespace com.alrania.engine.util
{
	public class HiscoreEntry
	{
		public int score;
		public string tag = "";
		public string text = "";
		public string difficulty = "";
		public string stage = "";
		public int time;
		public int selectedProperty;
		public int ship;
		
		public HiscoreEntry()
		{
		}
		
		public HiscoreEntry(string name, int score)
		{
			tag = name;
			this.score = score;
		}
		
		/// <summary>
		/// Pads with dots so that the dots plus the tag and score lengths total 30. Place 0, tag
		/// "ABC" and score 1234 give "1.  ABC", then 3 + 20 = 23 dots, then " 1234". A nonzero
		/// selectedProperty wraps the line in arrows.
		/// </summary>
		public void createText(int place)
		{
			text = "";
			if(selectedProperty != 0)
				text += "-> ";
			text = text + (place + 1) + ".  " + tag;		
			string score = "" + this.score;
			int padding = 7 - score.Length;
			padding += 23 - tag.Length;
			for(int i = 0; i < padding; i++)
			{
				text += ".";
			}
			text += " " + score;
			if(selectedProperty != 0)
				text += " <-";
		}
	}
}
