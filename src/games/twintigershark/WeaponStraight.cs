/*
 * A player weapon whose power level, 0 to 8, selects a firing pattern. Levels 0 to 7 spawn a fan
 * of small shots from one reused template, and the side shots run scripts that step them left or
 * right. Level 8 instead spawns one large shot with a cooldown, and update keeps that shot pinned
 * to the plane, so update must be called every frame. Each shot's position is the plane position
 * plus an offset plus bkgPos.
 */
namespace com.alrania.games.twintigershark
{
	using Engine = com.alrania.engine.Engine;
	using GameObject = com.alrania.engine.gameobject.GameObject;
	using Script = com.alrania.engine.script.Script;
	using V2 = com.alrania.engine.util.V2;

	public class WeaponStraight : Weapon
	{
		private GameObject mainShot;
		private Engine engine;
		private GameObject mainShotMax;
		private int power;
		private int MAX_POWER = 8;
		/// <summary>
		/// Shots per burst at each level. Entries 0 to 7 equal the number of fireSingle calls fire
		/// makes at that level; level 8 fires the single large shot.
		/// </summary>
		private int[] numBulletsFiredTab;
		/// <summary>
		/// getMaxNumBulletsOnScreen multiplies this by the shots per burst.
		/// </summary>
		private int[] numBulletsOnScreenTab;
		private Script script = new Script();
		/// <summary>
		/// Given to a side shot's script as variable0; the outer pairs get the larger values.
		/// </summary>
		private int sideStepCount0 = 5;
		private int sideStepCount1 = 10;
		private int sideStepCount2 = 15;
		private Script toLeftScript;
		private Script toRightScript;
		private GameObject fireO;
		/// <summary>
		/// The large shot's id when it was spawned; update compares it with fireO's current id.
		/// </summary>
		private int uid;
		private float fireX;
		private float fireY;
		/// <summary>
		/// Frames left before another large shot can be fired.
		/// </summary>
		private int fireFireCounter;

		public WeaponStraight(Engine engine)
		{
			numBulletsFiredTab = new int[MAX_POWER + 1];
			numBulletsFiredTab[0] = 1;
			numBulletsFiredTab[1] = 2;
			numBulletsFiredTab[2] = 3;
			numBulletsFiredTab[3] = 4;
			numBulletsFiredTab[4] = 5;
			numBulletsFiredTab[5] = 6;
			numBulletsFiredTab[6] = 7;
			numBulletsFiredTab[7] = 8;
			numBulletsFiredTab[8] = 1;

			numBulletsOnScreenTab = new int[MAX_POWER + 1];
			numBulletsOnScreenTab[0] = 4;
			numBulletsOnScreenTab[1] = 4;
			numBulletsOnScreenTab[2] = 4;
			numBulletsOnScreenTab[3] = 4;
			numBulletsOnScreenTab[4] = 3;
			numBulletsOnScreenTab[5] = 3;
			numBulletsOnScreenTab[6] = 3;
			numBulletsOnScreenTab[7] = 3;
			numBulletsOnScreenTab[8] = 1;

			mainShot = new GameObject();
			mainShot.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
			mainShot.movement.angle = 90;
			mainShot.movement.speed = 12;

			mainShotMax = new GameObject();
			mainShotMax.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot_max_widereal.g2d"));
			mainShotMax.animationRunnerVariables.animation = 4;

			toLeftScript = engine.getScriptCollection().get("main_shot_left.txt");
			toRightScript = engine.getScriptCollection().get("main_shot_right.txt");

			this.engine = engine;
		}

