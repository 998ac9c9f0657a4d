/*
 * Holds fixed settings for one game: asset paths for title, boss, stage, ending, gain and
 * character-select music, plus the save name, intro scene, window names and first stage. Each
 * getter returns either a constant or a field set at declaration, so repeated calls always give
 * the same value.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games
{
    public class Oscar2Config : OscarConfig
    {
        private string musicTitle = "music/hr_titel.mp3";

        private string musicBoss = "music/hr_boss.mp3";

        private string musicStage1 = "music/hr_stage_lu.mp3";

        private string musicStage2 = "music/hr_stage.mp3";

        private string musicStage3 = "music/hr_stage_ar.mp3";

        private string musicStage4 = "music/hr_stage_sw.mp3";

        private string musicEnding = "music/harbour.mp3";

        private string musicGain = "music/gain.mp3";

        private string charSelectMusic = "music/hr_char_select.mp3";

        public string getSaveName()
        {
            return "hr_hiscores_21";
        }

        public string getMusicTitle()
        {
            return musicTitle;
        }

        public string getMusicBoss()
        {
            return musicBoss;
        }

        /// <summary>
        /// Stage numbers 0, 1 and 2 each get their own track. Any other value, including 3,
        /// negatives and larger numbers, gets the fourth stage track.
        /// </summary>
        public string getMusicStage(int stageNumber)
        {
            if (stageNumber == 0)
            {
                return musicStage1;
            }
            else if (stageNumber == 1)
            {
                return musicStage2;
            }
            else if (stageNumber == 2)
            {
                return musicStage3;
            }

            return musicStage4;
        }

        public string getMusicEnding()
        {
            return musicEnding;
        }

        public string getMusicGain()
        {
            return musicGain;
        }

        public string getMusicCharSelect()
        {
            return charSelectMusic;
        }

        public string getIntroScene()
        {
            return "intro.s2d";
        }

        public string getTitleScreenWindow()
        {
            return "title_screen_doomed";
        }

        public string getGoodEndingWindow()
        {
            return "good_ending";
        }

        /// <summary>
        /// Used with getMusicStage, this first stage number 5 falls through to the fourth stage
        /// track.
        /// </summary>
        public int getFirstStage()
        {
            return 5;
        }
    }
}
