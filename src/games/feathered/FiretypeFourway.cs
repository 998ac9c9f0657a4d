/*
 * Fire pattern that spreads the player's shots in angled pairs, adding a wider pair at each power
 * level up to 5. fire chooses the offsets and angles. createMainBullet fills one shared template
 * from the player object's current position and adds it to the engine. The power table gives the
 * medal count that getMedalsForPowerLevel returns for each level.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.feathered
{
    public class FiretypeFourway : FireType
    {
        private int[] powerLevels;

        private Player playerO;

        private Script script;

        private GameObject player;

        private int POW_MAX = 5;

        private GameObject bullet0Init = new GameObject();

        private GameObject tmp;

        public FiretypeFourway(GameObjectPropertiesCollection gameObjectPropertiesCollection, Player player, Script script)
        {
            bullet0Init.setProperties(gameObjectPropertiesCollection.get("main_bullet2.g2d"));
            this.playerO = player;
            this.script = script;

            // Medal counts for power levels 0 to 4; higher levels read the last entry.
            powerLevels = new int[POW_MAX];
            powerLevels[0] = 25;
            powerLevels[1] = 75;
            powerLevels[2] = 100;
            powerLevels[3] = 150;
            powerLevels[4] = 200;
        }

        /// <summary>
        /// Example: pow 0 fires one shot at angle 0, and pow 1 adds the 45 degree pair for 3
        /// bullets. From pow 2 up the single shot is dropped. Pow 5 fires the pairs at 45, 0, 90
        /// and 135 plus one shot at -180, for 9 bullets.
        /// </summary>
        public void fire(int pow, Engine engine)
        {
            if (pow <= 1)
            {
                createMainBullet(0, 0, engine, 0);
            }
            if (pow >= 1)
            {
                createMainBullet(-8, -4, engine, -45);
                createMainBullet(-8, 4, engine, 45);
            }
            if (pow >= 2)
            {
                createMainBullet(0, -8, engine, 0);
                createMainBullet(0, 8, engine, 0);
            }
            if (pow >= 3)
            {
                createMainBullet(-8, -4, engine, -90);
                createMainBullet(-8, 4, engine, 90);
            }
            if (pow >= 4)
            {
                createMainBullet(-8, -4, engine, -135);
                createMainBullet(-8, 4, engine, 135);
            }
            if (pow == 5)
            {
                createMainBullet(-8, 0, engine, -180);
            }
        }

        /// <summary>
        /// Offsets are added to the player object's position, with y shifted by 1 more. The
        /// movement angle is 180 plus the spread angle, so 0 keeps direction 180 and -180 turns to
        /// 0. rotation uses the spread angle alone.
        /// </summary>
        private void createMainBullet(float x, float y, Engine engine, float angle)
        {
            player = playerO.getPlayerObject();
            bullet0Init.position.x = player.position.x + x;
            bullet0Init.position.y = player.position.y + 1 + y;
            bullet0Init.movement.angle = 180 + angle;
            bullet0Init.movement.speed = 12;
            bullet0Init.rotation = angle;
            bullet0Init.z = player.z - 0.1f;
            bullet0Init.energy = 200;
            bullet0Init.relative.value = RelativeType.SCREEN;
            tmp = engine.gameObjectManager.addObject(3, bullet0Init, script);
            tmp.autoClipCounter = 5;//clip == bigger pickup area
        }

        /// <summary>
        /// Clamps the index at the top: pow 7 reads powerLevels[4], which is 200.
        /// </summary>
        public int getMedalsForPowerLevel(int pow)
        {
            return powerLevels[pow >= POW_MAX ? POW_MAX - 1 : pow];
        }

        public bool isMax(int pow)
        {
            return pow >= POW_MAX;
        }
    }
}
