/*
 * Controls the player's plane in a vertical shooter: spawning and lift-off, touch and directional
 * movement kept inside a 192 by 352 field, firing the current weapon and helper planes under a
 * bullet cap, and a two-stage smart bomb that flies and then detonates. init must run before
 * update, because update reads mainPlaneObject, which init obtains from the game object manager.
 * Each frame update advances the weapon, helpers and score pop-ups even when the plane is gone,
 * but reads input only while the managed plane object is live and still carries the id captured at
 * spawn. Score, lives, bombs and stars are counters that drawHud renders; pickups arrive through
 * pickup, and getNextPickupType cycles a fixed table.
 */
namespace com.alrania.games.twintigershark {
	using com.alrania.engine;
	using com.alrania.engine.adapters;
	using com.alrania.engine.font;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.input;
	using com.alrania.engine.script;
	using com.alrania.engine.util;

	public class Player {
		public const float BULLET_SPEED = 12.0f;
		/// <summary>
		/// Length of the lift-off phase in frames; the plane climbs 0.5 per frame while the timer
		/// is below this (about 90 units), and drawHud fades the stage banner over its last 60
		/// frames.
		/// </summary>
		private const int TIMER_SINCE_START_MAX = 180;
		private float SPEED = 2.0f;
		public const int PICKUP_WEAPON = 0;
		public const int PICKUP_SMART_BOMB = 1;
		public const int PICKUP_HELPER_PLANES = 2;
		public const int PICKUP_1UP = 3;
		/// <summary>
		/// The animation constants reuse values of the type constants (PICKUP_1UP and
		/// PICKUP_WEAPON_WIDE_ANIMATION are both 3); pickup compares against the animation values,
		/// while getNextPickupType returns type values, so the two sets are not interchangeable.
		/// </summary>
		public const int PICKUP_WEAPON_WIDE_ANIMATION = 3;
		public const int PICKUP_WEAPON_SPREAD_ANIMATION = 4;
		public const int PICKUP_WEAPON_POWER_ANIMATION = 5;
		public const int PICKUP_SMART_BOMB_ANIMATION = 2;
		public const int PICKUP_HELPER_PLANES_ANIMATION = 0;
		public const int PICKUP_1UP_ANIMATION = 6;
		public int fireButton = WindowInputHelper.FIRE_1;
		public int bombButton = WindowInputHelper.FIRE_3;
		private GameObject smartBomb;
		private GameObject smartBombToGoOff;
		private GameObject mainPlane;
		private CharacterIntArray scoreCIA = new CharacterIntArray(15);
		private ColoredCharacterIntArray scoreCCIA = new ColoredCharacterIntArray(30);
		/// <summary>
		/// Play-field size used for the spawn point and for clamping: x stays in [4, w-4] and y in
		/// [8, h-8].
		/// </summary>
		private int w = 192, h = 352;
		private Script script;
		private Engine engine;
		public GameObject mainPlaneObject;
		/// <summary>
		/// Frames left before a held fire button may shoot again; releasing the button resets it to
		/// 0 so a fresh press fires at once.
		/// </summary>
		private int autoFire;
		private int timerSinceStart;
		private bool canMove;
		private int mainPlaneObjectId;
		private Script smartBombScript;
		private TwinTigerShark twinTigerShark;
		/// <summary>
		/// Frames left in the blast phase, set to 120 by boomba; update applies area damage when
		/// the value is a multiple of 10.
		/// </summary>
		private int smartBombIsOn;
		/// <summary>
		/// Frames the launched bomb may still travel, 50 at launch; 0 means no bomb is in flight.
		/// </summary>
		private int smartBombIsOnItsWay;
		private GameObject smartBombBombObject;
		public int bombs;
		private Font font;
		private Font fontSmall;
		public int score;
		private int time;
		public int lives;
		private WeaponPower powerShot;
		private WeaponStraight straight;
		private WeaponSpread spread;
		private Weapon currentWeapon;
		private bool gotHiscore;
		private SoundAdapter mainShotSound;
		private SoundAdapter bomb;
		private SoundAdapter bombExplosion;
		/// <summary>
		/// Only the first 16 entries are set; entries 16 to 49 keep the default 0, which equals
		/// PICKUP_WEAPON, so the cycle hands out weapons for those slots.
		/// </summary>
		private int[] pickupTypeTab = new int[50];
		private int pickupTypeTabIndex;
		private HelperPlanes helperPlanes;
		private int cheat;
		private int cheat2;
		private Font font16h;
		private PointsView[] pointsViews = new PointsView[10];
		public int stars;
		public int stars2;
		private int defaultFireBUtton = WindowInputHelper.FIRE_1;
		private int defaultBombBUtton = WindowInputHelper.FIRE_3;
		/// <summary>
		/// thisPress holds this frame's finger movement and lastPress the previous touch point;
		/// touch records whether lastPress belongs to the current touch.
		/// </summary>
		private V2 thisPress = new V2();
		private V2 lastPress = new V2();
		private bool touch;

