/*
 * Player weapon with power levels 0 to 7. Levels 0 to 6 fire a symmetric spread of one to seven
 * shots from the mainShot template on each fire call. Level 7 fires a single laser, gated by
 * fireFireCounter, which update counts down. addPower and setPower change the level, and
 * numBulletsFiredTab maps it to the burst size and on-screen limit that the getters report.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.twintigershark {
	public class WeaponPower:Weapon {

		private const int MAX_POWER = 7;
		private const int MAX_NUM_BULLETS = 4;
		private int power;
		private int[] numBulletsFiredTab;
		private GameObject mainShot;
		private GameObject mainShotMax;
		private Script script = new Script();
		private int fireFireCounter;
		private Engine engine;

		public WeaponPower(Engine engine) {
			// Sized MAX_POWER + 1 so levels 0 to 7 each have an entry; entries 0 to 6 equal the
			// shot count fire uses, and entry 7 is the single laser.
			numBulletsFiredTab = new int[MAX_POWER + 1];
			numBulletsFiredTab[0] = 1;
			numBulletsFiredTab[1] = 2;
			numBulletsFiredTab[2] = 3;
			numBulletsFiredTab[3] = 4;
			numBulletsFiredTab[4] = 5;
			numBulletsFiredTab[5] = 6;
			numBulletsFiredTab[6] = 7;
			numBulletsFiredTab[7] = 1;
			
			mainShot = new GameObject();
			mainShot.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
			mainShot.animationRunnerVariables.animation = 3;
			// The scaled energy is truncated, so 3 becomes 4 and 10 becomes 15.
			mainShot.energy = (int)(mainShot.energy * 1.5f);
			mainShot.movement.angle = 90;
			mainShot.movement.speed = 12;
			
			mainShotMax = new GameObject();
			mainShotMax.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot_max_power.g2d"));
			mainShotMax.animationRunnerVariables.animation = 2;
			this.engine = engine;
		}

		public void fire(GameObject mainPlaneObject, V2 bkgPos) {
			if (power == MAX_POWER) {
				if (fireFireCounter > 0)
					return;
				// Whether update runs before or after fire, the counter needs six update calls to
				// reach 0, so a laser fires at most once every six fire-and-update pairs.
				fireFireCounter = 6;
				fireLaser(0, -8, mainPlaneObject, bkgPos);
				return;
			}

			// Each call passes an (x, y) offset from the plane. Odd levels pair shots at ±3, ±9
			// and ±15, and even levels add a centre shot at 0 with pairs at ±6, ±12 and ±18.
			if (power == 0) {
				fireSingle(0, -8, mainPlaneObject, bkgPos);
			}
			if (power == 1) {
				fireSingle(-3, -8, mainPlaneObject, bkgPos);
				fireSingle(+3, -8, mainPlaneObject, bkgPos);
			}
			if (power == 2) {
				fireSingle(-6, -6, mainPlaneObject, bkgPos);
				fireSingle(0, -8, mainPlaneObject, bkgPos);
				fireSingle(+6, -6, mainPlaneObject, bkgPos);
			}
			if (power == 3) {
				fireSingle(-3, -8, mainPlaneObject, bkgPos);
				fireSingle(+3, -8, mainPlaneObject, bkgPos);
				fireSingle(-9, -5, mainPlaneObject, bkgPos);
				fireSingle(+9, -5, mainPlaneObject, bkgPos);
			}
			if (power == 4) {
				fireSingle(-6, -6, mainPlaneObject, bkgPos);
				fireSingle(+6, -6, mainPlaneObject, bkgPos);
				fireSingle(0, -8, mainPlaneObject, bkgPos);
				fireSingle(-12, -5, mainPlaneObject, bkgPos);
				fireSingle(+12, -5, mainPlaneObject, bkgPos);
			}
			if (power == 5) {
				fireSingle(-3, -8, mainPlaneObject, bkgPos);
				fireSingle(+3, -8, mainPlaneObject, bkgPos);
				fireSingle(-9, -5, mainPlaneObject, bkgPos);
				fireSingle(+9, -5, mainPlaneObject, bkgPos);
				fireSingle(-15, -3, mainPlaneObject, bkgPos);
				fireSingle(+15, -3, mainPlaneObject, bkgPos);
			}
			if (power == 6) {
				fireSingle(-6, -6, mainPlaneObject, bkgPos);
				fireSingle(+6, -6, mainPlaneObject, bkgPos);
				fireSingle(0, -8, mainPlaneObject, bkgPos);
				fireSingle(-12, -5, mainPlaneObject, bkgPos);
				fireSingle(+12, -5, mainPlaneObject, bkgPos);
				fireSingle(-18, -4, mainPlaneObject, bkgPos);
				fireSingle(+18, -4, mainPlaneObject, bkgPos);
			}
		}

		private void fireLaser(float x, float y, GameObject mainPlaneObject, V2 bkgPos) {
			// The bullet position is the plane position plus the offset plus bkgPos.
			mainShotMax.position.x = mainPlaneObject.position.x + x + bkgPos.x;
			mainShotMax.position.y = mainPlaneObject.position.y + y + bkgPos.y;
			mainShotMax.z = 2.9f;
			engine.gameObjectManager.addObject(GameObjectManager.MAIN_BULLET, mainShotMax, script);
		}

		private void fireSingle(float x, float y, GameObject mainPlaneObject, V2 bkgPos) {
			mainShot.position.x = mainPlaneObject.position.x + x + bkgPos.x;
			mainShot.position.y = mainPlaneObject.position.y + y + bkgPos.y;
			mainShot.z = 2.9f;
			GameObject collisionObject = engine.gameObjectManager.addObject(GameObjectManager.MAIN_BULLET, mainShot, script);
			// Autoclipping
			if (collisionObject != null) {
				collisionObject.autoClipCounter = 1;
			}
		}

		public int getAutoFire() {
			return 5;
		}

		public bool addPower(int pow) {
			// A negative total clamps to 0 and returns true; only going above MAX_POWER returns
			// false. For example, 6 + 3 clamps to 7 and returns false, while 5 + 2 returns true.
			power += pow;
			if (power < 0) {
				power = 0;
			}
			if (power > MAX_POWER) {
				power = MAX_POWER;
				return false;
			}
			return true;
		}

		public int getNumBulletsPerBurst() {
			return numBulletsFiredTab[power];
		}

		public void clear() {
			power = 0;
		}
		
		public int getMaxNumBulletsOnScreen() {
			// For example, level 3 allows 16 bullets and level 7 allows 4.
			return MAX_NUM_BULLETS * numBulletsFiredTab[power];
		}
		
		public int getPower() {
			return power;
		}
		
		public void setPower(int power) {
			this.power = power;
			// Only the upper bound is clamped here, unlike addPower, which also clamps below at 0.
			if (this.power > MAX_POWER) {
				this.power = MAX_POWER;
			}
		}
		
		public void update(GameObject mainPlaneObject, V2 bkgPos) {
			if (fireFireCounter > 0)
				fireFireCounter--;
		}
	}
}
