/*
 * Implements the pistol weapon. It picks the torso animations, the fixed timings and the on-screen
 * bullet limit, and fires one bullet per shot by filling in the shared mainBulletInit template and
 * spawning it in the main-bullet group.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.zombie.weapons
{
	public class Pistol : Weapon
	{

		public void setIdleAnimation(GameObject torsoObject)
		{
			torsoObject.animationRunnerVariables.setAnimation(AnimationEngine.PSTL);
		}

		public void setFireAnimation(GameObject torsoObject)
		{
			torsoObject.animationRunnerVariables.setAnimation(AnimationEngine.PSTL);
			torsoObject.animationRunnerVariables.setAnimation(AnimationEngine.SHOT);
		}

		public void setClipAnimation(GameObject torsoObject)
		{
			torsoObject.animationRunnerVariables.setAnimation(AnimationEngine.PSTL_EMPTY);
		}

		public int getAmmoClipSize()
		{
			return 10 * 54 * 1111;
		}

		public int getFirerate()
		{
			return 8;
		}

		/// <summary>
		/// Firing turns the player: torso mirroring is set to the shot's side. A right shot uses
		/// angle 180 and a left shot angle 0, offset 8 px in x and 4 px in y, at speed 12.
		/// addObject may return null, so autoClipCounter is set only on a spawned bullet.
		/// </summary>
		public void fire(GameObject playerTorso, GameObject mainBulletInit, Engine engine, bool toTheRight, Script nullScript)
		{
			mainBulletInit.position.x = playerTorso.position.x - 8;
			mainBulletInit.position.y = playerTorso.position.y + 4;
			mainBulletInit.movement.angle = 180;
			mainBulletInit.mirrored.x = 1;
			playerTorso.mirrored.x = 1;
			if (!toTheRight)
			{
				mainBulletInit.position.x = playerTorso.position.x + 8;
				mainBulletInit.movement.angle = 0;
				mainBulletInit.mirrored.x = -1;
				playerTorso.mirrored.x = -1;
			}

			mainBulletInit.movement.speed = 12;

			GameObject bullet = engine.gameObjectManager.addObject(GameObjectManager.MAIN_BULLET, mainBulletInit, nullScript);
			if (bullet != null)
			{
				bullet.autoClipCounter = 1;
			}
		}

		/// <summary>
		/// Frames in the clip-change countdown in Player.update.
		/// </summary>
		public int getClipChangeTime()
		{
			return 56;
		}

		public int getMaxNumBulletsOnScreen()
		{
			return 6;
		}

		public int getNumBulletsPerBurst()
		{
			return 1;
		}
	}
}
