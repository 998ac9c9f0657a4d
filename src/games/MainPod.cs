/*
 * Keeps one spawned game object trailing a target object at a fixed offset. The horizontal gap is
 * closed by nudging the object's movement speed, and the vertical gap by moving its position
 * directly. set must be called first: it spawns the object and records the offset and the
 * properties name that every later call checks. When that object is null or its properties name no
 * longer matches, update, fire and stopFire do nothing.
 */
namespace com.alrania.games {
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script;
	using com.alrania.engine;

	public class MainPod {
		private string podName;
		public bool active;
		private GameObject mainPod;
		private float xRelative;
		private float yRelative;

		public void update(GameObject mainGubbe) {
			if (!this.isStillAMainPod()) {
				return;
			}

			// Horizontal correction changes speed by 0.025 per call, so from 0 it takes 80 calls
			// to reach the ±2 clamp below; vertical correction instead moves 0.5 per call with no
			// easing.
			if (this.mainPod.position.x < (mainGubbe.position.x + this.xRelative)) {
				this.mainPod.movement.speed -= .025f;
			}
			else {
				this.mainPod.movement.speed += .025f;
			}

			if (this.mainPod.position.y < (mainGubbe.position.y + this.yRelative)) {
				this.mainPod.position.y += .5f;
			}
			else {
				this.mainPod.position.y -= .5f;
			}

			if (this.mainPod.movement.speed > 2f) {
				this.mainPod.movement.speed = 2f;
			}

			if (this.mainPod.movement.speed < -2f) {
				this.mainPod.movement.speed = -2f;
			}
		}

		private bool isStillAMainPod() {
			// The name check means that once the held object reports a different properties name
			// than the one given to set, the pod counts as gone, even though the reference is not
			// null.
			if ((this.mainPod != null) && this.podName.Equals(this.mainPod.propertiesName)) {
				return true;
			}

			return false;
		}

		public void set(Engine engine, string podName, GameObject init, Script script, float x, float y) {
			this.mainPod = engine.gameObjectManager.addObject(4, init, script);
			this.mainPod.animationRunnerVariables.animation = 0;
			this.xRelative = x;
			this.yRelative = y;
			this.active = true;
			this.podName = podName;
		}

		public void fire(float mirror) {
			if (!this.isStillAMainPod()) {
				return;
			}

			this.mainPod.mirrored.x = mirror;
			this.mainPod.animationRunnerVariables.setAnimation(1, 0);
		}

		public void stopFire() {
			if (!this.isStillAMainPod()) {
				return;
			}

			this.mainPod.animationRunnerVariables.setAnimation(0, 0);
		}

		public void deActivate() {
			// The active flag is cleared even when the object is gone; only the object itself is
			// left untouched in that case.
			this.stopFire();
			this.active = false;
			if (!this.isStillAMainPod()) {
				return;
			}

			this.mainPod.active = false;
		}
	}
}