		public Player(Engine engine, TwinTigerShark twinTigerShark, Font font, Font fontSmall, Font font16h) {
			this.engine = engine;
			pickupTypeTab[0] = PICKUP_WEAPON;
			pickupTypeTab[1] = PICKUP_SMART_BOMB;
			pickupTypeTab[2] = PICKUP_WEAPON;
			pickupTypeTab[3] = PICKUP_WEAPON;
			pickupTypeTab[4] = PICKUP_SMART_BOMB;
			pickupTypeTab[5] = PICKUP_WEAPON;
			pickupTypeTab[6] = PICKUP_WEAPON;
			pickupTypeTab[7] = PICKUP_1UP;
			pickupTypeTab[8] = PICKUP_SMART_BOMB;
			pickupTypeTab[9] = PICKUP_WEAPON;
			pickupTypeTab[10] = PICKUP_SMART_BOMB;
			pickupTypeTab[11] = PICKUP_WEAPON;
			pickupTypeTab[12] = PICKUP_WEAPON;
			pickupTypeTab[13] = PICKUP_SMART_BOMB;
			pickupTypeTab[14] = PICKUP_WEAPON;
			pickupTypeTab[15] = PICKUP_WEAPON;
			mainShotSound = engine.soundEffectCollection.get("sounds/main_fire.wav");
			bomb = engine.soundEffectCollection.get("sounds/bomb.wav");
			bombExplosion = engine.soundEffectCollection.get("sounds/explosion_1b.wav");
			script = new Script();
			smartBombScript = engine.getScriptCollection().get("smart_bomb.txt");

			this.twinTigerShark = twinTigerShark;
			this.font = font;
			this.fontSmall = fontSmall;
			this.font16h = font16h;

			powerShot = new WeaponPower(engine);
			straight = new WeaponStraight(engine);
			spread = new WeaponSpread(engine);
			// Spread stays the weapon until init is called with clear set, which switches to
			// straight.
			currentWeapon = spread;
			helperPlanes = new HelperPlanes(engine, straight, twinTigerShark);

			smartBomb = new GameObject();
			smartBomb.setProperties(engine.getGameObjectPropertiesCollection().get("smart_bomb.g2d"));
			// Two objects from the same properties: smartBomb is the template for the thrown bomb,
			// smartBombToGoOff the template for the explosion pair and the source object passed to
			// smartBombArea.
			smartBombToGoOff = new GameObject();
			smartBombToGoOff.setProperties(engine.getGameObjectPropertiesCollection().get("smart_bomb.g2d"));

			mainPlane = new GameObject();
			mainPlane.setProperties(engine.getGameObjectPropertiesCollection().get("main_plane.g2d"));
			// The plane is positioned in screen coordinates, which is why the bomb launch adds the
			// background position to reach world coordinates.
			mainPlane.relative.value = RelativeType.SCREEN;

			for (int a = 0; a < pointsViews.Length; a++) {
				pointsViews[a] = new PointsView();
			}
			scoreCIA.setThousandSeparation(true);
		}

