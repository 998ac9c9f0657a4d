/*
 * Supplies the fixed resource names one game variant needs: music file paths for the title, boss,
 * stage, ending, gain and character-select screens, a high-score save name, an intro scene file,
 * two window names and the index of the first stage. Every getter returns a literal or a field set
 * at construction, so calls can come in any order and never change state.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games
{
    public class Oscar1Config : OscarConfig
    {
        private string musicTitle = "music/hr_titel.mp3";
        private string musicBoss = "music/hr_boss.mp3";
        private string musicStage1 = "music/hr_stage_lu.mp3";
        private string musicStage2 = "music/hr_stage.mp3";
        private string musicStage3 = "music/hr_stage_ar.mp3";
        private string musicStage4 = "music/hr_stage_sw.mp3";
        private string musicEnding = "music/harbour.mp3";
        private string musicGain
            = "music/gain.mp3";
        private string charSelectMusic = "music/hr_char_select.mp3";

        public string getSaveName()
        {
            return "hr_hiscores_12";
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
        /// Stage numbers 0, 1 and 2 pick the first three stage tracks. Every other value falls
        /// through to the fourth track, including 3, any higher number and any negative number;
        /// stage 7, for example, plays musicStage4.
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
            else
            {
                return musicStage4;
            }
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
            return "title_screen";
        }

        public string getGoodEndingWindow()
        {
            return "good_ending";
        }

        public int getFirstStage()
        {
            return 0;
        }
    }
}
