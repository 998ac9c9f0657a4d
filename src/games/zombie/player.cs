/*
 * Drives the player character of the zombie game. The caller runs init to spawn the torso and leg
 * objects, then calls update once per frame for input, movement, auto-scroll, firing, reloading
 * and status timers, and drawHud for score, energy, ammo, stamina and coins. Several frame
 * counters (inPain, immobile, untouchable, flashing, specialMove) are shared state: hit and
 * specialAttack set them, and update counts them down and restores collision and the idle
 * animation when they reach zero. Weapon objects supply animations, fire rate and clip size, while
 * setWeapon, refillAmmo and pickup change ammo and energy. Energy is kept on playerTorso.energy in
 * units of 100 per hit.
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
using com.alrania.games.zombie.weapons;

namespace com.alrania.games.zombie
{

	public class Player
	{

		/// <summary>
		/// Timer lengths in update calls; update decrements each timer by one per frame, so 75
		/// means 75 frames.
		/// </summary>
		public const int FLASHING_TIME = 75;

		public const int UNTOUCHABLE_TIME = 75;

		public const int IN_PAIN_TIME = 40;

		public const int IMMOBILE_TIME = 15;

		public const int SPECIAL_MOVE_TIME = 24;

		/// <summary>
		/// Stamina units per displayed pip; the maximum is 12 pips (360) and a special attack costs
		/// 4 pips (120).
		/// </summary>
		public const int MELEE_FRAMES_PER_POINT = 30;

		/// <summary>
		/// Cap returned by getMultiplier; drawHud also uses it as a pixel offset.
		/// </summary>
		public const int MAX_MULTIPLIER = 16;

		public const int MAX_MULTIPLIER_COOLER = 180;

		/// <summary>
		/// Coin units per multiplier step: the multiplier is multiplierCounter / 40 + 1, so every
		/// 40 coin units raise it by one.
		/// </summary>
		public const int MULTIPLIER_COUNTER_FACTOR = 40;

		public const int COINS_PER_MULTIPLIER = 4;

		/// <summary>
		/// FIRE_LEFT, FIRE_RIGHT, FIRE_MELEE and FIRE_RELOAD are input codes passed to the input
		/// helper; drawHud also uses FIRE_LEFT as the 12-pip width of the ammo bar and as a text
		/// offset.
		/// </summary>
		public const int PISTOL = 0, UZI = 1, SHOTGUN = 2, FIRE_LEFT = 12, FIRE_RIGHT = 13, FIRE_MELEE = 4, FIRE_RELOAD = 9;

		/// <summary>
		/// The two Init objects are templates set up in the constructor and init; addObject in init
		/// returns the live objects stored in playerTorso and playerLeg.
		/// </summary>
		public GameObject playerTorsoInit = new GameObject();

		public GameObject playerTorso = new GameObject();

		public GameObject playerLegInit = new GameObject();

		public GameObject playerLeg = new GameObject();

		private GameObject mainBulletInit = new GameObject();

		public Weapon currentWeapon;

		public Weapon uziWeapon = new Uzi();

		public Weapon pistolWeapon = new Pistol();

		public Weapon shotgunWeapon = new ShotGun();

		/// <summary>
		/// Frames that fire has been held; it is reset to 0 on release, so the first frame of a
		/// press fires because 0 % fire rate is 0.
		/// </summary>
		private int fireCounter = 0;

		/// <summary>
		/// Rounds in the current clip; 0 makes update run or start a clip change.
		/// </summary>
		private int ammoLeft = 0;

		/// <summary>
		/// Stamina for the special attack, refilled each frame by meleeRechargeCount up to
		/// meleeAttackManaMax.
		/// </summary>
		private float meleeAttackMana;

		private int clipChangeCounter;

		private float speed = 2;

		public int score = 0;

		private SoundAdapter fire;

		private int untouchable = 0;

		private int inPain = 0;

		private int flashing = 0;

		private int immobile = 0;

		private int specialMove = 0;

		/// <summary>
		/// Full energy in hits; playerTorso.energy holds this times 100.
		/// </summary>
		public int defaultEnergy = 2;

		public Script nullScript = new Script();

		private float meleeAttackManaMax = MELEE_FRAMES_PER_POINT * 12;

		private int energyBackup = 0;

		/// <summary>
		/// Maps whole hits left (energy / 100) to a hudSkulls index: 1 hit left shows skull 2, and
		/// 0 shows skull 3.
		/// </summary>
		private int[] energyHudTab;

		private GameObject specialMoveBullet = new GameObject();

		private bool gameOver = false;

		/// <summary>
		/// Energy image last chosen by drawHud, redrawn unchanged during a special move.
		/// </summary>
		private Image2D lastEnergyImage;

		private Image2D hudWholeImage;

		private Image2D[] hudSkulls;

		private Image2D pistolShot;

		private Image2D meleeAttackManaImage;

		private Image2D[] shotReload;

		private CharacterIntArray scoreCIA = new CharacterIntArray(20);

		public int coins;

		/// <summary>
		/// Coin units collected since the last hit; hit resets it to 0.
		/// </summary>
		private int multiplierCounter = 0;

		private int multiplierCooler = 0;

		private int goSignCounter = 0;

		private Image2D goSign;

		private EngineColor redFlash = new EngineColor(1.0f, 0f, 0f);

		/// <summary>
		/// Frames before auto-scroll resumes; the background does not scroll while this is above 0.
		/// </summary>
		public int timeToMove = 0;

		private Zombie zombie;

		private AnimatedImage legs;

		private Engine engine;

		private float meleeRechargeCount = 1.0f;

		private int hitSoundEffectCounter = 0;

		private int coinSoundCooler = 0;

		private SoundAdapter[] hitSoundEffect;

		private SoundAdapter coinSound;

		private SoundAdapter[] meleeSound;

		private int meleeSoundCounter = 0;

		public int lastEnergy;

		/// <summary>
		/// Scratch object, so addCoins can convert a pickup's position to screen space without
		/// changing the pickup.
		/// </summary>
		private GameObject tmp2 = new GameObject();

		/// <summary>
		/// Loads sounds, HUD images and object properties by name. currentWeapon is assigned
		/// directly rather than through setWeapon, so ammo and the bullet limit are not set here.
		/// </summary>
		public Player(Zombie zombie, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundEffectCollection, ImageCollection images, Engine engine)
		{
			this.engine = engine;

			meleeSound = new SoundAdapter[2];
			meleeSound[0] = engine.soundEffectCollection.get("sounds/SoundFX_Sword.wav");
			meleeSound[1] = engine.soundEffectCollection.get("sounds/SoundFX_Sword2.wav");

			hitSoundEffect = new SoundAdapter[3];
			hitSoundEffect[0] = engine.soundEffectCollection.get("sounds/SoundFX_ManGrunt2.wav");
			hitSoundEffect[1] = engine.soundEffectCollection.get("sounds/SoundFX_ManGrunt1.wav");
			hitSoundEffect[2] = engine.soundEffectCollection.get("sounds/SoundFX_ManGrunt3.wav");

			coinSound = engine.soundEffectCollection.get("sounds/coin.wav");

			scoreCIA.setThousandSeparation(true);

			this.zombie = zombie;

			currentWeapon = pistolWeapon;

			fire = soundEffectCollection.get("sounds/fire.wav");

			//images
			goSign = images.getImage("go.png");
			hudWholeImage = images.getImage("hud_whole.png");
			hudSkulls = new Image2D[6];
			hudSkulls[0] = images.getImage("hud_skull_0.png");
			hudSkulls[1] = images.getImage("hud_skull_1.png");
			hudSkulls[2] = images.getImage("hud_skull_2.png");
			hudSkulls[3] = images.getImage("hud_skull_3.png");
			hudSkulls[4] = images.getImage("hud_skull_4.png");
			hudSkulls[5] = images.getImage("hud_skull_5.png");
			pistolShot = images.getImage("hud_pistol_shot.png");
			shotReload = new Image2D[2];
			shotReload[0] = images.getImage("hud_reloading.png");
			shotReload[1] = images.getImage("hud_reloading_1.png");
			meleeAttackManaImage = images.getImage("hud_stamina.png");

			//gameobjects
			playerTorsoInit.setProperties(gameObjectPropertiesCollection.get("player_torso.g2d"));
			playerLegInit.setProperties(gameObjectPropertiesCollection.get("player_leg.g2d"));
			mainBulletInit.setProperties(gameObjectPropertiesCollection.get("main_bullet.g2d"));

			//animations
			legs = engine.animatedImageCollection.getAnimation("player_leg_a0.png");

			//hud tables
			energyHudTab = new int[] {3, 2, 0, 0, 0, 0};

			specialMoveBullet.setProperties(gameObjectPropertiesCollection.get("player_special_move_bullet.g2d"));
			// The special attack area uses screen coordinates, like the player objects.
			specialMoveBullet.relative.value = RelativeType.SCREEN;
		}

		public void clearScore()
		{
			score = 0;
		}

		/// <summary>
		/// Coins come from the continue data, and energy becomes defaultEnergy * 100 without the +1
		/// that init adds. setWeapon refills the pistol clip and resets the bullet limit.
		/// </summary>
		public void clearAtContinue(Zombie zombie)
		{
			meleeRechargeCount = 1.0f;
			coins = zombie.getContinueData().coins;
			setEnergy(defaultEnergy);
			setWeapon(pistolWeapon);
			clearScore();
		}

		/// <summary>
		/// Spawns the torso in object group 2 and the leg in group 4. Energy is set to 100 * hits +
		/// 1, so two hits' worth goes 201, 101, 1, then -99, and the torso drops below 0 only on
		/// the third hit.
		/// </summary>
		public void init(int weapon, bool resetAll, Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			gameOver = false;

			lastEnergyImage = hudWholeImage;

			playerTorsoInit.position.x = 100;
			playerTorsoInit.position.y = 180;
			playerTorsoInit.relative.value = RelativeType.SCREEN;

			playerLegInit.relative.value = RelativeType.SCREEN;

			mainBulletInit.relative.value = RelativeType.SCREEN;
			mainBulletInit.autoClipPadding = 0;
			mainBulletInit.autoClipPoint.x = 16;
			mainBulletInit.autoClipPoint.y = -53;

			playerTorso = engine.gameObjectManager.addObject(2, playerTorsoInit, nullScript);
			playerLeg = engine.gameObjectManager.addObject(4, playerLegInit, nullScript);
			playerLeg.mirrored.x = playerTorso.mirrored.x;
			playerLeg.position.y = playerTorso.position.y;
			// The leg sits 1 px from the torso on the side given by mirrored.x; update repeats
			// this placement every frame.
			playerLeg.position.x = playerTorso.position.x - 1f;
			if (playerTorso.mirrored.x == -1)
			{
				playerLeg.position.x = playerTorso.position.x + 1f;
			}

			if (resetAll)
			{
				meleeRechargeCount = 1.0f;
				coins = 0;
				score = 0;
				currentWeapon = pistolWeapon;
				// With ammoLeft at 0, the next update starts a pistol clip change, which refills
				// it.
				ammoLeft = 0;
				multiplierCounter = 0;
				multiplierCooler = 0;
				playerTorso.energy = 100 * defaultEnergy + 1;
			}
			else
			{
				playerTorso.energy = 100 * lastEnergy + 1;
			}

			currentWeapon.setIdleAnimation(playerTorso);
			// Stamina starts full on every init, whether resetAll is set or not.
			meleeAttackMana = meleeAttackManaMax;

			untouchable = 0;
			flashing = 0;
			immobile = 0;
			inPain = 0;
			specialMove = 0;
		}

		public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition)
		{
			// The coin sound cool-down keeps running even after game over.
			if (coinSoundCooler > 0)
			{
				coinSoundCooler--;
			}

			if (gameOver)
			{
				// After game over the leg is held off screen and nothing else updates.
				playerLeg.position.y = -800;
				return;
			}

			//mana refilling
			if (meleeAttackMana < meleeAttackManaMax)
			{
				// At rate 1.0 an empty bar refills in 360 frames; each increaseMeleeRecharge call
				// makes this 1.5 times faster.
				meleeAttackMana += meleeRechargeCount;
				if (meleeAttackMana > meleeAttackManaMax)
				{
					meleeAttackMana = meleeAttackManaMax;
				}
			}

			//hit blinking
			if (flashing > 0)
			{
				// Alpha is reset to 1 every frame and then dimmed on even remaining counts, so the
				// player blinks every other frame until flashing reaches 0.
				playerTorso.alpha = 1.0f;
				playerLeg.alpha = 1.0f;
				flashing--;
				if (flashing > 0 && (flashing % 2) == 0)
				{
					playerTorso.alpha = 0.1f;
					playerLeg.alpha = 0.1f;
				}
			}

			// Collision returns only when the invulnerability that follows pain runs out.
			if (untouchable > 0)
			{
				untouchable--;
				if (untouchable == 0)
				{
					playerTorso.collisionActive = true;
				}
			}

			if (immobile > 0)
			{
				immobile--;
			}

			if (specialMove > 0)
			{
				specialMove--;
				if (specialMove == 0)
				{
					currentWeapon.setIdleAnimation(playerTorso);
					playerTorso.collisionActive = true;
				}
			}

			// Pain sequence: hit sets inPain to 40 and immobile to 15. When inPain runs out, 75
			// frames of untouchable blinking follow with collision still off.
			if (inPain > 0)
			{
				inPain--;
				if (inPain == 0)
				{
					currentWeapon.setIdleAnimation(playerTorso);
					untouchable = UNTOUCHABLE_TIME;
					flashing = UNTOUCHABLE_TIME;
					immobile = 0;
					playerTorso.collisionActive = false;
				}
			}

			//red flash
			redFlash.r += 0.5f;
			if (redFlash.r > 1)
			{
				redFlash.r = 0;
			}

			// Speed is reset to 2 px per frame before input. Legs default to a forward loop and
			// switch to a reverse loop when the step runs against the facing side.
			speed = 2;
			bool movement = false;
			legs.setAnimationType(AnimatedImage.LOOP);
			//move
			if (immobile == 0)
			{
				if (inputAdapter.isPressed(WindowInputHelper.LEFT))
				{
					if (playerTorso.position.x > 16)
					{
						playerTorso.position.x -= speed;
						movement = true;
						if (playerTorso.mirrored.x == 1)
						{
							legs.setAnimationType(AnimatedImage.REVERSE_LOOP);
						}
						// Each step is applied first and undone if the new position lies inside an
						// obstacle.
						if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
						{
							playerTorso.position.x += speed;
						}
					}
				}
				else
				{
					if (playerTorso.mirrored.x == -1)
					{
						legs.setAnimationType(AnimatedImage.REVERSE_LOOP);
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.RIGHT))
				{
					// Horizontal bounds 16..472 and vertical bounds 112..268 keep the torso on the
					// playfield.
					if (playerTorso.position.x < 472)
					{
						playerTorso.position.x += speed;
						movement = true;
						if (playerTorso.mirrored.x == -1)
						{
							legs.setAnimationType(AnimatedImage.REVERSE_LOOP);
						}
						if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
						{
							playerTorso.position.x -= speed;
						}
					}
				}
				// Auto-scroll moves the background at a quarter of the speed, 0.5 px per frame,
				// until it is 480 px from the right end of the background.
				float scrollSpeed = speed / 4;
				if (timeToMove > 0)
				{
					timeToMove--;
				}
				if (timeToMove == 0 && backgroundPosition.x < engine.getScene().getBackgroundSize().x - 480)
				{
					backgroundPosition.x += scrollSpeed;
					// An obstacle scrolling into the player pushes it left by the same 0.5 px;
					// once pushed below x 10, the check below kills it.
					if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
					{
						playerTorso.position.x -= scrollSpeed;
					}
					movement = true;
				}
				if (inputAdapter.isPressed(WindowInputHelper.UP))
				{
					if (playerTorso.position.y > 112)
					{
						playerTorso.position.y -= speed;
						movement = true;

						// When a vertical step is blocked, it is retried with a 1 px sideways
						// shift (left when going up, right when going down) so the player slides
						// along the obstacle; if still blocked, the position is restored.
						if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
						{
							playerTorso.position.y += speed;
							playerTorso.position.x -= speed / 2.0f;
							playerTorso.position.y -= speed;
							if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
							{
								playerTorso.position.x += speed / 2.0f;
								playerTorso.position.y += speed;
							}
						}
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.DOWN))
				{
					if (playerTorso.position.y < 268)
					{
						playerTorso.position.y += speed;
						movement = true;

						if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
						{
							playerTorso.position.y -= speed;
							playerTorso.position.x += speed / 2.0f;
							playerTorso.position.y += speed;
							if (engine.getObstacleHandler().isWithinObstacle(playerTorso.position, -1))
							{
								playerTorso.position.x -= speed / 2.0f;
								playerTorso.position.y -= speed;
							}
						}
					}
				}
			}

			// After zombie.objectDead, update returns before firing and leg placement.
			if (playerTorso.position.x < 10)
			{
				zombie.objectDead(playerTorso, engine);
				return;
			}

			if (movement)
			{
				playerLeg.animationRunnerVariables.setAnimation(AnimationEngine.LEG);
			}
			else
			{
				playerLeg.animationRunnerVariables.setAnimation(AnimationEngine.LEG_NO_ANIM);
			}


			//fire
			if (inPain == 0 && specialMove == 0 && immobile == 0)
			{
				// Right fire wins when both fire inputs are held.
				if (inputAdapter.isPressed(FIRE_RIGHT))
				{
					fireBullet(engine, true);
					fireCounter++;
				}
				else if (inputAdapter.isPressed(FIRE_LEFT))
				{
					fireBullet(engine, false);
					fireCounter++;
				}
				else
				{
					fireCounter = 0;
				}


				//reload
				if (inputAdapter.isPressedUnrepeated(FIRE_RELOAD))
				{
					if (ammoLeft > 0 && ammoLeft < currentWeapon.getAmmoClipSize())
					{
						ammoLeft = 0;
					}
				}
				else if (inputAdapter.isPressedUnrepeated(FIRE_MELEE) && meleeAttackMana >= MELEE_FRAMES_PER_POINT * 4 && ammoLeft != 0)
				{
					specialAttack(engine);
					meleeAttackMana -= MELEE_FRAMES_PER_POINT * 4;
				}
			}

			//clip change
			if (ammoLeft == 0)
			{
				// With an empty clip, this either counts down a running clip change or starts one.
				if (clipChangeCounter > 0)
				{
					clipChangeCounter--;
					if (clipChangeCounter == 0)
					{
						// A finished clip change refills the whole clip. Pistol shots
						// never consume it.
						refillAmmo();
						currentWeapon.setIdleAnimation(playerTorso);
					}
				}
				else
				{
					// A clip change starts only on a frame where fireCounter is a multiple of the
					// fire rate. After release fireCounter is 0, so it starts at once; while the
					// pistol is held (rate 8), it waits for counts 8, 16 and so on.
					if (fireCounter % currentWeapon.getFirerate() == 0)
					{
						clipChangeCounter = currentWeapon.getClipChangeTime();
						currentWeapon.setClipAnimation(playerTorso);
					}
				}
			}

			// During a special move the leg is hidden and not moved with the torso.
			if (specialMove > 0)
			{
				playerLeg.position.y = -500;
				return;
			}
			playerLeg.mirrored.x = playerTorso.mirrored.x;
			playerLeg.position.y = playerTorso.position.y;
			playerLeg.position.x = playerTorso.position.x - 1f;
			if (playerTorso.mirrored.x == -1)
			{
				playerLeg.position.x = playerTorso.position.x + 1f;
			}
		}

		/// <summary>
		/// Plays the two sword sounds in turn and locks the player for 24 frames with collision
		/// off; update restores collision and the idle pose when specialMove ends. It then calls
		/// smartBombArea with specialMoveBullet placed at the torso with energy 500.
		/// </summary>
		private void specialAttack(Engine engine)
		{
			meleeSound[meleeSoundCounter % 2].play(1, false);
			meleeSoundCounter++;
			playerTorso.animationRunnerVariables.setAnimation(AnimationEngine.SPECIAL_ATTACK);
			specialMove = SPECIAL_MOVE_TIME;
			immobile = SPECIAL_MOVE_TIME;
			playerTorso.collisionActive = false;
			specialMoveBullet.position.x = playerTorso.position.x;
			specialMoveBullet.position.y = playerTorso.position.y;
			specialMoveBullet.energy = 500;
			specialMoveBullet.extraInteger = Zombie.SPECIAL_ATTACK_EXTRA_INTEGER;

			engine.gameObjectManager.smartBombArea(GameObjectManager.MAIN_BULLET, specialMoveBullet.energy, specialMoveBullet, 0, playerTorso, false, this.zombie.getBackgroundPosition());
		}

		/// <summary>
		/// Skips the shot when the main-bullet group lacks room for a full burst; the caller still
		/// increments fireCounter. It fires only when fireCounter is a multiple of the fire rate,
		/// e.g. pistol rate 8 fires at counts 0, 8 and 16. Only non-pistol weapons spend ammo, and
		/// emptying one switches back to the pistol.
		/// </summary>
		private void fireBullet(Engine engine, bool toTheRight)
		{
			//no room for new bullet
			if (!engine.gameObjectManager.hasFreeSpots(GameObjectManager.MAIN_BULLET, currentWeapon.getNumBulletsPerBurst()))
			{
				return;
			}

			if (fireCounter % currentWeapon.getFirerate() == 0)
			{
				currentWeapon.setFireAnimation(playerTorso);
				currentWeapon.fire(playerTorso, mainBulletInit, engine, toTheRight, nullScript);
				fire.play(1, false);
				if (hasEquipedWeapon())
				{
					ammoLeft--;
					if (ammoLeft == 0)
					{
						setWeapon(pistolWeapon);
					}
				}
			}
		}

		public V2 getPosition()
		{
			return playerTorso.position;
		}

		public GameObject getPlayerObject()
		{
			return playerTorso;
		}

		/// <summary>
		/// Adds score times the current multiplier, e.g. 50 points with multiplierCounter 85 add 50
		/// * 3 = 150. It moves the caller's screenPosition up 24 px before passing it to the score
		/// display, so the caller's vector is changed.
		/// </summary>
		public void addScore(int score, V2 screenPosition, Zombie zombie)
		{
			this.score += (score * getMultiplier());
			screenPosition.y -= 24;
			zombie.addScoreDisplay(score, getMultiplier(), screenPosition);
		}

		/// <summary>
		/// Examples: counter 0 gives 1, 639 gives 16, and 640 (from setMaxMultiplier) gives 17,
		/// which is capped to 16.
		/// </summary>
		private int getMultiplier()
		{
			int multiplier = (multiplierCounter / Player.MULTIPLIER_COUNTER_FACTOR) + 1;

			if (multiplier > Player.MAX_MULTIPLIER)
			{
				return Player.MAX_MULTIPLIER;
			}

			return multiplier;
		}

		/// <summary>
		/// Uses the same formula without the cap, so it is true from counter 600 upward.
		/// </summary>
		public bool isMultiplierMax()
		{
			int multiplier = (multiplierCounter / Player.MULTIPLIER_COUNTER_FACTOR) + 1;
			return multiplier >= Player.MAX_MULTIPLIER;
		}

		/// <summary>
		/// Draws the HUD strip centred at x 240, the score below it, the energy skull, ammo pips,
		/// stamina pips, the coin count, and a blinking go sign once scrolling has finished. It
		/// also updates lastEnergyImage and goSignCounter.
		/// </summary>
		public void drawHud(Engine engine, Font font, V2 backgroundPosition)
		{
			//hud
			int hudOffset = MAX_MULTIPLIER + hudWholeImage.getHeight() / 2;
			//score
			scoreCIA.reset();
			scoreCIA.add(score);
			font.drawAnchoredText(240, hudOffset + hudWholeImage.getHeight() + FIRE_LEFT, scoreCIA, Font.CENTERED, Font.BLACK, Font.WHITE, 1, 2);
			//backgrounds
			hudWholeImage.draw(240, hudOffset, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);

			if (specialMove > 0)
			{
				lastEnergyImage.draw(240, hudOffset, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
			}
			else
			{
				//energy
				int heroEnergy = playerTorso.energy / 100;
				// Full energy shows only the whole strip drawn above; otherwise a skull overlay is
				// chosen. For example, energy 101 gives 1 and skull 2, energy 1 gives 0 and skull
				// 3, and energy below 0 gives skull 5.
				if (heroEnergy == defaultEnergy)
				{
					lastEnergyImage = hudWholeImage;
				} else
				{
					if (playerTorso.energy < 0)
					{
						hudSkulls[5].draw(240, hudOffset, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
						lastEnergyImage = hudSkulls[5];
					}
					else
					{
						hudSkulls[energyHudTab[heroEnergy]].draw(240, hudOffset, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
						lastEnergyImage = hudSkulls[energyHudTab[heroEnergy]];
					}
				}
			}

			//ammo left
			int startScoreX = 281 - hudWholeImage.getWidth() / 2;
			int startScoreY = hudOffset + 6 - hudWholeImage.getHeight() / 2;
			if (ammoLeft == 0)
			{
				// The reload icon switches between its two frames every 4 counts of
				// clipChangeCounter.
				int frame = (clipChangeCounter % 8) / 4;
				shotReload[frame].draw(startScoreX - 41 + 8, startScoreY, -shotReload[frame].getWidth() / 2, -4, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
			}
			else
			{
				// Ammo shows up to 12 pips, 3 px apart, drawn leftward: ammoLeft * 12 / clip size
				// with integer division, so a 30-round clip with 10 left shows 4.
				for (int i = 0; i < ammoLeft * FIRE_LEFT / currentWeapon.getAmmoClipSize(); i++)
				{
					int drawX = i * 3;
					pistolShot.draw(startScoreX - drawX, startScoreY, -4, -4, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
				}
			}

			//magic attack
			startScoreX += 26;
			// The loop compares an int to a float, so a partial pip counts: stamina 125 gives 4.17
			// and draws 5 pips.
			for (int i = 0; i < meleeAttackMana / MELEE_FRAMES_PER_POINT; i++)
			{
				int drawX = i * 3;
				meleeAttackManaImage.draw(startScoreX + drawX, startScoreY, -4, -4, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
			}

			//coins
			scoreCIA.reset();
			scoreCIA.add("$");
			scoreCIA.add(coins);
			font.drawAnchoredText(240, hudOffset + hudWholeImage.getHeight(), scoreCIA, Font.CENTERED, Font.BLACK, Font.WHITE, 1, 2);

			// The go sign appears once the background has scrolled to its end and the enemy check
			// is false. It shows on counts 41 to 119 of every 120 and is drawn twice with a 2 px
			// offset.
			if (backgroundPosition.x >= engine.getScene().getBackgroundSize().x - 480 && !engine.gameObjectManager.getRunningObjects(GameObjectManager.ENEMY).notEmptyAndCollidesWith(0))
			{
				goSignCounter++;
				if (goSignCounter % 120 > 40)
				{
					goSign.draw(442, 77, 0, 0, 0, 1, 1, 0.8f, 1, 1, 4, 0, 0, 0, false);
					goSign.draw(440, 75, 0, 0, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);
				}
			}
		}

		/// <summary>
		/// Returns false and changes nothing during a special move or after game over. Otherwise it
		/// costs 100 energy, resets the coin multiplier, starts pain and immobility, and turns
		/// collision off only while energy stays at or above 0.
		/// </summary>
		public bool hit(float enemyX)
		{
			if (specialMove > 0 || gameOver)
			{
				return false;
			}
			hitSoundEffect[hitSoundEffectCounter % 3].play(1, false);
			hitSoundEffectCounter++;
			playerTorso.energy -= 100;
			multiplierCounter = 0;
			if (playerTorso.energy >= 0)
			{
				playerTorso.collisionActive = false;
			}
			inPain = IN_PAIN_TIME;
			immobile = IMMOBILE_TIME;
			playerTorso.animationRunnerVariables.setAnimation(AnimationEngine.PAIN);
			return true;
		}

		/// <summary>
		/// Deactivates the torso and moves it off screen; gameOver then makes update and hit return
		/// early.
		/// </summary>
		public void dead()
		{
			playerTorso.active = false;
			playerTorso.position.x = -1000;
			gameOver = true;
		}

		/// <summary>
		/// The effect is chosen from the pickup's animation id; unknown ids do nothing.
		/// </summary>
		public void pickup(GameObject go)
		{
			int pu = go.animationRunnerVariables.animation;
			if (pu == Zombie.PICKUP_PISTOL_ANIM)
			{
				setWeapon(pistolWeapon);
			}
			else if (pu == Zombie.PICKUP_UZI_ANIM)
			{
				setWeapon(uziWeapon);
			}
			else if (pu == Zombie.PICKUP_SHOTGUN_ANIM)
			{
				setWeapon(shotgunWeapon);
			}
			else if (pu == Zombie.PICKUP_LARGE_HEALTH_ANIM)
			{
				// Large health restores full energy with the same +1 that init uses.
				playerTorso.energy = (defaultEnergy * 100) + 1;
			}
			else if (pu == Zombie.PICKUP_SMALL_HEALTH_ANIM)
			{
				// Small health adds one hit only below full, e.g. 101 becomes 201, while 201 is
				// left alone.
				if (playerTorso.energy < defaultEnergy * 100)
				{
					playerTorso.energy += 100;
				}
			}
			else if (pu == Zombie.PICKUP_COIN_ANIM)
			{
				playCoinSound();
				this.addCoins(1, go);
			}
			else if (pu == Zombie.PICKUP_COIN_SILVER_ANIM)
			{
				playCoinSound();
				this.addCoins(4, go);
			}
			else if (pu == Zombie.PICKUP_COIN_GOLD_ANIM)
			{
				playCoinSound();
				this.addCoins(10, go);
			}
			else if (pu == Zombie.PICKUP_AMMO_ANIM)
			{
				refillAmmo();
			}
		}

		/// <summary>
		/// Throttles the coin sound: after it plays, it stays silent for at least 5 frames plus a
		/// random term, counted down in update.
		/// </summary>
		private void playCoinSound()
		{
			if (coinSoundCooler == 0)
			{
				coinSound.play(1, false);
				coinSoundCooler = 5 + (int)(StaticHolder.math.random() * 5);
			}
		}

		/// <summary>
		/// Coins also feed the multiplier. Reaching 16 clamps the counter to 639, the last value
		/// that still gives 16; for example, a gold coin at 630 gives 640, which is clamped to 639.
		/// The display gets multiplier 0.
		/// </summary>
		private void addCoins(int num, GameObject go)
		{
			coins += num;
			multiplierCounter += num;
			if (getMultiplier() >= Player.MAX_MULTIPLIER)
			{
				multiplierCounter = Player.MAX_MULTIPLIER * Player.MULTIPLIER_COUNTER_FACTOR;
				multiplierCounter--;
			}
			tmp2.relative.value = go.relative.value;
			tmp2.position.init(go.position);
			tmp2.toScreenSpace(this.zombie.getBackgroundPosition());
			this.zombie.addScoreDisplay(num, 0, tmp2.position);
		}

		/// <summary>
		/// Cancels any running clip change, fills the new weapon's clip, shows its idle pose, and
		/// sets the main-bullet object limit to the weapon's on-screen maximum.
		/// </summary>
		public void setWeapon(Weapon weapon)
		{
			currentWeapon = weapon;
			clipChangeCounter = 0;
			refillAmmo();
			currentWeapon.setIdleAnimation(playerTorso);

			engine.gameObjectManager.setObjectLimit(GameObjectManager.MAIN_BULLET, currentWeapon.getMaxNumBulletsOnScreen());
		}

		public bool hasEquipedWeapon()
		{
			return currentWeapon != pistolWeapon;
		}

		/// <summary>
		/// Stores whole hits left, truncating toward zero: 201 gives 2, and -99 gives 0.
		/// </summary>
		public void setLastEnergy()
		{
			lastEnergy = playerTorso.energy / 100;
		}

		public void refillAmmo()
		{
			ammoLeft = currentWeapon.getAmmoClipSize();
		}

		/// <summary>
		/// Compares the stored lastEnergy, not the live torso energy, so the result reflects the
		/// last setLastEnergy call.
		/// </summary>
		public bool hasFullEnergy()
		{
			return lastEnergy == defaultEnergy;
		}

		public bool hasFullAmmo()
		{
			return ammoLeft == currentWeapon.getAmmoClipSize();
		}

		/// <summary>
		/// Sets exactly 100 per hit, without the +1 that init adds.
		/// </summary>
		public void setEnergy(int energy)
		{
			playerTorso.energy = energy * 100;
			setLastEnergy();
		}

		public void setMaxMultiplier()
		{
			multiplierCounter = Player.MAX_MULTIPLIER * Player.MULTIPLIER_COUNTER_FACTOR;
		}

		/// <summary>
		/// Example: energy 201 with num 1 makes lastEnergy 3 and energy 300.
		/// </summary>
		public void increaseEnergy(int num)
		{
			setLastEnergy();
			setEnergy(lastEnergy += num);
		}

		/// <summary>
		/// Each call multiplies the stamina refill rate by 1.5 (1.0, 1.5, 2.25); clearAtContinue
		/// and init with resetAll set it back to 1.0.
		/// </summary>
		public void increaseMeleeRecharge()
		{
			meleeRechargeCount *= 1.5f;
		}
	}
}
