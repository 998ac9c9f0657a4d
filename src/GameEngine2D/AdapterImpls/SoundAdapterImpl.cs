/*
 * Plays game audio through XNA. A music adapter drives its Song through the shared MediaPlayer. An
 * effect adapter creates a new SoundEffectInstance for each play and stores it in a static 32-slot
 * table shared by every effect adapter. The static update, called once per game update, disposes
 * stopped instances and frees their slots for reuse.
 */
using com.alrania.engine.adapters;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace GameEngine2D.AdapterImpls
{
    class SoundAdapterImpl : SoundAdapter
    {
        /// <summary>
        /// A null slot is free; a stopped instance keeps its slot until the next update sweep.
        /// </summary>
        private static SoundEffectInstance[] playingSounds = new SoundEffectInstance[32];
        public static float sfxVolume = 0.3f;
        public static float musicVolume = 1f;

        public static void update()
        {
            for (int i = 0; i < playingSounds.Length; i++)
            {
                if (playingSounds[i] != null && playingSounds[i].State == SoundState.Stopped)
                {
                    playingSounds[i].Dispose();
                    playingSounds[i] = null;
                }
            }
        }
        
	    private SoundEffect soundEffect;
	    private Song song;
	    bool isMusic;
	    bool paused;
	    
        /// <summary>
        /// Only the asset matching isMusic is loaded; the other field stays null.
        /// </summary>
        public SoundAdapterImpl(Game1 game, string filename, bool isMusic)
        {
            if (isMusic)
            {
                this.isMusic = isMusic;
                song = game.Content.Load<Song>(filename);
            }
            else
            {
                soundEffect = game.Content.Load<SoundEffect>(filename);
            }
        }
        
	    public void play(int prio, bool loop)
	    {
	        if (isMusic)
	        {
	            // A paused song resumes where it stopped instead of restarting, and volume and
	            // looping are not changed.
	            if (paused)
	            {
	                paused = false;
	                MediaPlayer.Resume();
	                return;
	            }
	            MediaPlayer.Volume = musicVolume;
	            MediaPlayer.Play(song);
	            MediaPlayer.IsRepeating = loop;
	        }
	        else
	        {
	            // Takes the first free slot; with all 32 in use the call returns without sound.
	            for (int i = 0; i < playingSounds.Length; i++)
	            {
	                if (playingSounds[i] == null)
	                {
	                    playingSounds[i] = soundEffect.CreateInstance();
	                    playingSounds[i].Volume = sfxVolume;
	                    playingSounds[i].Pitch = 0;
	                    playingSounds[i].Pan = 0;
	                    playingSounds[i].Play();
	                    break;
	                }
	            }
	        }
	    }

	    public void stop()
	    {
			if(isMusic){
                paused = false;
                MediaPlayer.Stop();
			}else
			{
				// The table is static, so this stops instances started by any effect adapter;
				// update frees them later.
				for (int i = 0; i < playingSounds.Length; i++)
				{
				    if (playingSounds[i] != null)
				    {
                        playingSounds[i].Stop();
				    }
				}
			}
	    }

        /// <summary>
        /// Effects ignore pause; for music, the next play resumes instead of restarting.
        /// </summary>
        public void pause()
        {
            if (isMusic)
            {
                paused = true;
                MediaPlayer.Pause();
            }
        }
    }
}
