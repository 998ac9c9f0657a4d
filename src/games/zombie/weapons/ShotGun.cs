/*
 * Defines the shotgun: animation numbers for the torso, a clip size, timing values and a fire
 * method. fire sets up the shared bullet template, then adds three bullets to object group 3 at
 * the base angle, 5 above it and 5 below it. The template is changed in place, so after the call
 * its angle is the base minus 5 and its position and mirroring are those of the last shot.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.engine.script;

namespace com.alrania.games.zombie.weapons {
	public class ShotGun : Weapon {
		public const int CLIP_SIZE = 320;
        public void setIdleAnimation(GameObject torsoObject) {
            torsoObject.animationRunnerVariables.setAnimation(10);
        }

        /// <summary>
        /// Setting animation 10 and then 9 in a row; 9 is the one left current.
        /// </summary>
        public void setFireAnimation(GameObject torsoObject) {
            torsoObject.animationRunnerVariables.setAnimation(10);
            torsoObject.animationRunnerVariables.setAnimation(9);
        }

        public void setClipAnimation(GameObject torsoObject) {
            torsoObject.animationRunnerVariables.setAnimation(11);
        }

        public int getAmmoClipSize() {
            return CLIP_SIZE;
        }

        /// <summary>
        /// When toTheRight is true the bullets start 8 to the left of the torso at angle 180 with
        /// mirror 1; when false, 8 to the right at angle 0 with mirror -1. The torso's mirroring is
        /// set to match in both cases.
        /// </summary>
        public void fire(GameObject playerTorso, GameObject mainBulletInit, Engine engine, bool toTheRight, Script nullScript) {
            mainBulletInit.position.x = playerTorso.position.x - 8;
            mainBulletInit.position.y = playerTorso.position.y + 4;
            mainBulletInit.movement.angle = 180;
            mainBulletInit.mirrored.x = 1;
			playerTorso.mirrored.x = 1;
			if(!toTheRight) {
				mainBulletInit.position.x = playerTorso.position.x + 8;
				mainBulletInit.movement.angle = 0;
				mainBulletInit.mirrored.x = -1;
				
				playerTorso.mirrored.x = -1;
			}
			mainBulletInit.movement.speed = 12;

            // addObject can return null; that bullet is then skipped, with no autoClipCounter to
            // set.
            GameObject bull = engine.gameObjectManager.addObject(3, mainBulletInit, nullScript);
            
            if(bull != null) {
            	bull.autoClipCounter = 1;
            }
            
            mainBulletInit.movement.angle += 5;
            bull = engine.gameObjectManager.addObject(3, mainBulletInit, nullScript);  
            if(bull != null) {
            	bull.autoClipCounter = 1;
            }
            
            // Subtracting 10 after adding 5 gives the base angle minus 5, so the spread is base,
            // +5, -5.
            mainBulletInit.movement.angle -= 10;
            bull = engine.gameObjectManager.addObject(3, mainBulletInit, nullScript);
			if(bull != null) {
				bull.autoClipCounter = 1;
			}
        }

        public int getClipChangeTime() {
            return 55;
        }

        public int getMaxNumBulletsOnScreen() {
            // Three bullets per burst times four bursts gives 12.
            return 4*3;
        }

        public int getNumBulletsPerBurst() {
            return 3;
        }

        public int getFirerate() {
            return 9;
        }

	}
}
