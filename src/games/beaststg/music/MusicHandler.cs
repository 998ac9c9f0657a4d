/*
 * Keeps a table of songs indexed by the song constants, plays one at a time through the engine's
 * music collection, and shows a title banner each time a new song starts. play sets a 240-step
 * timer that update counts down once per call, and draw shows the banner while that timer is
 * positive, sliding it down during the last 30 steps. stop and stopUnless stop all music and mark
 * the handler stopped, so the next play starts even the same song again. pause and cont act on
 * whichever song was started last.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.util;
namespace com.alrania.games.beaststg.music {
	public class MusicHandler {
		public const int MAP_SONG = 0;
		public const int TITLE_SONG = 1;
		public const int BOSS_SONG = 2;
		public const int CLAER_SONG = 3;
		public const int GAMEPLAY_SONG_1 = 4;
		public const int GAMEPLAY_SONG_2 = 5;
		public const int GAMEPLAY_SONG_3 = 6;
		private Engine engine;
		private int timer;
		private FadedSquare fadedSquare;
		private int currentSong;
		private bool stopped = true;
		private SongData[] songs = new SongData[10];
		public MusicHandler(Engine engine) {
			this.engine = engine;
			songs[MAP_SONG] = new SongData("<255,255,0>Song: <255,255,255>Decommissioned Reactor", engine.musicCollection.get("music/cyrf_decommissioned_reactor.mp3"));
			songs[GAMEPLAY_SONG_1] = new SongData("<255,255,0>Song: <255,255,255>Hornet", engine.musicCollection.get("music/cyrf_hornet.mp3"));
			songs[GAMEPLAY_SONG_2] = new SongData("<255,255,0>Song: <255,255,255>The Disposal Point", engine.musicCollection.get("music/cyrf_the_disposal_point.mp3"));
			songs[GAMEPLAY_SONG_3] = new SongData("<255,255,0>Song: <255,255,255>Starcraft", engine.musicCollection.get("music/cyrf_starcraft.mp3"));
			songs[TITLE_SONG] = new SongData("<255,255,0>Song: <255,255,255>Return to the Earth", engine.musicCollection.get("music/cyrf_return_to_the_earth.mp3"));
			songs[BOSS_SONG] = new SongData("<255,255,0>Song: <255,255,255>Emperor's Attack", engine.musicCollection.get("music/cyrf_emperor's_attack.mp3"));

			V4 v = new V4(0, 288, BeastSTG.SCREEN_WIDTH, 352);
			fadedSquare = new FadedSquare(engine.imageCollection.getImage("unsourced/white32x32.png"), v, 0.7f, 5.0f);
		}
		public void stop() {
			this.engine.musicCollection.stopAll();
			stopped = true;
		}
		public void play(int song) {
			// Asking for the song already playing does not restart it or show its title again.
			// After stop, or before the first play, the requested song always starts.
			if (song == currentSong && !stopped) {
				return;
			}
			// Starting a song also resets the banner timer, so its title is shown again for 240
			// update calls.
			songs[song].song.play(1, true);
			stopped = false;
			timer = 240;
			currentSong = song;
		}
		public void update() {
			if (timer > 0)
				timer--;
		}
		public void draw(Font font) {
			if (timer > 0) {
				int y = 302;
				// During the last 30 steps the banner drops 2 pixels per step: a timer of 10 gives
				// y = 302 + 40 = 342, and a timer of 1 gives 360.
				if (timer < 30) {
					y += (30 - timer) * 2;
				}
				fadedSquare.draw(0, y);
				// The two text lines sit 4 and 12 pixels below the banner's top, so they move down
				// with it.
				font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y + 4, songs[currentSong].songText.getColoredText(), 1, Font.BLACK, 1, 2);
				font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y + 12, songs[currentSong].songAuthor.getColoredText(), 1, Font.BLACK, 1, 2);
			}
		}
		/// <summary>
		/// When the requested song is the current one, nothing is stopped and a later play of it
		/// returns early without restarting; any other song stops all music.
		/// </summary>
		public void stopUnless(int song) {
			if (song != currentSong) {
				stop();
			}

		}
		public void pause() {
			songs[currentSong].song.pause();
		}
		/// <summary>
		/// Resumes by calling play on the current song again; stopped and the timer are left alone,
		/// so no banner is shown.
		/// </summary>
		public void cont() {
			songs[currentSong].song.play(1, true);
		}
	}
}