		/// <summary>
		/// clear starts a new game (3 bombs, 2 lives, straight weapon cleared, no helpers); liftOff
		/// plays the take-off animation and locks controls for TIMER_SINCE_START_MAX frames, while
		/// without it controls work at once and bombs refill to 3. Example: init(false, true, d)
		/// after a death keeps bombs and helpers.
		/// </summary>
		public void init(bool clear, bool liftOff, int difficulty) {
			stars = 0;
			stars2 = 0;
			mainPlane.position.x = w / 2;
			mainPlane.position.y = h - 32;
			mainPlane.z = 3;
			if (liftOff) {
				mainPlane.animationRunnerVariables.setAnimation(3);
			}
			// mainPlane is only a template; the manager returns the live instance, and its id is
			// saved so update can detect when that slot now holds a different object.
			mainPlaneObject = this.engine.gameObjectManager.addObject(GameObjectManager.MAIN, mainPlane, script);
			mainPlaneObjectId = mainPlaneObject.id;
			canMove = false;
			timerSinceStart = 0;
			if (!liftOff) {
				helperPlanes.clear();
				bombs = 3;
				canMove = true;
				timerSinceStart = TIMER_SINCE_START_MAX;
				pickupTypeTabIndex = 0;
			}
			if (clear) {
				bombs = 3;
				helperPlanes.clear();
				currentWeapon = straight;
				gotHiscore = false;
				currentWeapon.clear();
				lives = 2;
				pickupTypeTabIndex = 0;
			}
			// On normal difficulty a weapon at power 0, for instance after dead zeroed every
			// weapon, restarts at power 1.
			if (difficulty == TwinTigerShark.NORMAL && currentWeapon.getPower() == 0) {
				currentWeapon.addPower(1);
			}
			time = 0;
		}

		/// <summary>
		/// MAIN_BULLET holds player bullets. The cap is the weapon's on-screen maximum plus one
		/// burst budget per active helper plane, recomputed every frame because helpers and weapon
		/// can change.
		/// </summary>
		private void setNumBullets() {
			this.engine.gameObjectManager.setObjectLimit(GameObjectManager.MAIN_BULLET,
				currentWeapon.getMaxNumBulletsOnScreen() + helperPlanes.getNumActiveHelperPlanes() * helperPlanes.getMaxBurstOnScreen());
		}

