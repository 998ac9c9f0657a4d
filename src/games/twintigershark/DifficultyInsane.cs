/*
 * On insane difficulty, gives ebe1, ebe2 and ebe3 enemies their second-loop scripts when created
 * and adds extra copies from the shared ebe1 template at small angle offsets. Copies carry
 * extraInteger 12345 while they are added, and the template is set back to 0 after each use.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.gameobject;
namespace com.alrania.games.twintigershark
{
    public class DifficultyInsane : Difficulty
    {
        public void objectCreated(TwinTigerShark tts, GameObject gameObject, GameObject createdBy, Engine engine)
        {
            if ("ebe1.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.scriptHolder[0].init(tts.ebe1Loop2Script);

                // Runs only from loop 1 onward and skips objects carrying the 12345 marker, so a
                // marked copy passing through here adds no more. Example: angle 180 becomes 179,
                // and the copy flies at 181.
                if (tts.currentLoop >= 1 && gameObject.extraInteger != 12345)
                {
                    gameObject.movement.angle--;

                    tts.ebe1Init.extraInteger = 12345;
                    tts.ebe1Init.position.init(gameObject.position);
                    tts.ebe1Init.movement.angle = gameObject.movement.angle + 2;

                    engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                    tts.ebe1Init.extraInteger = 0;
                }
            }

            else if ("ebe2.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.scriptHolder[0].init(tts.ebe2Loop2Script);

                // Adds two copies on every loop, at angle -2 and +4, so for 180 they fly at 178
                // and 184. From loop 1, two more follow at 179 and 182.
                tts.ebe1Init.extraInteger = 12345;
                tts.ebe1Init.position.init(gameObject.position);
                tts.ebe1Init.movement.angle = gameObject.movement.angle - 2;

                engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                tts.ebe1Init.movement.angle = gameObject.movement.angle + 4;

                engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                if (tts.currentLoop >= 1)
                {
                    tts.ebe1Init.position.init(gameObject.position);
                    tts.ebe1Init.movement.angle = gameObject.movement.angle - 1;
                    engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                    tts.ebe1Init.movement.angle = gameObject.movement.angle + 2;
                    engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                }

                tts.ebe1Init.extraInteger = 0;
            }

            else if ("ebe3.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.scriptHolder[0].init(tts.ebe3Loop2Script);

                // Extras come only from loop 1, at angle -1 and +2, for example 179 and 182 when
                // the angle is 180.
                if (tts.currentLoop >= 1)
                {
                    tts.ebe1Init.extraInteger = 12345;
                    tts.ebe1Init.position.init(gameObject.position);
                    tts.ebe1Init.movement.angle = gameObject.movement.angle - 1;

                    engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                    tts.ebe1Init.movement.angle = gameObject.movement.angle + 2;

                    engine.gameObjectManager.addObject(1, tts.ebe1Init, tts.ebe1InitScript);

                    tts.ebe1Init.extraInteger = 0;
                }

            }
        }
    }
}
