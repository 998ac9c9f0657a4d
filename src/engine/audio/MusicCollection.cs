/*
 * Caches loaded music tracks by file name in parallel arrays and tracks one current track for play
 * and stop. It also holds a single pending delayed playback, which only advances when update is
 * called. Loading happens only through get, and play only finds tracks that get has already
 * loaded.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.audio
{
	public class MusicCollection
	{
		private SoundAdapter currentPlaying;
		private SoundAdapter[] music;
		private string[] musicnames;
		
		private int index;
		private Resources resources;
		
		private SoundAdapter delayedPlay;
		private int delayedTime;
		private int delayedPrio;
		private bool delayedLoop;
		
		public MusicCollection(int capacity, Resources resources)
		{
			music = new SoundAdapter[capacity];
			musicnames = new string[capacity];
			this.resources = resources;	
		}
		
		/// <summary>
		/// Linear search over the index filled slots. On a miss it loads through resources and
		/// appends the track, so a repeated name reuses the first load.
		/// </summary>
		public SoundAdapter get(string filename)
		{
			for (int i = 0; i < index; i++)
			{
				if(filename.Equals(musicnames[i]))
				{
					return music[i];
				}
			}
			
			music[index] = resources.loadMusic(filename);
			musicnames[index++] = filename;
			
			return music[index - 1];
		}
		
		public void stopAll()
		{
			// Zeroing delayedTime also cancels any pending playDelayed.
			delayedTime = 0;
			for (int i = 0; i < index; i++)
			{
				music[i].stop();
			}
		}
		
		public void stop()
		{
			if(currentPlaying != null)
			{
				currentPlaying.stop();
				currentPlaying = null;
			}
		}

		/// <summary>
		/// A name that was never loaded through get does nothing. A match first stops the current
		/// track and then plays the new one, with 50 as the first play argument.
		/// </summary>
		public void play(string filename, bool loop)
		{
			for (int i = 0; i < index; i++)
			{
				if(filename.Equals(musicnames[i]))
				{
					stop();
					currentPlaying = music[i];
					currentPlaying.play(50, loop);
					return;
				}
			}
		}
		
		public void playDelayed(int delay, SoundAdapter soundAdapter, int prio, bool loop)
		{
			delayedTime = delay;
			delayedPlay = soundAdapter;
			delayedPrio = prio;
			delayedLoop = loop;
		}
		
		/// <summary>
		/// Counts down once per call and plays exactly once when the count reaches 0. A delay of 3
		/// plays on the third call, and a delay of 0 never plays.
		/// </summary>
		public void update()
		{
			if(delayedTime > 0)
			{
				delayedTime--;
				if(delayedTime == 0)
				{
					delayedPlay.play(delayedPrio, delayedLoop);
				}
			}
		}
	}
}
