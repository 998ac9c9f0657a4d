/*
 * Controls one wingman ship that follows the player at a fixed offset and fires main shots. add
 * spawns the ship from a template and binds it to the player's main object. update and fire both
 * first check that the ship and that player are still alive; if the player is gone, the ship gets
 * a fixed outward movement and is ignored afterward. Shots reuse one template object whose
 * position, angle and energy are rewritten before each spawn.
 */
namespace com.alrania.games.beaststg.wingmates {
	using com.alrania.engine;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.util;
	public class WingMate {
		public bool active;
		private com.alrania.engine.Engine engine;
		private com.alrania.engine.util.V2 delta = new com.alrania.engine.util.V2();
		private com.alrania.engine.util.V2 tmp = new com.alrania.engine.util.V2();
		private com.alrania.engine.gameobject.GameObject playerObject;
		private com.alrania.engine.gameobject.GameObject init;
		private com.alrania.engine.gameobject.GameObject wingmate;
		private int playerId;
		private float speed;
		private com.alrania.engine.util.V2 offset;
		private float deltaSize;
		private int shipType;
		private float facing;
		/// <summary>
		/// Bullet animation for each power level 0 to 5, paired with powerEnergy by index, so power
		/// must stay within 0..5.
		/// </summary>
		private int[] powerTab = new int[6];
		private int[] powerEnergy = new int[] {50, 55, 60, 65, 70, 75};
		private com.alrania.engine.gameobject.GameObject mainBulletObject;
		private com.alrania.engine.gameobject.GameObject mainBulletProps = new com.alrania.engine.gameobject.GameObject();
		private com.alrania.engine.script.Script nullscript = new com.alrania.engine.script.Script();
		private com.alrania.engine.script.Script nullScript = new com.alrania.engine.script.Script();
		public WingMate(com.alrania.engine.Engine engine, com.alrania.engine.util.V2 offset, com.alrania.engine.gameobject.GameObjectProperties wingmateProperties, float facing) {
			this.engine = engine;
			this.offset = offset;
			this.facing = facing;
			this.mainBulletProps.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
			this.mainBulletProps.relative.value = com.alrania.engine.util.RelativeType.SCREEN;
			this.init = new com.alrania.engine.gameobject.GameObject();
			this.init.setProperties(wingmateProperties);
			this.init.relative.value = com.alrania.engine.util.RelativeType.WORLD;
			this.init.autoClipPadding = 32;
			// Power 0 uses animation 0, and levels 1 to 5 use animations 2 to 6.
			this.powerTab[0] = 0;
			this.powerTab[1] = 2;
			this.powerTab[2] = 3;
			this.powerTab[3] = 4;
			this.powerTab[4] = 5;
			this.powerTab[5] = 6;
		}
		public void add(Player player, float x, float y, com.alrania.engine.util.V2 camera, int shipType) {
			this.shipType = shipType;
			this.playerObject = player.getMainObject();
			this.playerId = this.playerObject.id;
			this.active = true;
			// Spawning can return null; the wingman then stays inactive and later calls do
			// nothing.
			this.wingmate = this.engine.gameObjectManager.addObject(2, this.init, this.nullscript);
			if (this.wingmate == null) {
				this.active = false;
				return;
			}
			this.wingmate.position.x = x;
			this.wingmate.position.y = y;
			// Ship type 0 starts unrotated; other types take the constructor's facing, which also
			// sets the shot direction in fire.
			if (shipType == 0) {
				this.wingmate.rotation = 0;
			} else {
				this.wingmate.rotation = this.facing;
			}
			this.wingmate.movement.speed = 0;
			this.wingmate.toScreenSpace(camera);
		}
		private bool checkAndUpdateActiveStatus() {
			if (!this.active) {
				return false;
			}
			if (!this.wingmate.active) {
				this.active = false;
				return false;
			}
			// Loss of the player is also detected by an id different from the one captured in add.
			// The ship then gets speed 1, angle 90 and acceleration 0.03 and is left to the
			// engine, since active is now false.
			if (this.playerObject.dead || !this.playerObject.active || this.playerObject.id != this.playerId) {
				this.active = false;
				this.wingmate.movement.speed = 1f;
				this.wingmate.movement.angle = 90f;
				this.wingmate.movement.acceleration = 0.03f;
				return false;
			}
			return true;
		}
		public void update(com.alrania.engine.util.V2 camera) {
			if (!this.checkAndUpdateActiveStatus()) {
				return;
			}
			this.tmp.init(this.playerObject.position);
			this.tmp.add(this.offset);
			this.delta.set(this.wingmate.position, this.tmp);
			this.deltaSize = this.delta.size();
			// Speed drops by 0.1 within 10 units of the target and rises by 0.05 beyond 15,
			// stopping once it reaches 2; at 1.98 one step gives 2.03. Between 10 and 15 units the
			// speed is left unchanged.
			if (this.deltaSize < 10) {
				if (this.wingmate.movement.speed > 0) {
					this.wingmate.movement.speed -= 0.1f;
					if (this.wingmate.movement.speed < 0) {
						this.wingmate.movement.speed = 0;
					}
				}
			}
			if (this.deltaSize > 15) {
				if (this.wingmate.movement.speed < 2) {
					this.wingmate.movement.speed += 0.05f;
				}
			}
			// After aiming, the position is clamped to x in 0..SCREEN_WIDTH and y in 0..352.
			this.wingmate.aimAt(this.playerObject, camera, this.offset);
			if (this.wingmate.position.y > 352f) {
				this.wingmate.position.y = 352f;
			}
			if (this.wingmate.position.y < 0) {
				this.wingmate.position.y = 0;
			}
			if (this.wingmate.position.x < 0) {
				this.wingmate.position.x = 0;
			}
			if (this.wingmate.position.x > BeastSTG.SCREEN_WIDTH) {
				this.wingmate.position.x = BeastSTG.SCREEN_WIDTH;
			}
			return;
		}
		public void fire(com.alrania.engine.util.V2 camera, int power) {
			if (!this.checkAndUpdateActiveStatus()) {
				return;
			}
			this.mainBulletProps.position.x = this.wingmate.position.x;
			this.mainBulletProps.position.y = this.wingmate.position.y;
			this.mainBulletProps.z = this.wingmate.z;
			this.mainBulletProps.rotation = this.wingmate.rotation;
			// Shots travel at speed 12 along 90 degrees plus the ship's rotation; power 2, for
			// example, gives energy 60 and animation 3.
			this.mainBulletProps.movement.speed = 12;
			this.mainBulletProps.movement.angle = 90 + this.wingmate.rotation;
			this.mainBulletProps.energy = this.powerEnergy[power];
			this.mainBulletObject = this.engine.gameObjectManager.addObject(3, this.mainBulletProps, this.nullScript);
			if (this.mainBulletObject != null) {
				{
					// The template is screen-relative; the spawned bullet is switched to
					// world-relative using the camera, and its auto-clip counter restarts at 0.
					this.mainBulletObject.relative.setNew(com.alrania.engine.util.RelativeType.WORLD, this.mainBulletObject, camera);
					this.mainBulletObject.autoClipCounter = 0;
					this.mainBulletObject.animationRunnerVariables.setAnimation(this.powerTab[power]);
				}
			}
		}
	}
}
