/*
 * Defines a player for a score-rush mode. The constructor fills a PlayerVariables instance with
 * tuning values, helper objects and scripts. Per-frame update, hit checks, entering the stage and
 * clearing are delegated to PlayerUtil, which is passed those variables. This class decides how
 * primary shots and secondary weapons are set up from fire power and the chosen weapon, spends
 * shield on death and draws the HUD. PlayerVariables is a plain state holder with weapon, ability
 * and timing constants.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.input;
using com.alrania.engine.util;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.particles;
using com.alrania.engine.script;

namespace com.alrania.games {
	public class ScoreRushPlayer : BasePlayer {
		PlayerUtil playerUtil;
		PlayerVariables playerVariables;
		
		public ScoreRushPlayer(Engine engine, PlayerUtil playerUtil, PlayerVariables playerVariables, GameObjectProperties mainProp, string podPropName, int startX, int startY, GameObjectPropertiesCollection gameObjectPropertiesCollection, int playerNumber, ScriptCollection scriptCollection) {
			this.playerUtil = playerUtil;
			this.playerVariables = playerVariables;

			// These replace the PlayerVariables field defaults (move speed 2, shield max 3) for
			// this mode; the current speed starts at the new default.
			playerVariables.DEFAULT_MOVE_SPEED = 1.5f;
			playerVariables.MAX_FIRE_POWER = 3;
			playerVariables.MAX_SHIELD_POWER = 7;
			playerVariables.mainCharacterSpeed = playerVariables.DEFAULT_MOVE_SPEED;
			playerVariables.mainSphere = new GameObject();
			playerVariables.mainSphere.setProperties(gameObjectPropertiesCollection.get("main_sphere.g2d"));
			playerVariables.smartBomb = new GameObject();
			playerVariables.smartBomb.setProperties(gameObjectPropertiesCollection.get("smart_bomb.g2d"));
			playerVariables.mainGubbeScript = new Script();
			playerVariables.mainProp = mainProp;
			playerVariables.mainCharacter = new GameObject();
			playerVariables.startX = startX;
			playerVariables.startY = startY;
			playerVariables.playerNumber = playerNumber;
			playerVariables.mainPodCollection = new MainPodCollection(podPropName, gameObjectPropertiesCollection);
			playerVariables.mainSphereScript = scriptCollection.get("main_sphere.txt");
			playerVariables.homingScript = scriptCollection.get("main_homing.txt");
			
			// Only the first two of the four jump power entries are written, and with the
			// initializer's own values, so entries 2 and 3 keep 6.5 and 7.
			playerVariables.jumpPowerValues[0] = 5f;
			playerVariables.jumpPowerValues[1] = 5.7f;
		}
		
		public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar) {
			playerUtil.update(inputAdapter, engine, backgroundPosition, oscar, playerVariables, this);
		}
		
		public void createAndAddMainCharacter(Engine engine, V2 backgroundPosition) {
			playerUtil.createAndAddMainCharacter(engine, backgroundPosition, playerVariables);
		}
		
		public void clear() {
			playerUtil.clear(playerVariables);
		}
		
		/// <summary>
		/// Sets up a new primary shot from firePower: 0 gives energy 50 with animation 0, 1 gives
		/// 100 with animation 2, 2 gives 150 with animation 3, and 3 matches 2 but at speed 10.
		/// Values outside 0 to 3 leave the object unchanged.
		/// </summary>
		public void fireCreated(GameObject gameObject) {
			if (playerVariables.firePower == 0) {
				gameObject.energy = 50;
				gameObject.animationRunnerVariables.animation = 0;
				gameObject.movement.speed = 8;
			}
			else if (playerVariables.firePower == 1) {
				gameObject.energy = 100;
				gameObject.animationRunnerVariables.animation = 2;
				gameObject.movement.speed = 8;
			}
			else if (playerVariables.firePower == 2) {
				gameObject.energy = 150;
				gameObject.animationRunnerVariables.animation = 3;
				gameObject.movement.speed = 8;
			}
			else if (playerVariables.firePower == 3) {
				gameObject.energy = 150;
				gameObject.animationRunnerVariables.animation = 3;
				gameObject.movement.speed = 10;
			}
		}
		
		/// <summary>
		/// Returns false when the shot was set up for the caller. Returns true while the cooldown
		/// is still running, when the weapon is NONE or unknown, or after fireHoming has added the
		/// object itself. Cooldowns are set to 10 for laser and rocket, 20 for grenade and 60 for
		/// homing.
		/// </summary>
		public bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gom) {
			if (playerVariables.lastFiredSecondaryWeaponCounter <= 0) {
				if (playerVariables.currentSecondaryWeapon == PlayerVariables.GRENADE) {
					return fireGrenade(gameObject);
				}
				else if (playerVariables.currentSecondaryWeapon == PlayerVariables.LASER) {
					return fireLaser(gameObject);
				}
				else if (playerVariables.currentSecondaryWeapon == PlayerVariables.ROCKET) {
					return fireRocket(gameObject);
				}
				else if (playerVariables.currentSecondaryWeapon == PlayerVariables.HOMING) {
					return fireHoming(objectType, gameObject, gom);
				}
			}
			return true;
		}

		bool fireLaser(GameObject gameObject) {
			playerVariables.lastFiredSecondaryWeaponCounter = 10;
			gameObject.movement.speed = 12;
			gameObject.energy = 20;
			gameObject.scale.x = 1;
			gameObject.scale.y = 1f;
			return false;
		}
		
		bool fireRocket(GameObject gameObject) {
			playerVariables.lastFiredSecondaryWeaponCounter = 10;
			gameObject.movement.speed = 6;
			// The launch angle follows facing: mirrored.x of 1 gives 135, and -1 gives 45.
			gameObject.movement.angle = playerVariables.mainGubbe.mirrored.x*45+90;
			gameObject.rotation = playerVariables.mainGubbe.mirrored.x*45+90;
			gameObject.energy = 40;
			return false;
		}
		
		bool fireHoming(int objectType, GameObject gameObject, GameObjectManager gom) {
			gameObject.movement.angle = 180;
			gameObject.rotation = 180;
			// The shot heads at angle 180 by default; a mirrored.x of -1 turns it to 0.
			if (playerVariables.mainGubbe.mirrored.x == -1) {
				gameObject.movement.angle = 0;
				gameObject.rotation = 0;
			}
			// Aims at the closest object among the running objects of type 0; the other arguments
			// are passed to setAim as they are.
			gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, 5, 0, gom.getRunningObjects(0), -1);
			playerVariables.lastFiredSecondaryWeaponCounter = 60;
			gameObject.movement.speed = 4f;
			gameObject.scale.x = 1;
			gameObject.scale.y = 1f;
			gameObject.energy = 70;
			// Homing adds the object itself with homingScript, which is why only this path returns
			// true.
			gom.addObject(objectType, gameObject, playerVariables.homingScript);
			return true;
		}
		
		bool fireGrenade(GameObject gameObject) {
			playerVariables.lastFiredSecondaryWeaponCounter = 20;
			gameObject.movement.speed = 4;
			gameObject.energy = 100;
			gameObject.gravityRunner.impactAction = 1;
			return false;
		}
		
		public void makeMainEnterStage(Engine engine) {
			playerUtil.makeMainEnterStage(engine, playerVariables);
		}
		
		/// <summary>
		/// Starts the death countdown and takes one shield point. For example, shield 7 drops to 6,
		/// and because it is still above zero a new main sphere is requested and the pod collection
		/// is emptied.
		/// </summary>
		public void makeDead(SoundAdapter explosionSound) {
			playerVariables.dead = PlayerVariables.DEAD_COUNTER;
			explosionSound.play(50, false);
			playerVariables.shieldPower--;
			if (playerVariables.shieldPower > 0) {
				playerVariables.createMainSphere = true;
				playerVariables.mainPodCollection.clear();
			}
		}
		
		public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject, SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound) {
			return playerUtil.checkIfHit(oscar, engine, gameObject, explosionSound, pickupSound, pickupStarSound, captiveSound, playerVariables);
		}
		
		/// <summary>
		/// Both game over and inactive count as dead; gameOver starts true in PlayerVariables.
		/// </summary>
		public bool isDead() {
			return (playerVariables.gameOver || !playerVariables.active);
		}
		

		/// <summary>
		/// The HUD is drawn only for active players.
		/// </summary>
		public void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter) {
			if ( playerVariables.active ) {
				characterIntArray.reset();
				// A dead player's line alternates every 60 counts of blinkCounter: at 30 it shows
				// Game Over, and at 90 it shows the player number and score.
				if (isDead() && blinkCounter%120 < 60) {
					characterIntArray.add(" Game Over");
				}
				else {
					// playerNumber is zero-based, so it is shown as 1p, 2p.
					characterIntArray.add(playerVariables.playerNumber+1);
					characterIntArray.add("p ");
					characterIntArray.add(playerVariables.score);
				}
				engine.getFontCollection().getFont("font.png").drawText(x, y, characterIntArray, 1);
				y+=12;
				if (playerVariables.playerNumber == 0) {
					playerUtil.drawBarWithStart(engine, x, y, 59, playerVariables.shieldPower, playerVariables.MAX_SHIELD_POWER);
				}
				else {
					// The second player's shield bar is shifted left by (MAX_SHIELD_POWER-3)*16,
					// which is 64 with this mode's maximum of 7.
					playerUtil.drawBarWithStart(engine, x-(playerVariables.MAX_SHIELD_POWER-3)*16, y, 59, playerVariables.shieldPower, playerVariables.MAX_SHIELD_POWER);
				}
				y+=10;
				playerUtil.drawBarWithStart(engine, x, y, 67, playerVariables.firePower, playerVariables.MAX_FIRE_POWER);
				
				
				// The ability and weapon lines always sit at y 170 and 180, whatever y was passed
				// in.
				y = 170;
				engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 81, 0);
				engine.getFontCollection().getFont("font_specials.png").drawCharacter(x+8, y, 82, 0);
				engine.getFontCollection().getFont("font.png").drawText(x+16, y, getAbilityText(), 1);
				y+=10;
				engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 83, 0);
				engine.getFontCollection().getFont("font_specials.png").drawCharacter(x+8, y, 84, 0);
				engine.getFontCollection().getFont("font.png").drawText(x+16, y, getSecondaryWeaponText(), 1);
			}
		}

		string getSecondaryWeaponText() {
			// The offset of 1 maps NONE (-1) to "-", GRENADE (0) to "Grenade" and ROCKET (3) to
			// "Rocket".
			return playerVariables.secondaryWeaponText[1+playerVariables.currentSecondaryWeapon];
		}
		
		string getAbilityText() {
			// abilityType indexes the table directly: ABILITY_NONE is "-", ABILITY_JUMP is "Jump"
			// and ABILITY_DASH is "Dash".
			return playerVariables.abilityText[playerVariables.abilityType];
		}
		
		public bool isPlayer(GameObject gameObject1) {
			// Requires both reference identity with mainGubbe and a properties name equal to
			// mainProp's.
			if (gameObject1 != null && gameObject1 == playerVariables.mainGubbe && playerVariables.mainProp.name.Equals(gameObject1.propertiesName)) {
				return true;
			}
			return false;
		}
		
		public bool isActive() {
			return playerVariables.active;
		}
		
		public void setActive(bool b) {
			playerVariables.active = b;
		}
		
		public void setUndeadFlashingCounter(int i) {
			playerVariables.undeadFlashingCounter = i;
		}
		
		public int getCurrentSecondaryWeapon() {
			return playerVariables.currentSecondaryWeapon;
		}
		
		public void addScore(int score2) {
			playerVariables.score += score2;
		}
		
		public int getScore() {
			return playerVariables.score;
		}
		
		public PlayerVariables getVariables() {
			return playerVariables;
		}
		
		/// <summary>
		/// A newly created player starts at full fire power, with the jump ability and the grenade.
		/// </summary>
		public void playerWasCreated() {
			playerVariables.firePower = playerVariables.MAX_FIRE_POWER;
			playerVariables.abilityType = PlayerVariables.ABILITY_JUMP;
			playerVariables.currentSecondaryWeapon = PlayerVariables.GRENADE;
		}
	}
	
	/// <summary>
	/// State shared between the player and PlayerUtil; the uppercase instance fields are tunables
	/// that a player's constructor may overwrite.
	/// </summary>
	public class PlayerVariables {
		public const int NONE = -1;
		public const int GRENADE = 0;
		public const int LASER = 1;
		public const int HOMING = 2;
		public const int ROCKET = 3;

		public const int DEAD_COUNTER = 180;
		public const int DEAD_FLASH_COUNTER = 180;

		public const int DASH_INIT_TIME = 30;

		public const int ABILITY_NONE = 0;
		public const int ABILITY_JUMP = 1;
		public const int ABILITY_DASH = 2;

		public float DEFAULT_MOVE_SPEED = 2;
		public int MAX_FIRE_POWER = 3;
		public int MAX_SHIELD_POWER = 3;
		public int FIRECOUNTER_MAX = 30;

		public int lastFiredSecondaryWeaponCounter;
		public bool active;
		/// <summary>
		/// Stays NONE until playerWasCreated sets GRENADE.
		/// </summary>
		public int currentSecondaryWeapon = NONE;
		public string[] secondaryWeaponText = {"-", "Grenade", "Laser", "Homing", "Rocket"};
		public int shieldPower = 3;
		public GameObject smartBomb;
		public GameObject mainGubbe;
		public int score;
		public Script mainGubbeScript;
		public GameObjectProperties mainProp;
		public GameObject mainCharacter;
		public bool gameOver = true;
		public Script homingScript;
		public float mainCharacterSpeed;
		public int dead;
		public int firePower;
		public int undeadFlashingCounter;
		public int startX;
		public int startY;

		public string[] abilityText = {"-", "Jump", "Dash"};
		public int abilityType;
		public int fireCounter;
		public bool jumpIsOk;

		public MainPodCollection mainPodCollection;
		public int playerNumber;
		public int mainSphereCounter;
		public GameObject mainSphere;
		public bool createMainSphere;
		public Script mainSphereScript;
		public int lastLeftPressTimer;
		public int lastRightPressTimer;
		public int dash;
		public int dashDir;

		public float[] jumpPowerValues = {5f, 5.7f, 6.5f, 7};
		public string[] hostageDialogs = {"dialog_1", "dialog_2", "dialog_3", "dialog_4", "dialog_5", "dialog_6", "dialog_7", "dialog_8", "dialog_2_1", "dialog_2_2", "dialog_2_3"};
	}
}
