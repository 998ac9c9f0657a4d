/*
 * Handles a cleared stage by showing a result window for the star count. On stage 3 it also shows
 * a gold-star summary window. It then sets the stage transition counter and starts music.
 */
using Microsoft.Xna.Framework;

namespace com.alrania.games
{
    public class NormalStageClear : StageClearListener
    {
        public virtual void action(Oscar oscar, com.alrania.engine.Engine engine)
        {
            // Only counts from 0 to 3 have a window, so any other numberOfStars shows no star
            // window.
            if (oscar.numberOfStars == 0)
            {
                engine.windowCollection.showWindow("stage_complete_0_stars", true);
            }
            if (oscar.numberOfStars == 1)
            {
                engine.windowCollection.showWindow("stage_complete_1_stars", true);
            }
            if (oscar.numberOfStars == 2)
            {
                engine.windowCollection.showWindow("stage_complete_2_stars", true);
            }
            if (oscar.numberOfStars == 3)
            {
                engine.windowCollection.showWindow("stage_complete_3_stars", true);
            }

            if (oscar.stage == 3)
            {
                // The gold-star window needs exactly 6; any other count, including more than 6,
                // shows the not-all-gold window.
                if (oscar.numberOfGoldStars == 6)
                {
                    engine.windowCollection.showWindow("stage_complete_all_gold_stars", true);
                }
                else
                {
                    engine.windowCollection.showWindow("stage_complete_not_all_gold_stars", true);
                }
            }

            // The counter and the music are set for every star count, even one that showed no
            // window.
            oscar.stageTransitionCounter = 360;
            engine.musicCollection.play(oscar.musicGain, false);
        }
    }
}
