/*
 * Runs a boss phase. bossTime stores the boss object and starts a frame counter. After that, every
 * 240th update spawns a zombie while the boss is not dead, alternating between two templates and
 * cycling through six edge positions offset by worldPos. draw shows an energy meter that slides in
 * over the first 60 frames, and clear ends the phase.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.zombie
{
    public class BossManager
    {
        private Image2D[] bossmeterImages = new Image2D[4];
        private GameObject bossObject;
        private int bossIsOn = 0;
        private GameObject[] zombie = new GameObject[2];
        /// <summary>
        /// Six spawn points alternating between x -20 and x 500, filled in order by addZombiePos.
        /// </summary>
        private V2[] zombieAddPositions = new V2[6];
        private Script[] zombieAddScripts = new Script[6];
        private int zapindex;
        private Engine engine;
        private Script script;

        public BossManager(ImageCollection images, Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            this.engine = engine;
            bossmeterImages[0] = images.getImage("boss_meter_top.png");
            bossmeterImages[1] = images.getImage("boss_meter_empty.png");
            bossmeterImages[2] = images.getImage("boss_meter_full.png");
            bossmeterImages[3] = images.getImage("boss_meter_bottom.png");

            GameObjectProperties go1 = gameObjectPropertiesCollection.get("allen1.g2d");
            GameObjectProperties go2 = gameObjectPropertiesCollection.get("allen5.g2d");
            zombie[0] = new GameObject();
            zombie[1] = new GameObject();
            zombie[0].setProperties(go1);
            zombie[1].setProperties(go2);
            script = engine.getScriptCollection().get("allen1.txt");
            addZombiePos(-20, 130);
            addZombiePos(480 + 20, 170);
            addZombiePos(-20, 210);
            addZombiePos(480 + 20, 130);
            addZombiePos(-20, 170);
            addZombiePos(480 + 20, 210);
        }

        /// <summary>
        /// Fills the slot at zapindex and advances it, leaving zapindex at 6 after the constructor.
        /// </summary>
        private void addZombiePos(float x, float y)
        {
            zombieAddPositions[zapindex] = new V2(x, y);
            zombieAddScripts[zapindex] = script; // "allen1.txt";
            zapindex++;
        }

        public void bossTime(GameObject gameObject)
        {
            bossObject = gameObject;
            bossIsOn = 1;
        }

        public void update(V2 worldPos)
        {
            if (bossIsOn > 0)
            {
                // bossIsOn counts frames from 1, so spawns fall on frames 240, 480 and so on.
                bossIsOn++;
                if (bossIsOn % 240 == 0)
                {
                    if (!bossObject.dead)
                    {
                        // zapindex grows before use. The first spawn uses 7, giving template 1 at
                        // position 1 (500, 170); the next uses 8, giving template 0 at position 2
                        // (-20, 210).
                        zapindex++;
                        int zindex = zapindex % 2;

                        int zaddpos = zapindex % 6;

                        // The template's position is overwritten in place before addObject.
                        zombie[zindex].position.init(zombieAddPositions[zaddpos]);
                        zombie[zindex].position.add(worldPos);

                        this.engine.gameObjectManager.addObject(0, zombie[zindex], script);
                    }
                }
            }
        }
        /// <summary>
        /// Stops spawning and the meter. zapindex is not reset, so the spawn cycle continues where
        /// it stopped.
        /// </summary>
        public void clear()
        {
            bossIsOn = 0;
            bossObject = null;
        }

        public void draw()
        {
            if (bossIsOn > 0 && bossObject != null)
            {
                int met = 20;
                // op rises from bossIsOn/60 to 1, sliding the meter from (480, 270) to (462, 18).
                float op = 1f;
                if (bossIsOn < 60)
                {
                    op = (float)bossIsOn / 60f;
                }
                int xpos = 480 - (int)(18f * op);
                int ypos = 270 - (int)(252f * op);
                int ypos2 = 0;
                // Energy is mapped to 0..20 segments by integer division. Segment i is full when
                // bos >= 20 - i, so the highest-numbered segments fill first: half energy gives
                // bos 10 and fills i = 10..19.
                int bos = bossObject.energy * met / bossObject.energyMax;
                bossmeterImages[0].draw(xpos, ypos, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
                for (int i = 0; i < met; i++)
                {

                    ypos2 = ypos + (i) * 8 + 8;
                    if (bos >= (met - i))
                    {
                        bossmeterImages[2].draw(xpos, ypos2, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
                    }
                    else
                    {
                        bossmeterImages[1].draw(xpos, ypos2, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
                    }
                }
                ypos2 = ypos + (met) * 8 + 8;
                bossmeterImages[3].draw(xpos, ypos2, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
            }
        }
    }
}
