/*
 * Supplies the Uzi's settings: torso animation indexes, a 320-round clip, fire rate 6, clip change
 * time 56, at most 12 bullets on screen and one bullet per burst. fire positions one bullet beside
 * the torso, sets its direction and the torso's facing, and adds it through the game object
 * manager.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.zombie.weapons {
	public class Uzi : Weapon {
		public const int CLIP_SIZE = 320;

		public void setIdleAnimation(GameObject torsoObject) {
			torsoObject.animationRunnerVariables.setAnimation(7);
		}

		public void setFireAnimation(GameObject torsoObject) {
			torsoObject.animationRunnerVariables.setAnimation(7);
			torsoObject.animationRunnerVariables.setAnimation(6);
		}
		
		public void setClipAnimation(GameObject torsoObject) {
			torsoObject.animationRunnerVariables.setAnimation(8);
		}

		public int getAmmoClipSize() {
			return CLIP_SIZE;
		}

		public int getFirerate() {
			return 6;
		}

		public void fire(GameObject playerTorso, GameObject mainBulletInit, Engine engine, bool toTheRight, Script nullScript) {

			// With toTheRight true the bullet starts 8 left of the torso at angle 180, mirrored 1;
			// otherwise it starts 8 right at angle 0, mirrored -1. The torso's mirroring matches
			// in both cases, and y is always 4 below.
			mainBulletInit.position.x = playerTorso.position.x-8;
			mainBulletInit.position.y = playerTorso.position.y+4;
			mainBulletInit.movement.angle = 180;
			mainBulletInit.mirrored.x = 1;
			playerTorso.mirrored.x = 1;
			if (!toTheRight) {
				mainBulletInit.position.x = playerTorso.position.x+8;
				mainBulletInit.movement.angle = 0;
				mainBulletInit.mirrored.x = -1;
				playerTorso.mirrored.x = -1;
			}

			mainBulletInit.movement.speed = 12;
			// The bullet is added as object type 3 with nullScript; addObject can return null, in
			// which case autoClipCounter is not set.
			GameObject bullet = engine.gameObjectManager.addObject(3, mainBulletInit, nullScript);

			if ( bullet != null ) {
				bullet.autoClipCounter = 1;
			}
		}

		public int getClipChangeTime() {
			return 56;
		}

		public int getMaxNumBulletsOnScreen() {
			return 12;
		}

		public int getNumBulletsPerBurst() {
			return 1;
		}
	}
}
