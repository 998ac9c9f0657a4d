/*
 * Plays sounds from a fixed-size list so that only one voice sounds at a time: each play first
 * stops the sound played before it.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;

namespace com.alrania.games.beaststg
{
    public class SingleVoicePlayer
    {
        private int lastSoundNumber;
        private int counter;
        private SoundAdapter[] voices;
        private int index;

        public SingleVoicePlayer(Engine e, int capacity)
        {
            voices = new SoundAdapter[capacity];
        }

        /// <summary>
        /// Stores the sound in the next slot and returns that slot, which is the sound number to
        /// pass to play.
        /// </summary>
        public int add(SoundAdapter sound)
        {
            voices[index] = sound;
            return index++;
        }

        public void play(int soundNumber, int num)
        {
            if (lastSoundNumber != -1)
            {
                voices[lastSoundNumber].stop();
            }
            // The chosen sound's play is called num times.
            for (int i = 0; i < num; ++i)
            {
                voices[soundNumber].play(1, false);
            }
            lastSoundNumber = soundNumber;
        }

        public void update()
        {
        }
    }
}
