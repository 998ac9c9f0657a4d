/*
 * Fires the blue ship's five-bullet main shot and supplies its animation and HUD images. fire
 * first checks that the object manager has room in group 3 for the main shot plus the wingmates'
 * burst, and only then spawns anything. Each shot is built by overwriting one reused template
 * object, which the manager turns into a new game object. A shot power level from 0 to 15 indexes
 * three tables, so the middle, inner and outer bullets can each sit at their own strength from 0
 * to 5.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.beaststg.wingmates;

namespace com.alrania.games.beaststg
{
public class PlayerTypeBlue : PlayerType
{
	private const int MAIN_SHOT_0_ANIMATION = 0;
	private const int MAIN_SHOT_1_ANIMATION = 2;
	private const int MAIN_SHOT_2_ANIMATION = 3;
	private const int MAIN_SHOT_3_ANIMATION = 4;
	private const int MAIN_SHOT_4_ANIMATION = 5;
	private const int MAIN_SHOT_5_ANIMATION = 6;

	private Script nullScript = new Script();

	/// <summary>
	/// Tables are indexed by the player's shot power level, 0 to 15; the middle bullet gains
	/// strength first and the outer pair last.
	/// </summary>
	private int[] mainShotPowerOuter  = new int[] {0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5};
	private int[] mainShotPowerBetween = new int[] {0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5};
	private int[] mainShotPowerMiddle = new int[] {0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5};
	/// <summary>
	/// Bullet energy per bullet strength 0 to 5.
	/// </summary>
	private int[] mainShotPowerEnergy = new int[] {50, 55, 60, 65, 70, 75};

	private GameObject mainBulletProps = new GameObject();
	private GameObject mainBulletObject;
	private Engine engine;
	private Image2D hudShip;
	private Image2D hudBomb;

	public PlayerTypeBlue(Engine engine, Image2D hudShip, Image2D hudBomb)
	{
		this.engine = engine;
		this.hudShip = hudShip;
		this.hudBomb = hudBomb;

		this.mainBulletProps.setProperties(engine.getGameObjectPropertiesCollection().get("main_shot.g2d"));
		// The template is set screen-relative here; each spawned bullet is switched to
		// world-relative in fireSingleShot.
		this.mainBulletProps.relative.value = RelativeType.SCREEN;
	}

	public bool fire(GameObject mainObject, V2 backgroundPosition, int mainShotPower, WingMates wingmates)
	{
		// Room for the 5 main bullets plus the wingmates' burst is checked before any bullet is
		// spawned, so a volley is never fired partly.
		if (this.engine.gameObjectManager.hasFreeSpots(3, 5 + wingmates.numBulletsPerBurst(0)))
		{
			// Example at power level 4: the middle bullet gets strength 2 (energy 60), and the
			// inner and outer pairs get strength 1 (energy 55).
			fireSingleShot(mainObject, 0, 0, backgroundPosition, this.mainShotPowerMiddle[mainShotPower]);
			fireSingleShot(mainObject, -5, 7, backgroundPosition, this.mainShotPowerBetween[mainShotPower]);
			fireSingleShot(mainObject, 5, 7, backgroundPosition, this.mainShotPowerBetween[mainShotPower]);
			fireSingleShot(mainObject, -9, 16, backgroundPosition, this.mainShotPowerOuter[mainShotPower]);
			fireSingleShot(mainObject, 9, 16, backgroundPosition, this.mainShotPowerOuter[mainShotPower]);

			wingmates.fire();

			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Moves the shared template to the ship's position plus the offset, 12 units further along y,
	/// sets speed, angle and energy from the strength, then spawns it. The template is rewritten on
	/// every call, so its values only hold for the shot being made.
	/// </summary>
	private void fireSingleShot(GameObject mainObject, float x, float y, V2 backgroundPosition, int power)
	{
		this.mainBulletProps.position.x = mainObject.position.x + x;
		this.mainBulletProps.position.y = mainObject.position.y + y - 12;
		this.mainBulletProps.z = mainObject.z - 0.5f;
		this.mainBulletProps.movement.speed = 12;
		this.mainBulletProps.movement.angle = 90;
		this.mainBulletProps.energy = this.mainShotPowerEnergy[power];

		mainBulletObject = this.engine.gameObjectManager.addObject(3, this.mainBulletProps, this.nullScript);

		// addObject can return null, in which case the shot is dropped without error.
		if (mainBulletObject != null)
		{
			mainBulletObject.relative.setNew(RelativeType.WORLD, mainBulletObject, backgroundPosition);
			mainBulletObject.autoClipCounter = 0;

			// Strength picks the bullet's animation; strength 1 maps to animation 2, so animation
			// 1 is never used for main shots.
			if (power == 0)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_0_ANIMATION);
			}

			if (power == 1)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_1_ANIMATION);
			}

			if (power == 2)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_2_ANIMATION);
			}

			if (power == 3)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_3_ANIMATION);
			}

			if (power == 4)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_4_ANIMATION);
			}

			if (power == 5)
			{
				mainBulletObject.animationRunnerVariables.setAnimation(MAIN_SHOT_5_ANIMATION);
			}
		}
	}

	public int getAnimation(int type)
	{
		// Type 3 is drawn with animation 7; any other type uses its own number as the animation
		// index.
		if (type == 3)
		{
			return 7;
		}
		else
		{
			return type;
		}
	}

	public int getSmartBombAnimation()
	{
		return 0;
	}

	public Image2D getHudShip()
	{
		return this.hudShip;
	}

	public Image2D getHudBomb()
	{
		return this.hudBomb;
	}

}
}
