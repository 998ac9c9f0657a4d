/*
 * Fire pattern that shoots parallel bullets, all at angle 180 and speed 12, adding one more pair
 * beside the player for each power level up to 3. fire picks the offsets. createMainBullet
 * positions one shared template relative to the player object and adds it to the engine. The table
 * gives the medal count for each level.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.engine.script;
using com.alrania.engine.util;
namespace com.alrania.games.feathered
{
    public class FiretypeStraight : FireType
    {
        private int[] powerLevels;

        private Player playerO;

        private Script script;

        private GameObject player;

        private int POW_MAX = 3;

        private GameObject bullet0Init = new GameObject();

        private GameObject tmp;

        public FiretypeStraight(GameObjectPropertiesCollection gameObjectPropertiesCollection, Player player, Script script)
        {
            bullet0Init.setProperties(gameObjectPropertiesCollection.get("main_bullet0.g2d"));
            this.playerO = player;
            this.script = script;

            // Levels 0 to 2; pow 3 and above read 300.
            powerLevels = new int[POW_MAX];
            powerLevels[0] = 25;
            powerLevels[1] = 150;
            powerLevels[2] = 300;
        }

        /// <summary>
        /// The centre shot always fires. Pow 3 gives 7 bullets, with pairs at y ±8, ±16 and ±24 and
        /// x offsets of -8, -20 and -40.
        /// </summary>
        public void fire(int pow, Engine engine)
        {
            createMainBullet(0, 0, engine);

            if (pow >= 1)
            {
                createMainBullet(-8, -8, engine);
                createMainBullet(-8, 8, engine);
            }
            if (pow >= 2)
            {
                createMainBullet(-20, -16, engine);
                createMainBullet(-20, 16, engine);
            }
            if (pow >= 3)
            {
                createMainBullet(-40, -24, engine);
                createMainBullet(-40, 24, engine);
            }
        }

        private void createMainBullet(float x, float y, Engine engine)
        {
            player = playerO.getPlayerObject();
            bullet0Init.position.x = player.position.x + x;
            bullet0Init.position.y = player.position.y + 1 + y;
            bullet0Init.movement.angle = 180;
            bullet0Init.movement.speed = 12;
            bullet0Init.z = player.z - 0.1f;
            bullet0Init.relative.value = RelativeType.SCREEN;
            tmp = engine.gameObjectManager.addObject(3, bullet0Init, script);
            tmp.autoClipCounter = 5;//clip == bigger pickup area
        }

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