		public void update(WindowInputHelper inputAdapter, bool defaultFireButtons) {
			time++;
			// The bullet cap is set before the weapon and helpers update or fire this frame.
			setNumBullets();

			helperPlanes.update();

			currentWeapon.update(mainPlaneObject, getBackgroundPosition());

			updatePointsViews();

			// A dead or inactive plane, or a slot reused by another object (changed id), skips all
			// movement, firing and bomb handling below.
			if (!mainPlaneObject.active || mainPlaneObject.dead || mainPlaneObjectId != mainPlaneObject.id) {
				return;
			}

			timerSinceStart++;
			if (timerSinceStart < TIMER_SINCE_START_MAX) {
				mainPlaneObject.position.y -= 0.5f;
			}
			if (timerSinceStart == TIMER_SINCE_START_MAX) {
				canMove = true;
			}

			// On the first frame of a touch only the point is recorded and the delta stays 0, so
			// the plane does not jump to the finger; later frames add the finger's movement, e.g.
			// (100,200) then (103,198) moves the plane by (3,-2).
			thisPress.x = 0;
			thisPress.y = 0;
			if (inputAdapter.isPressed(WindowInputHelper.SCREEN_TOUCH)) {
				if (touch) {
					thisPress.x = inputAdapter.getLastTouch().x - lastPress.x;
					thisPress.y = inputAdapter.getLastTouch().y - lastPress.y;
				}
				lastPress.x = inputAdapter.getLastTouch().x;
				lastPress.y = inputAdapter.getLastTouch().y;
				touch = true;
			} else {
				touch = false;
			}

			if (canMove) {
				if (touch) {
					mainPlaneObject.position.x += thisPress.x;
					mainPlaneObject.position.y += thisPress.y;
					// Banking frames are chosen only when the finger moves more than 3 units
					// sideways in one frame; with no touch the plane is set level, and the keys
					// below may bank it again in the same frame.
					if (thisPress.x < -3.0f) {
						mainPlaneObject.animationRunnerVariables.setAnimation(1);
					}
					if (thisPress.x > 3.0f) {
						mainPlaneObject.animationRunnerVariables.setAnimation(2);
					}
					if (mainPlaneObject.position.x < 4) {
						mainPlaneObject.position.x = 4;
					}
					if (mainPlaneObject.position.x > w - 4) {
						mainPlaneObject.position.x = w - 4;
					}
					if (mainPlaneObject.position.y < 8) {
						mainPlaneObject.position.y = 8;
					}
					if (mainPlaneObject.position.y > h - 8) {
						mainPlaneObject.position.y = h - 8;
					}
				} else {
					mainPlaneObject.animationRunnerVariables.setAnimation(0);
				}

				//note: direction
				if (inputAdapter.isPressed(WindowInputHelper.LEFT)) {
					// Keys move SPEED units per frame; the bank animation is set only when the
					// move was not stopped by the edge.
					mainPlaneObject.position.x -= SPEED;
					if (mainPlaneObject.position.x < 4) {
						mainPlaneObject.position.x = 4;
					} else {
						mainPlaneObject.animationRunnerVariables.setAnimation(1);
					}
				} else if (inputAdapter.isPressed(WindowInputHelper.RIGHT)) {
					mainPlaneObject.position.x += SPEED;
					if (mainPlaneObject.position.x > w - 4) {
						mainPlaneObject.position.x = w - 4;
					} else {
						mainPlaneObject.animationRunnerVariables.setAnimation(2);
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.UP)) {
					mainPlaneObject.position.y -= SPEED;
					if (mainPlaneObject.position.y < 8) {
						mainPlaneObject.position.y = 8;
					}
				} else if (inputAdapter.isPressed(WindowInputHelper.DOWN)) {
					mainPlaneObject.position.y += SPEED;
					if (mainPlaneObject.position.y > h - 8) {
						mainPlaneObject.position.y = h - 8;
					}
				}

				//note: fire
				bool fire = defaultFireButtons ? inputAdapter.isPressed(defaultFireBUtton) :
					inputAdapter.isPressed(fireButton);

				// On the WIIU platform firing is always on.
				fire |= twinTigerShark.platform == GameStart.WIIU;
				
				if (fire) {
					// A shot needs the cooldown at 0 and room for one burst plus one bullet per
					// helper; if room is short the cooldown stays 0 and the shot is retried next
					// frame.
					if (autoFire == 0) {
						if (hasFreeSpots()) {
							mainShotSound.play(1, false);

							autoFire = currentWeapon.getAutoFire();
							currentWeapon.fire(mainPlaneObject, twinTigerShark.getBackgroundPosition());
							helperPlanes.fire(getBackgroundPosition());
						}
					}
				} else {
					autoFire = 0;
				}
				if (autoFire > 0) {
					autoFire--;
				}

				if (smartBombIsOnItsWay > 0) {
					smartBombIsOnItsWay--;
					// A flying bomb detonates when its 50 frames run out or when its world y drops
					// below the background y plus 32.
					if (smartBombIsOnItsWay == 0 || smartBombBombObject.position.y < (twinTigerShark.getBackgroundPosition().y + 32.0f)) {
						boomba();
						smartBombIsOnItsWay = 0;
					}
				}

				// Debug keys with raw codes: 9 ends the stage, 10 adds power, and 7 cycles spread,
				// power shot, straight, then adds a helper plane.
				if (twinTigerShark.cheatOn) {
					if (inputAdapter.isPressedUnrepeated(9)) {
						twinTigerShark.stageOver(twinTigerShark.currentStage, this.engine);
					}

					if (inputAdapter.isPressedUnrepeated(10)) {
						currentWeapon.addPower(1);
					}

					if (inputAdapter.isPressedUnrepeated(7)) {
						cheat++;
						if (cheat == 1) {
							currentWeapon = spread;
						} else if (cheat == 2) {
							currentWeapon = powerShot;
						} else if (cheat == 3) {
							currentWeapon = straight;
						} else if (cheat == 4) {
							helperPlanes.add(mainPlaneObject);
							cheat = 0;
						}
					}
				}

				//note: smart bomb
				bool smartBomb = defaultFireButtons ? inputAdapter.isPressed(defaultBombBUtton) : inputAdapter.isPressed(bombButton);
				bool smartBombUnrepeated = defaultFireButtons ? inputAdapter.isPressedUnrepeated(defaultBombBUtton) :
					inputAdapter.isPressedUnrepeated(bombButton);
				// A launch needs the button held and freshly pressed, a bomb in stock, none in
				// flight, and the blast counter below 90, that is at least 30 frames after the
				// last detonation; releasing the button while a bomb flies detonates it early.
				if (smartBomb) {
					if (bombs > 0) {
						if (smartBombIsOnItsWay == 0) {
							if (smartBombIsOn < 90) { //wait a tic...
								if (smartBombUnrepeated) {
									doSmartBombOnItsWay();
								}
							}
						}
					}
				} else {
					if (smartBombIsOnItsWay > 0) {
						boomba();
						smartBombIsOnItsWay = 0;
					}
				}
				
				// With the counter starting at 120 and checked before decrementing, pulses land at
				// 120, 110, down to 10: twelve pairs of smartBombArea calls.
				if (smartBombIsOn > 0) {
					if (smartBombIsOn % 10 == 0) {
						this.engine.gameObjectManager.smartBombArea(0, 200, this.smartBombToGoOff, 0,
							this.mainPlaneObject, false, getBackgroundPosition());
						this.engine.gameObjectManager.smartBombArea(0, 100, this.smartBombToGoOff, 1,
							this.mainPlaneObject, false, getBackgroundPosition());
					}
					smartBombIsOn--;
				}
			}
		}

