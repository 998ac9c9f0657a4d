/*
 * Controls the pig: init spawns it at a fixed spot, and it stands still for 120 updates, then
 * walks sideways at 3 per update. A tap that is not on an object turns it around. Collected stars
 * add up to the score. Leaving the play area kills the pig, which saves a new best and picks the
 * next game state through Pig.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
namespace com.alrania.games.pig
{
    public class MainPig
    {
        private const float PIG_INIT_X = 100;
        public const float PIG_INIT_Y = 600;

        private const int PIG_STILL_TIMER_INIT = 120;

        private Engine engine;

        private Script script = new Script();

        private GameObject mainPigInit = new GameObject();
        private GameObject mainPigObject;

        private Platforms platforms;

        private int stars;
        private int bestStars;

        private float pigXDir = 3;
        private int pigStillTimer;

        public MainPig(Engine engine, Platforms platforms)
        {
            this.engine = engine;
            this.platforms = platforms;

            mainPigInit.setProperties(engine.getGameObjectPropertiesCollection().get("pig.g2d"));

            // An empty string means no best score is stored, and bestStars stays 0.
            string hi = StaticHolder.resources.loadString("hiscore");

            if (!"".Equals(hi))
            {
                bestStars = StaticHolder.resources.parseIntFromString(hi);
            }

        }

        public void init()
        {
            stars = 0;
            pigStillTimer = PIG_STILL_TIMER_INIT;
            pigXDir = 3;

            mainPigInit.position.x = PIG_INIT_X;
            mainPigInit.position.y = PIG_INIT_Y;
            mainPigInit.animationRunnerVariables.animation = 2;

            // After init, update and getPositionX act on this object until dead sets it to null.
            mainPigObject = engine.gameObjectManager.addObject(2, mainPigInit, script);
        }

        /// <summary>
        /// Returns at once once the pig has died. While the still timer runs, animation 2 is held.
        /// When the timer reaches 0, animation 0 starts, and the pig walks from the next update on.
        /// </summary>
        public void update(WindowInputHelper inputAdapters, Pig pig)
        {
            if (mainPigObject == null)
            {
                return;
            }

            if (pigStillTimer == 0)
            {
                mainPigObject.position.x += pigXDir;

                // Inputs 14 or 4, checked without repeat, reverse the direction and mirror the
                // sprite, unless platforms reports that the last press was on an object.
                if ((inputAdapters.isPressedUnrepeated(14) || inputAdapters.isPressedUnrepeated(4)) && !platforms.lastPressWasOnObject)
                {
                    pigXDir *= -1;
                    mainPigObject.mirrored.x *= -1;
                }
            }
            else
            {
                mainPigObject.animationRunnerVariables.setAnimation(2);
                pigStillTimer--;

                if (pigStillTimer == 0)
                {
                    mainPigObject.animationRunnerVariables.setAnimation(0);
                }
            }

            // The play area is 0 to 480 by 0 to 800 with a 50 margin, so x 531 or y -51 kills the
            // pig.
            float f = 50;
            if (mainPigObject.position.y < -f ||
                mainPigObject.position.y > 800 + f ||
                mainPigObject.position.x > 480 + f ||
                mainPigObject.position.x < -f)
            {
                dead(pig);
            }
        }

        /// <summary>
        /// The star's extraInteger is its value, and the floating score appears 40 above the star.
        /// </summary>
        public void starPickedup(GameObject go, FloatingScoreHandler floatingScoreHandler)
        {
            stars += go.extraInteger;
            floatingScoreHandler.add(go.position.x, go.position.y - 40, go.extraInteger);
        }

        public int getScore()
        {
            return stars;
        }

        public int getHiscore()
        {
            return bestStars;
        }

        public float getPositionX()
        {
            if (mainPigObject != null)
            {
                return mainPigObject.position.x;
            }

            return 0;
        }

        /// <summary>
        /// The pig object must still exist when this is called. Only a new best switches to state 3
        /// and saves; equal or lower scores go to state 0.
        /// </summary>
        public void dead(Pig pig)
        {
            mainPigObject.active = false;
            mainPigObject = null;

            if (stars > bestStars)
            {
                bestStars = stars;
                pig.changeState(3);
                StaticHolder.resources.saveString("" + bestStars, "hiscore");
            }
            else
            {
                pig.changeState(0);
            }
        }
    }
}
