/*
 * Fires a fan of shots that widens with power from 0 to 5. Below maximum, each fire call adds
 * symmetric pairs of shots around a centre shot. At maximum it fires five wide shots at 0, ±30 and
 * ±60 degrees, then waits 24 update calls before firing again. Two template objects are
 * repositioned for every shot and passed to the object manager, and per-power tables give the
 * burst size and on-screen limits.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.script;

namespace com.alrania.games.twintigershark
{
    public class WeaponSpread:Weapon
    {
        private const int MAX_POWER = 5;

        private GameObject mainShot;
        private GameObject mainShotMax;
        private Engine engine;
        private int power;
        /// <summary>
        /// Indexed by power, so power must stay within 0..5. Burst sizes match fire: 1, 3, 5, 7 and
        /// 9 shots, then 5 at maximum.
        /// </summary>
        private int[] numBulletsFiredTab;
        private int[] numBulletsOnScreenTab;
        /// <summary>
        /// Cooldown for the maximum-power volley, counted down by update.
        /// </summary>
        private int fireFireCounter;
        Script script = new Script();


        public WeaponSpread(Engine engine)
        {
            numBulletsFiredTab=new int[6];
            numBulletsFiredTab[0]=1;
            numBulletsFiredTab[1]=3;
            numBulletsFiredTab[2]=5;
            numBulletsFiredTab[3]=7;
            numBulletsFiredTab[4]=9;
            numBulletsFiredTab[5] = 5;

            numBulletsOnScreenTab = new int[6];
            numBulletsOnScreenTab[0] = 4;
            numBulletsOnScreenTab[1] = 4;
            numBulletsOnScreenTab[2] = 3;
            numBulletsOnScreenTab[3] = 3;
            numBulletsOnScreenTab[4] = 3;
            numBulletsOnScreenTab[5] = 1;

            mainShot = new GameObject();
            mainShot.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
            mainShot.animationRunnerVariables.animation = 2;
            mainShot.movement.angle = 90;
            mainShot.movement.speed = 12;
            
            mainShotMax = new GameObject();
            mainShotMax.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot_max_wide.g2d"));

            this.engine = engine;
        }

        public void fire(GameObject mainPlaneObject, V2 bkgPos)        
        {
            if (power == MAX_POWER)
            {
                if (fireFireCounter > 0)
                {
                    return;
                }
                
                fireFireCounter = 24;
                fireLightning(0, -8, 0, mainPlaneObject, bkgPos);
                fireLightning(0, -8, -30, mainPlaneObject, bkgPos);
                fireLightning(0, -8, 30, mainPlaneObject, bkgPos);
                fireLightning(0, -8, -60, mainPlaneObject, bkgPos);
                fireLightning(0, -8, 60, mainPlaneObject, bkgPos);
                return;
            }
            else if (power >= 0)
            {
                fireSingle(0, -8, 0, mainPlaneObject, bkgPos);
            }

            if (power >= 1)
            {
                fireSingle(-8, -6, -22.5f, mainPlaneObject, bkgPos);
                fireSingle(8, -6, 22.5f, mainPlaneObject, bkgPos);
            }



            if (power >= 2)
            {
                fireSingle(-12, -4, -11, mainPlaneObject, bkgPos);
                fireSingle(12, -4, 11, mainPlaneObject, bkgPos);
            }

            if (power >= 3)
            {
                fireSingle(-16, -2, -45, mainPlaneObject, bkgPos);
                fireSingle(16, -2, 45, mainPlaneObject, bkgPos);
            }

            // Only power 4 reaches this pair, since power 5 returned above.
            if (power == 4)
            {
                fireSingle(-20, 0, -34, mainPlaneObject, bkgPos);
                fireSingle(20, 0, 34, mainPlaneObject, bkgPos);
            }
    }

        /// <summary>
        /// Places the wide shot relative to the plane, offset by bkgPos. Its movement angle is
        /// rotation + 90, so angle 0 moves at 90 like the centre shot.
        /// </summary>
        private void fireLightning(float x, float y, float angle, GameObject mainPlaneObject, V2 bkgPos)
        {
            mainShotMax.position.x = mainPlaneObject.position.x + x + bkgPos.x;
            mainShotMax.position.y = mainPlaneObject.position.y + y + bkgPos.y;
            mainShotMax.rotation = angle;
            mainShotMax.movement.angle = angle + 90;
            mainShotMax.movement.speed = 6;
            mainShotMax.z = 2.9f;
            engine.gameObjectManager.addObject(3, mainShotMax, script);
        }


        /// <summary>
        /// Same placement for the normal shot; autoClipCounter is set only when addObject returns
        /// an object.
        /// </summary>
        private void fireSingle(float x, float y, float angle, GameObject mainPlaneObject, V2 bkgPos)
        {            
            mainShot.position.x = mainPlaneObject.position.x + x + bkgPos.x;
            mainShot.position.y = mainPlaneObject.position.y + y + bkgPos.y;            
            mainShot.movement.angle = angle+90;
            mainShot.rotation = angle;
            mainShot.z = 2.9f;
            GameObject go = engine.gameObjectManager.addObject(3, mainShot, script);

            if (go != null)
            {
                go.autoClipCounter = 1;
            }
        }

        public int getAutoFire()
        {
            return 5;
        }

        /// <summary>
        /// Adds pow and clamps to 0..5, returning false only when the sum went past maximum. Power
        /// 4 plus 3 becomes 5 and returns false, while 4 plus 1 returns true.
        /// </summary>
        public bool addPower(int pow)
        {            
            power += pow;
            if (power < 0)
            {
                power = 0;
            }
            if (power > MAX_POWER)
            {
                power = MAX_POWER;
                return false;
            }

            return true;
        }

        public int getNumBulletsPerBurst()
        {
            return numBulletsFiredTab[power];
        }

        public void clear()
        {
            power = 0;
        }

        public int getMaxNumBulletsOnScreen()
        {
            // Per-burst count times the table factor: power 2 gives 5 * 3 = 15.
            return numBulletsOnScreenTab[power] * numBulletsFiredTab[power];
        }

        public int getPower()
        {
            return power;
        }

        /// <summary>
        /// Clamps only at the upper bound.
        /// </summary>
        public void setPower(int power)
        {
            this.power = power;
            if (this.power > MAX_POWER)
            {
                this.power = MAX_POWER;
            }
        }


        public void update(GameObject mainPlaneObject, V2 bkgPos)
        {
            if (fireFireCounter > 0)
            {
                fireFireCounter--;
            }
        }
    }
}