		/// <summary>
		/// Launches the bomb 32 units ahead of the plane in world coordinates and consumes one
		/// bomb; the returned live object is kept in smartBombBombObject, which update and boomba
		/// read.
		/// </summary>
		private void doSmartBombOnItsWay() {
			smartBomb.position.init(mainPlaneObject.position);
			smartBomb.position.x += twinTigerShark.getBackgroundPosition().x;
			smartBomb.position.y += twinTigerShark.getBackgroundPosition().y;
			smartBomb.position.y -= 32.0f;
			smartBomb.rotation = 0f;
			smartBomb.z = 2.5f;
			smartBomb.movement.angle = 90f;
			smartBomb.movement.speed = 6;
			smartBomb.animationRunnerVariables.animation = 1;
			smartBombBombObject = this.engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, smartBomb, script);

			smartBombIsOnItsWay = 50;
			bomb.play(1, false);
			bombs--;
		}

		/// <summary>
		/// Draws every pop-up that still has time left, faded by its remaining time over its
		/// starting time.
		/// </summary>
		private void drawPointViews() {
			for (int a = 0; a < pointsViews.Length; a++) {
				if (pointsViews[a].pointsViewTime > 0) {
					scoreCIA.reset();
					scoreCIA.add(pointsViews[a].pointsViewScore);
					fontSmall.drawAnchoredText((int) pointsViews[a].pointsViewPosition.x, (int) pointsViews[a].pointsViewPosition.y,
						scoreCIA, 0, Font.BLACK, Font.WHITE, pointsViews[a].pointsViewTime / pointsViews[a].pointsViewTimeMax, 2);
				}
			}
		}

		/// <summary>
		/// Each active pop-up rises 0.25 units and counts down once per frame, so a 60-frame pop-up
		/// drifts 15 units; a slot is free again when its time reaches 0.
		/// </summary>
		private void updatePointsViews() {
			for (int a = 0; a < pointsViews.Length; a++) {
				if (pointsViews[a].pointsViewTime > 0) {
					pointsViews[a].pointsViewTime--;
					pointsViews[a].pointsViewPosition.y -= 0.25f;
				}
			}
		}

		/// <summary>
		/// Asks for room for one weapon burst plus one bullet per active helper.
		/// </summary>
		private bool hasFreeSpots() {
			return this.engine.gameObjectManager.hasFreeSpots(GameObjectManager.MAIN_BULLET, currentWeapon.getNumBulletsPerBurst() + helperPlanes.getNumActiveHelperPlanes());
		}

