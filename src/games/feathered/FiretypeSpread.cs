/*
 * Player spread shot. Each fire call spawns pairs of main bullets, mirrored in y, around the
 * player. Every power level from 1 to 4 adds one wider pair. The class also reports the medal
 * requirement for each level.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.feathered {
	public class FiretypeSpread : FireType {

		/// <summary>
		/// Power levels run from 0 to 3; a level of 4 or more counts as maximum.
		/// </summary>
		private int POW_MAX = 4;
		
		private int[] powerLevels;
		
		private Player playerO;
		
		private GameObject bullet0Init = new GameObject();
		
		private Script script;
		
		private GameObject player;
		private GameObject tmp;
		
		public FiretypeSpread (GameObjectPropertiesCollection gameObjectPropertiesCollection, Player player, Script script) {
			bullet0Init.setProperties (gameObjectPropertiesCollection.get ("main_bullet1.g2d"));
			bullet0Init.movement.speed = 12;
			bullet0Init.energy = 85;
			bullet0Init.relative.value = RelativeType.SCREEN;
			
			playerO = player;
			this.script = script;
			
			powerLevels = new int[POW_MAX];
			
			// Medal requirement per power level, read by getMedalsForPowerLevel.
			powerLevels[0] = 25;
			powerLevels[1] = 100;
			powerLevels[2] = 150;
			powerLevels[3] = 300;
		}
		
		public void fire (int pow, Engine engine) {
			// The base pair flies straight, 5 units either side of the player.
			createMainBullet(0, -5, engine, 0);
			createMainBullet(0, 5, engine, 0);
			if (pow >= 1) {
				createMainBullet(-16, -8, engine, -24);
				createMainBullet(-16, 8, engine, 24);
			}
			if (pow >= 2) {
				createMainBullet(-18, -10, engine, -28);
				createMainBullet(-18, 10, engine, 28);
			}
			if (pow >= 3) {
				createMainBullet(-20, -12, engine, -32);
				createMainBullet(-20, 12, engine, 32);
			}
			if (pow >= 4) {
				createMainBullet(-22, -14, engine, -36);
				createMainBullet(-22, 14, engine, 36);
			}
		}
		
		/// <summary>
		/// Fills the one shared template and adds it. Movement angle is 180 plus the spread, so 24
		/// gives 204. The bullet's z is 0.1 below the player's.
		/// </summary>
		private void createMainBullet(float x, float y, Engine engine, float angle) {
			player = playerO.getPlayerObject();
			bullet0Init.position.x = player.position.x + x;
			bullet0Init.position.y = player.position.y + 1 + y;
			bullet0Init.movement.angle = 180 + angle;
			bullet0Init.rotation = angle;
			bullet0Init.z = player.z - 0.1f;
			tmp = engine.gameObjectManager.addObject (GameObjectManager.MAIN_BULLET, bullet0Init, script);
			// The auto-clip counter is set on the object the manager returns, not on the template.
			tmp.autoClipCounter = 5;
		}
		
		/// <summary>
		/// Levels past the table are clamped, so pow 5 reads powerLevels[3], which is 300.
		/// </summary>
		public int getMedalsForPowerLevel(int pow) {
			if (pow >= POW_MAX) {
				pow = POW_MAX - 1;
			}
			return powerLevels[pow];
		}
		
		public bool isMax(int pow) {
			return pow >= POW_MAX;
		}
		
	}
}
