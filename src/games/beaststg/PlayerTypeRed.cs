/*
 * Fires the red ship's main shot as a fan of five bullets, and supplies its animation numbers and
 * HUD images. A single bullet template is loaded once from main_shot.g2d, then for each shot it is
 * set to that shot's position, angle, energy and animation and handed to the game object manager.
 * The player's main shot power picks, through lookup tables, a bullet power from 0 to 5 for each
 * lane. That bullet power chooses both the bullet's energy and its animation.
 */
namespace com.alrania.games.beaststg
{
 using com.alrania.games.beaststg.wingmates;
using com.alrania.engine;
 using com.alrania.engine.adapters;
 using com.alrania.engine.gameobject;
 using com.alrania.engine.util;
	
	public class PlayerTypeRed : PlayerType
	{
		private GameObject mainBulletObject;

		private Engine engine;

		private Image2D hudShip;
		private Image2D hudBomb;
		
		/// <summary>
		/// Bullet power 0 uses animation 0 and powers 1 to 5 use animations 2 to 6, so animation 1
		/// is never set here.
		/// </summary>
		private const int MAIN_SHOT_0_ANIMATION = 0;
		private const int MAIN_SHOT_1_ANIMATION = 2;
		private const int MAIN_SHOT_2_ANIMATION = 3;
		private const int MAIN_SHOT_3_ANIMATION = 4;
		private const int MAIN_SHOT_4_ANIMATION = 5;
		private const int MAIN_SHOT_5_ANIMATION = 6;
		
		private com.alrania.engine.script.Script nullScript = new com.alrania.engine.script.Script();
		/// <summary>
		/// Each lane table has 16 entries, so mainShotPower must be between 0 and 15. For power 4
		/// the middle lane gets bullet power 2 and the other lanes 1, which gives energies 60 and
		/// 55.
		/// </summary>
		private int[] mainShotPowerOuter = {0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5};
		private int[] mainShotPowerBetween = {0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5};
		private int[] mainShotPowerMiddle = {0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5};
		private int[] mainShotPowerEnergy = {50, 55, 60, 65, 70, 75};

		private com.alrania.engine.gameobject.GameObject mainBulletProps = new com.alrania.engine.gameobject.GameObject();
		public PlayerTypeRed(Engine engine, Image2D hudShip, Image2D hudBomb){
			this.engine = engine;
			
			this.hudShip = hudShip;
			this.hudBomb = hudBomb;

			// The properties come from the shared cache, and the template is screen-relative until
			// each spawned bullet is switched to world-relative in fireSingleShot.
			mainBulletProps.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
			mainBulletProps.relative.value = RelativeType.SCREEN;
		}
		
		public virtual bool fire(GameObject mainObject, V2 backgroundPosition, int mainShotPower, WingMates wingmates){
			// Room is checked in object group 3 for the five shots plus the wingmates' bullets
			// before anything is fired; without it nothing is fired and false is returned.
			if(this.engine.gameObjectManager.hasFreeSpots(3, 5 + wingmates.numBulletsPerBurst(1))){
				// Angles run from 70 to 110 around the middle shot at 90, and the outer pairs
				// start further out and further along y than the inner pair.
				this.fireSingleShot(mainObject, 0, 0, 90, backgroundPosition, this.mainShotPowerMiddle[mainShotPower]);

				this.fireSingleShot(mainObject, -2, 7, 80, backgroundPosition, this.mainShotPowerBetween[mainShotPower]);
				this.fireSingleShot(mainObject, 2, 7, 100, backgroundPosition, this.mainShotPowerBetween[mainShotPower]);

				this.fireSingleShot(mainObject, -4, 16, 70, backgroundPosition, this.mainShotPowerOuter[mainShotPower]);
				this.fireSingleShot(mainObject, 4, 16, 110, backgroundPosition, this.mainShotPowerOuter[mainShotPower]);

				wingmates.fire();

				return true;
			}
			return false;
		}

		private void fireSingleShot(GameObject mainObject, float x, float y, float angle, V2 backgroundPosition, int power){
			this.mainBulletProps.position.x = mainObject.position.x + x;
			// The y offset of 12 is taken off every shot, so a shot with offset 16 starts 4 units
			// from the ship on y.
			this.mainBulletProps.position.y = mainObject.position.y + y - 12;
			// Placing bullets half a unit below the ship's z keeps their depth just behind it.
			this.mainBulletProps.z = mainObject.z - 0.5f;

			this.mainBulletProps.movement.speed = 12;
			this.mainBulletProps.movement.angle = angle;
			// The sprite is turned by the angle's distance from 90, so the middle shot has no
			// rotation and the side shots are tilted by 10 and 20.
			this.mainBulletProps.rotation = angle - 90;

			this.mainBulletProps.energy = this.mainShotPowerEnergy[power];

			// The same template is reconfigured for every shot; a null result means no bullet was
			// added, and the rest of the setup is skipped.
			this.mainBulletObject = this.engine.gameObjectManager.addObject(3, this.mainBulletProps, this.nullScript);

			if(this.mainBulletObject != null){
				// Each bullet is made relative to the world using the background position passed
				// to fire.
				this.mainBulletObject.relative.setNew(RelativeType.WORLD, this.mainBulletObject, backgroundPosition);
				this.mainBulletObject.autoClipCounter = 0;
				

				if(power == 0)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_0_ANIMATION);
				if(power == 1)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_1_ANIMATION);
				if(power == 2)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_2_ANIMATION);
				if(power == 3)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_3_ANIMATION);
				if(power == 4)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_4_ANIMATION);
				if(power == 5)
					this.mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_5_ANIMATION);
			}
		}
		/// <summary>
		/// Types 0 to 2 map to animations 3 to 5, and type 3 maps to 6.
		/// </summary>
		public virtual int getAnimation(int type){
			if(type == 3)
				return 6;
			return type+3;
		}
		public virtual int getSmartBombAnimation()
		{
			return 1;
		}
		public virtual Image2D getHudShip(){
			return this.hudShip;
		}
		public virtual Image2D getHudBomb(){
			return this.hudBomb;
		}
	}

}