		/// <summary>
		/// Spawns two explosion objects from one template, differing only in rotation, at the
		/// bomb's position, then starts the 120-frame blast phase and plays the explosion sound
		/// three times.
		/// </summary>
		private void boomba() {
			smartBombToGoOff.animationRunnerVariables.animation = 0;
			smartBombToGoOff.movement.speed = 0;
			smartBombToGoOff.position.init(smartBombBombObject.position);
			smartBombToGoOff.rotation = 0;
			this.engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, smartBombToGoOff, smartBombScript);
			smartBombToGoOff.rotation = 90;
			this.engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, smartBombToGoOff, smartBombScript);

			int tile = this.engine.getScene().getMap().getTileForWorldPosition(TwinTigerShark.LAYER_LAND1, smartBombBombObject.position.x,
				smartBombBombObject.position.y);
			// For land tile values up to 2 the bomb object is kept as a stopped, world-fixed
			// object drawn below others with animation 2.
			if (tile <= 2) {
				smartBombBombObject.z = -0.5f;
				smartBombBombObject.movement.speed = 0;
				smartBombBombObject.relative.setNew(RelativeType.WORLD, smartBombBombObject, twinTigerShark.getBackgroundPosition());
				smartBombBombObject.animationRunnerVariables.setAnimation(2);
			}
			smartBombIsOn = 120;
			bombExplosion.play(1, false);
			bombExplosion.play(1, false);
			bombExplosion.play(1, false);
		}

		public void drawHud() {
			// The stage banner shows during lift-off outside demo mode at full alpha, then fades:
			// at timer 150, a = 1 - 30/60 = 0.5.
			if (timerSinceStart < TIMER_SINCE_START_MAX && !twinTigerShark.demo) {
				float a = 1.0f;
				if (timerSinceStart > TIMER_SINCE_START_MAX - 60) {
					a = 1.0f - (float) (timerSinceStart - (TIMER_SINCE_START_MAX - 60)) / 60.0f;
					if (a < 0) {
						a = 0;
					}
				}

				scoreCCIA.reset();
				scoreCCIA.add("Stage ", Font.WHITE);
				scoreCCIA.add(twinTigerShark.currentLoop + 1, Font.YELLOW);
				scoreCCIA.add("-", Font.YELLOW);
				// Loop and stage are stored from 0 and shown from 1, e.g. loop 0, stage 2 reads
				// "Stage 1-3".
				scoreCCIA.add((twinTigerShark.currentStage + 1), Font.YELLOW);

				font16h.drawAnchoredText(96, 96, scoreCCIA, 1, Font.BLACK, a, 2);
			}

			drawPointViews();

			scoreCIA.reset();
			scoreCIA.add("1p");
			font.drawText(8, 8, scoreCIA, 1, Font.BLACK, Font.LIGHT_RED, 1);
			scoreCIA.reset();
			scoreCIA.add(score);
			font.drawAnchoredText(68, 16, scoreCIA, 1, Font.BLACK, Font.WHITE, 1, 1);
			scoreCIA.reset();
			scoreCIA.add("Hi Score");
			font.drawAnchoredText(138, 8, scoreCIA, 1, Font.BLACK, Font.ORANGE, 1, 0);
			scoreCIA.reset();
			scoreCIA.add(getHiscore());
			if (gotHiscore) {
				font.drawAnchoredText(186, 16, scoreCIA, 1, Font.RED, Font.WHITE, 1, 1);
			} else {
				font.drawAnchoredText(186, 16, scoreCIA, 1, Font.BLACK, Font.WHITE, 1, 1);
			}

			// Lives and bombs go through drawHudThing, which switches to symbol plus number above
			// 3.
			drawHudThing(scoreCIA, "{|", lives, 8, 336);
			drawHudThing(scoreCIA, "}", bombs, 160, 336);

			scoreCCIA.reset();
			scoreCCIA.addUnicodeCharacter(128, Font.YELLOW);
			scoreCCIA.add(" ", Font.WHITE);
			scoreCCIA.add(stars, Font.WHITE);
			font.drawText(64, 336, scoreCCIA, 1);

			scoreCCIA.reset();
			scoreCCIA.addUnicodeCharacter(126, Font.YELLOW);
			scoreCCIA.addUnicodeCharacter(127, Font.YELLOW);
			scoreCCIA.add(" ", Font.WHITE);
			scoreCCIA.add(stars2, Font.WHITE);
			font.drawText(112, 336, scoreCCIA, 1);
		}

		/// <summary>
		/// Shows the greater of the current score and the top table score for the current
		/// difficulty.
		/// </summary>
		private int getHiscore() {
			if (score >= twinTigerShark.hiscoreListHolder[twinTigerShark.currentDifficulty].getScore(0)) {
				return score;
			}
			return twinTigerShark.hiscoreListHolder[twinTigerShark.currentDifficulty].getScore(0);
		}

		/// <summary>
		/// Up to 3 the symbol is repeated value times; above that it shows symbol, space and
		/// number, e.g. 5 bombs gives "} 5"; callers pass scoreCIA, the array filled here.
		/// </summary>
		private void drawHudThing(CharacterIntArray cia, string symbol, int value, int x, int y) {
			scoreCIA.reset();
			if (value <= 3) {
				for (int a = 0; a < value; a++) {
					scoreCIA.add(symbol);
				}
			} else {
				scoreCIA.add(symbol);
				scoreCIA.add(" ");
				scoreCIA.add(value);
			}
			font.drawText(x, y, cia, 1);
		}

		private V2 getBackgroundPosition() {
			return twinTigerShark.getBackgroundPosition();
		}

		/// <summary>
		/// During playback the score still grows but the high score is not touched; the flag is set
		/// only when strictly above the top entry.
		/// </summary>
		public void addScore(int score) {
			this.score += score;
			if (!twinTigerShark.playBack) {
				if (this.score > twinTigerShark.hiscoreListHolder[twinTigerShark.currentDifficulty].getScore(0)) {
					twinTigerShark.hiscoreListHiscore = this.score;
					gotHiscore = true;
				}
			}
		}

		/// <summary>
		/// Dispatches on the pickup object's animation index; values with no match are ignored.
		/// </summary>
		public void pickup(int animation) {
			if (animation == PICKUP_WEAPON_WIDE_ANIMATION) {
				powerUpWeapon(straight);
			} else if (animation == PICKUP_WEAPON_SPREAD_ANIMATION) {
				powerUpWeapon(spread);
			} else if (animation == PICKUP_WEAPON_POWER_ANIMATION) {
				powerUpWeapon(powerShot);
			} else if (animation == PICKUP_SMART_BOMB_ANIMATION) {
				bombs++;
			} else if (animation == PICKUP_HELPER_PLANES_ANIMATION) {
				helperPlanes.add(mainPlaneObject);
			} else if (animation == PICKUP_1UP_ANIMATION) {
				lives++;
			}
		}

		/// <summary>
		/// Picking up the weapon already held raises its power, and at maximum power gives 5000
		/// points with a pop-up instead; a different weapon takes over, inheriting the current
		/// power when that is higher, e.g. spread at 3 then straight at 1 leaves straight at 3.
		/// </summary>
		private void powerUpWeapon(Weapon weapon) {
			//equal weapon -> power up
			if (currentWeapon == weapon) {
				if (!currentWeapon.addPower(1)) {
					//already at max -> 5000 points -> point view
					score += 5000;
					setPointsView(5000, mainPlaneObject.position);
				}
			} else //new weapon takes over the current power if that is higher
			{
				if (weapon.getPower() < currentWeapon.getPower()) {
					weapon.setPower(currentWeapon.getPower());
				}
				currentWeapon = weapon;
			}
		}

		public void setPointsView(int score, V2 position) {
			setPointsView(score, position, 60);
		}

		/// <summary>
		/// Uses the first free of the ten pop-up slots; when all are busy the pop-up is not shown.
		/// </summary>
		public void setPointsView(int score, V2 position, int time) {
			for (int a = 0; a < pointsViews.Length; a++) {
				if (pointsViews[a].pointsViewTime == 0) {
					pointsViews[a].pointsViewTime = time;
					pointsViews[a].pointsViewTimeMax = time;
					pointsViews[a].pointsViewScore = score;
					pointsViews[a].pointsViewPosition.x = position.x;
					pointsViews[a].pointsViewPosition.y = position.y;
					return;
				}
			}
		}

		/// <summary>
		/// Every weapon loses its power, not only the current one, so switching after a death gains
		/// nothing.
		/// </summary>
		public void dead() {
			lives--;
			straight.setPower(0);
			spread.setPower(0);
			powerShot.setPower(0);
		}

		public bool isGameOver() {
			// With 2 lives at start the third death takes lives to -1 and ends the game.
			return lives < 0;
		}

		public void clearScore() {
			score = 0;
		}

		/// <summary>
		/// Returns the entry at the index, then advances it, wrapping after entry 49 back to 0.
		/// </summary>
		public int getNextPickupType() {
			int get = pickupTypeTabIndex;
			pickupTypeTabIndex++;
			pickupTypeTabIndex %= pickupTypeTab.Length;
			return pickupTypeTab[get];
		}

		public void stageOver() {
			helperPlanes.setLeaving();
		}

		/// <summary>
		/// Always returns the player plane, whatever object is aiming.
		/// </summary>
		public GameObject getPlayerObjectForAim(GameObject gameObject) {
			return mainPlaneObject;
		}


		public bool isHiscore() {
			// Uses >= so a tie with the top score counts, while addScore needs a strictly higher
			// score.
			return score >= twinTigerShark.hiscoreListHolder[twinTigerShark.currentDifficulty].getScore(0);
		}

		/// <summary>
		/// Launches and detonates a bomb in the same call, at the launch point, still taking one
		/// from bombs.
		/// </summary>
		public void doBomb() {
			doSmartBombOnItsWay();
			smartBombIsOnItsWay = 0;
			boomba();
		}
	}
}
