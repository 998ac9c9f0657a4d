/*
 * Manages four wingmate slots around the player. add fills the first inactive slot. Once all four
 * are active, each further pickup raises a shared power level up to 5, and after that each pickup
 * adds to the player's pearlX bonus instead. update and fire run on every slot and pass along the
 * camera, and fire also passes the current power. clear deactivates every slot and zeroes power,
 * and reCreate uses it to rebuild the same number of wingmates at a new position.
 */
using com.alrania.engine;
using com.alrania.engine.background;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.wingmates
{
    public class WingMates
    {
        private WingMate[] wingmates;
        private Player player;
        private V2 camera;
        /// <summary>
        /// Ranges from 0 to 5. It rises only while all four slots are active and goes back to 0 in
        /// clear.
        /// </summary>
        private int power;
        public WingMates(Engine engine, Player player, V2 camera, LayerList shadowLayers)
        {
            this.player = player;
            this.camera = camera;

            EngineColor grey = new EngineColor();
            // Slots 0 and 2 sit left of the player and slots 1 and 3 sit to the right, with the
            // second pair further back. origX mirrors this with wider horizontal offsets.
            V2[] startPos = new V2[4];
            startPos[0] = new V2(-24, 24);
            startPos[1] = new V2(24, 24);
            startPos[2] = new V2(-34, 44);
            startPos[3] = new V2(34, 44);
            float[] origX = new float[4];
            origX[0] = -30;
            origX[1] = 30;
            origX[2] = -40;
            origX[3] = 40;

            // One properties object, with its shadow settings, is shared by all four wingmates.
            GameObjectProperties gameObjectProperties = engine.getGameObjectPropertiesCollection().get("wingmates.g2d");
            gameObjectProperties.setShadow(0.3f, 4, 4, 0.1f, 1, 1, grey, shadowLayers);

            wingmates = new WingMate[4];
            wingmates[0] = new WingMate(engine, startPos[0], gameObjectProperties, origX[0]);
            wingmates[1] = new WingMate(engine, startPos[1], gameObjectProperties, origX[1]);
            wingmates[2] = new WingMate(engine, startPos[2], gameObjectProperties, origX[2]);
            wingmates[3] = new WingMate(engine, startPos[3], gameObjectProperties, origX[3]);
        }
        
        public void add(V2 position, int shipType)
        {
            // With every slot full, the pickup never spawns a wingmate. It goes to power while
            // power is below 5, and to pearlX once power is 5.
            if (numActive() == 4)
            {
                if (power >= 5)
                {
                    // Clamps power in case it was ever above 5, before the bonus is granted.
                    power = 5;
                    player.pearlX++;
                    player.addBonusXText(player.mainObject.position);
                    return;
                }
                power++;
                player.addPowerText(player.mainObject.position);
                return;
            }
            // The lowest-numbered free slot is taken, so after clear the slots fill again in order
            // 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                if (!wingmates[i].active)
                {
                    wingmates[i].add(player, position.x, position.y, camera, shipType);
                    return;
                }
            }
        }

        public void update()
        {
            for (int i = 0; i < 4; i++)
            {
                wingmates[i].update(camera);
            }
        }

        public int numActive()
        {
            int num = 0;
            for (int i = 0; i < 4; i++)
            {
                if (wingmates[i].active)
                {
                    num++;
                }
            }
            return num;
        }

        public void fire()
        {
            for (int i = 0; i < 4; i++)
            {
                wingmates[i].fire(camera, power);
            }
        }

        /// <summary>
        /// Register that there are no wingmates
        /// </summary>
        public void clear()
        {
            for (int i = 0; i < 4; i++)
            {
                wingmates[i].active = false;
            }
            power = 0;
        }

        public void reCreate(V2 position, int shipType)
        {
            // The count is read before clear wipes the active flags. Power is lost in the rebuild,
            // because add only raises it when all four slots are already full.
            int num = numActive();
            clear();
            for (int i = 0; i < num; i++)
            {
                add(position, shipType);
            }
        }

        public int numBulletsPerBurst(int shipType)
        {
            // The ship type is ignored: the burst size is just the number of active wingmates.
            return numActive();
        }
    }
}
