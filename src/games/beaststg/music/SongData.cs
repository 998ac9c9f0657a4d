/*
 * Bundles a song's sound with its title and a fixed author line, and parses both into
 * color-formatted text when it is built.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.music
{
	public class SongData
	{

		public ColorFormatedText songText;
		public ColorFormatedText songAuthor;
		public SoundAdapter song;

		public SongData(string songText, SoundAdapter song)
		{
			this.song = song;
			this.songText = new ColorFormatedText(songText);
			this.songAuthor = new ColorFormatedText("<255,128,0>By: <255,255,255>Sample Composer");

		}


	}

}
