/*
 * Sword thrown along a diagonal. init parks the sword idle with collision off, and throwSword
 * launches it at speed 10 with collision on. update sends it back through init once it leaves the
 * camera and returns true only then.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.games.knightslash.platformspecials;

namespace com.alrania.games.kng {
	public class SwordDiagonal:SwordSwingInterface {
		private PlayerElementHandling playerElementHandling;

		public SwordDiagonal(PlayerElementHandling playerElementHandling) {
			this.playerElementHandling = playerElementHandling;
		}

		public void init(Engine e, GameObject sword, GameObject main) {
			sword.movement.speed = 0;
			sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordIdleAnimation());
			sword.collisionActive = false;
		}

		public void throwSword(Engine e, GameObject sword, GameObject main) {
			sword.movement.speed = 10;
			sword.movement.angle = main.mirrored.x == 1 ? 45 : 135;
            sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordThrowAnimation());
			// init never resets mirrored, so the sword's horizontal flip alternates with each
			// throw.
			sword.mirrored.x *= -1;
			sword.collisionActive = true;
		}

		public bool update(Engine e, GameObject sword, GameObject main) {
			if (sword.outsideCamera) {
				init(e, sword, main);
				return true;
			}
			return false;
		}
	}
}