		public virtual void fire(GameObject mainPlaneObject, V2 bkgPos)
		{
			// At full power a large shot spawns only when the cooldown is zero, and the cooldown
			// is then set to 33 frames.
			if (power == MAX_POWER)
			{
				if (fireFireCounter > 0)
				{
					return;
				}
				fireFireCounter = 33;
				fireFire(0, -8, mainPlaneObject, bkgPos);
				return;
			}
			// Levels 2k and 2k+1 both fire k side pairs, at y -6, -5 and -4 in turn. Even levels
			// add one centre shot and odd levels add twin shots at x ±6, so level 5 fires 2 + 4 =
			// 6 shots.
			if (power == 0)
			{
				fireSingle(0, -7, mainPlaneObject, bkgPos, script, 0);
			}
			if (power == 1)
			{
				fireSingle(-6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(6, -7, mainPlaneObject, bkgPos, script, 0);
			}
			if (power == 2)
			{
				fireSingle(0, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
			}
			if (power == 3)
			{
				fireSingle(-6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
			}
			if (power == 4)
			{
				fireSingle(0, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
				fireSingle(-5, -5, mainPlaneObject, bkgPos, toLeftScript, sideStepCount1);
				fireSingle(5, -5, mainPlaneObject, bkgPos, toRightScript, sideStepCount1);
			}
			if (power == 5)
			{
				fireSingle(-6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
				fireSingle(-5, -5, mainPlaneObject, bkgPos, toLeftScript, sideStepCount1);
				fireSingle(5, -5, mainPlaneObject, bkgPos, toRightScript, sideStepCount1);
			}
			if (power == 6)
			{
				fireSingle(0, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
				fireSingle(-5, -5, mainPlaneObject, bkgPos, toLeftScript, sideStepCount1);
				fireSingle(5, -5, mainPlaneObject, bkgPos, toRightScript, sideStepCount1);
				fireSingle(-5, -4, mainPlaneObject, bkgPos, toLeftScript, sideStepCount2);
				fireSingle(5, -4, mainPlaneObject, bkgPos, toRightScript, sideStepCount2);
			}
			if (power == 7)
			{
				fireSingle(-6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(6, -7, mainPlaneObject, bkgPos, script, 0);
				fireSingle(-5, -6, mainPlaneObject, bkgPos, toLeftScript, sideStepCount0);
				fireSingle(5, -6, mainPlaneObject, bkgPos, toRightScript, sideStepCount0);
				fireSingle(-5, -5, mainPlaneObject, bkgPos, toLeftScript, sideStepCount1);
				fireSingle(5, -5, mainPlaneObject, bkgPos, toRightScript, sideStepCount1);
				fireSingle(-5, -4, mainPlaneObject, bkgPos, toLeftScript, sideStepCount2);
				fireSingle(5, -4, mainPlaneObject, bkgPos, toRightScript, sideStepCount2);
			}
		}

		private void fireFire(float x, float y, GameObject mainPlaneObject, V2 bkgPos)
		{
			mainShotMax.position.x = mainPlaneObject.position.x + x + bkgPos.x;
			mainShotMax.position.y = mainPlaneObject.position.y + y + bkgPos.y;
			mainShotMax.z = 2.9F;
			// Only one large shot is tracked: a new spawn replaces fireO, and a null result leaves
			// the earlier tracking as it was.
			fireO = engine.gameObjectManager.addObject(3, mainShotMax, script);
			if (fireO != null)
			{
				uid = fireO.id;
				fireX = x;
				fireY = y;
			}
		}

		private void fireSingle(float x, float y, GameObject mainPlaneObject, V2 bkgPos, Script script, int sideSteps)
		{
			mainShot.position.x = mainPlaneObject.position.x + x + bkgPos.x;
			mainShot.position.y = mainPlaneObject.position.y + y + bkgPos.y;
			mainShot.z = 2.9F;

			// The shared template is moved before each spawn call.
			GameObject o = engine.gameObjectManager.addObject(3, mainShot, script);
			if (o != null)
			{
				o.scriptHolder[0].variable0 = sideSteps;
				// The updater decrements this before testing it, so a value of 1 lets the shot be
				// removed off-camera on its first update.
				o.autoClipCounter = 1;
			}
		}

		public virtual int getAutoFire()
		{
			return 5;
		}

		/// <summary>
		/// The sum is clamped to 0..MAX_POWER, and the result is false only when it went past the
		/// top. Power 7 plus 3 ends at 8 and returns false; 7 plus 1 returns true.
		/// </summary>
		public virtual bool addPower(int pow)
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

		public virtual int getNumBulletsPerBurst()
		{
			return numBulletsFiredTab[power];
		}

		public virtual void clear()
		{
			power = 0;
		}

		/// <summary>
		/// A helper plane fires one straight shot at offset (i, j); a null helper does nothing.
		/// </summary>
		public virtual void fireSingleShot(GameObject helperPlane, float i, float j, V2 bkgPos)
		{
			if (helperPlane != null)
			{
				fireSingle(i, j, helperPlane, bkgPos, this.script, 0);
			}
		}

		/// <summary>
		/// For example, level 4 gives 3 × 5 = 15 and level 8 gives 1 × 1 = 1.
		/// </summary>
		public virtual int getMaxNumBulletsOnScreen()
		{
			return numBulletsOnScreenTab[power] * numBulletsFiredTab[power];
		}

		public virtual int getPower()
		{
			return power;
		}

		/// <summary>
		/// Only the upper end is limited, at MAX_POWER.
		/// </summary>
		public virtual void setPower(int power)
		{
			this.power = power;
			if (this.power > MAX_POWER)
			{
				this.power = MAX_POWER;
			}
		}

		public virtual void update(GameObject mainPlaneObject, V2 bkgPos)
		{
			if (fireFireCounter > 0)
			{
				fireFireCounter--;
			}
			// While the same large shot is still active, it is moved to the plane plus its spawn
			// offset. Once it is gone, or its id no longer matches (the updater sets -1 on retired
			// objects), the cooldown is cleared so the next large shot can fire at once.
			if (fireO != null && uid == fireO.id && fireO.active)
			{
				fireO.position.x = mainPlaneObject.position.x + fireX + bkgPos.x;
				fireO.position.y = mainPlaneObject.position.y + fireY + bkgPos.y;
			}
			else
			{
				fireFireCounter = 0;
			}
		}
	}
}
