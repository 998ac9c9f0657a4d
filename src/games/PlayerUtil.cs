/*
 * Runs one player's side-scrolling gameplay each tick: it places the player on re-entry, runs a
 * timed entry sequence, flashes the player while invulnerable, and handles dashing, walking,
 * jumping and firing, then moves the camera and applies pickups. The class has no fields, so all
 * player state lives in the PlayerVariables object passed to each method. makeMainEnterStage only
 * sets createMainSphere. The next update call turns that flag into a sphere drop and a countdown,
 * and the countdown ends in createAndAddMainCharacter. update then calls the canMove checks, the
 * edge clamp, checkPositioning and checkIfDrowned in a fixed order. checkIfHit is called per
 * collision, and the drawBar helpers build meter bars from characters of one font.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.util;
using com.alrania.engine.gameobject;
using com.alrania.engine.adapters;
namespace com.alrania.games
{
	/// <summary>
	/// Because the class keeps no state of its own, one instance can serve several players as long
	/// as each passes its own PlayerVariables.
	/// </summary>
	public class PlayerUtil
	{
		public PlayerUtil ()
		{
		}
		/// <summary>
		/// Writes a world x and the map's lowest standable y into pos, trying columns 32 units
		/// apart until the map gives something other than -1. For example, with startX 100 the
		/// first pass tries 100, 132 … 452, the second 36 … 484 and the third -28 … 516. pos is
		/// overwritten on every try, so on return it holds the first column with ground. startX is
		/// a by-value float, so the caller's field is unchanged.
		/// </summary>
		public void getXAndYForReentry(V2 backgroundPosition, float startX, Engine engine, V2 pos) {
			bool found = false;
			float nextStartX = startX;
			float scanEnd = startX + 352;
			while (!found) {
				// startX is an offset from backgroundPosition.x, so the map is queried at the
				// matching world x.
				float y = engine.getScene ().getMap ().getLowestStandableForXPosition (backgroundPosition.x + startX);
				pos.x = backgroundPosition.x + startX;
				pos.y = y;
				
				if (y == -1) {
					// After passing 352 units beyond the first try, it jumps back to 64 left of
					// the first try and scans on from there. Each later pass starts 64 further left
					// and ends 32 further right. If no column anywhere has ground, the
					// loop never ends.
					startX += 32;
					if (startX > scanEnd) {
						// Tomt fönster att respawna i. Prova lite till vänster
						nextStartX -= 64;
						scanEnd += 32;
						startX = nextStartX;
					}
				} else {
					found = true;
				}
					
			}			
		}
		
		/// <summary>
		/// Scrolls backgroundPosition to follow mainGubbe. Horizontally it only ever scrolls right,
		/// and only while the scene's cameraMove flag is set. It stops so that at most mapWidth
		/// minus screenWidth minus 8 is reached. Vertically it can go both ways, limited to the
		/// range 0 to mapHeight minus screenHeight.
		/// </summary>
		public void checkPositioning(Oscar oscar, GameObject mainGubbe, V2 backgroundPosition, Engine engine, float mainCharacterSpeed) {
			if (mainGubbe.position.x - backgroundPosition.x > 150 && engine.getScene ().globalEvents.cameraMove) {
				backgroundPosition.x += mainCharacterSpeed;
				// The 160 test uses the background already moved once. Example: speed 2 and a gap
				// of 170 give +2 (gap 168, still over 160) and +2 again, leaving a gap of 166.
				if (mainGubbe.position.x - backgroundPosition.x > 160 && engine.getScene ().globalEvents.cameraMove) {
					backgroundPosition.x += mainCharacterSpeed;
				}
				if (backgroundPosition.x > oscar.mapWidth - oscar.screenWidth - 8) {
					backgroundPosition.x = oscar.mapWidth - oscar.screenWidth - 8;
				}
			}
			if (mainGubbe.position.y - backgroundPosition.y > 150) {
				// Snaps rather than eases. A gap of 180 moves the background down 30, so the
				// character ends up exactly 150 below the top of the view.
				backgroundPosition.y += mainGubbe.position.y - backgroundPosition.y - 150;
				
				if (backgroundPosition.y > oscar.mapHeight - oscar.screenHeight) {
					backgroundPosition.y = oscar.mapHeight - oscar.screenHeight;
				}
			}
			// Upward scrolling uses the character's horizontal speed per tick, so it closes the
			// gap gradually instead of snapping like the downward case.
			if (mainGubbe.position.y - backgroundPosition.y < 64) {
				backgroundPosition.y -= mainCharacterSpeed;
				if (backgroundPosition.y < 0) {
					backgroundPosition.y = 0;
				}
			}
		}

		/// <summary>
		/// Only marks damage when an active mainGubbe falls more than 8 units past mapHeight. It
		/// removes 1000 energy and sets hit with the character itself as lastHitBy. It does not set
		/// dead or deactivate the object.
		/// </summary>
		public void checkIfDrowned(GameObject mainGubbe, Oscar oscar) {
			if (mainGubbe.active && mainGubbe.position.y > oscar.mapHeight + 8) {
				mainGubbe.energy -= 1000;
				mainGubbe.hit = true;
				mainGubbe.lastHitBy = mainGubbe;
			}
		}
		
		/// <summary>
		/// Resets the entry and death counters and drops the reference to the old mainGubbe. It
		/// schedules the entry sphere only while shieldPower is above zero, so with no shield left
		/// nothing spawns. An inactive player is left untouched.
		/// </summary>
		public void makeMainEnterStage(Engine engine, PlayerVariables variables) {
			
			if (!variables.active) {
				return;
			}
			
			variables.mainSphereCounter = 0;
			variables.dead = 0;
			
			variables.mainGubbe = null;
			
			if (variables.shieldPower > 0) {
				variables.createMainSphere = true;
			}
		}
		/// <summary>
		/// One tick for one player. The entry sphere and the three countdowns run first; everything
		/// after the isPlayer check needs a live mainGubbe. fire comes from the fire counter, and
		/// noMove comes from holding input 1. notInAir stays true only if no walk, jump, drop or
		/// noMove pose was chosen, and then animation 5 (firing) or 4 is set near the end.
		/// </summary>
		public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar, PlayerVariables playerVariables, BasePlayer basePlayer) {
			bool fire = false;
			
			bool noMove = false;
			bool notInAir = true;
			
			if (basePlayer.isPlayer (playerVariables.mainGubbe)) {
				playerVariables.mainPodCollection.update (playerVariables.mainGubbe);
			}
			
			// The sphere is placed at the re-entry ground point for startX and then moved 960
			// units above it. The counter is set to 180 (0x0B4), which drives the steps below.
			if (playerVariables.createMainSphere) {
				getXAndYForReentry(backgroundPosition, playerVariables.startX, engine, playerVariables.mainSphere.position);
				playerVariables.mainSphere.position.y = playerVariables.mainSphere.position.y - 960;
				engine.gameObjectManager.addObject(4, playerVariables.mainSphere, playerVariables.mainSphereScript);
				
				playerVariables.createMainSphere = false;
				playerVariables.mainSphereCounter = 0x0B4;
			}
			// Everything after this pauses while basePlayer reports death: the sphere countdown,
			// the flashing, the respawn timer and all input.
			if (basePlayer.isDead ()) {
				return;
			}
			
			// Example from 180: the two smartBomb calls with 200 (0xC8) happen on the 120th tick,
			// when the counter reaches 60 (0x3C). The character is created on the 180th tick, when
			// it reaches 0.
			if (playerVariables.mainSphereCounter > 0) {
				playerVariables.mainSphereCounter--;
				if (playerVariables.mainSphereCounter == 0x3C) {
					engine.gameObjectManager.smartBomb (0xC8, 0, null, false);
					engine.gameObjectManager.smartBomb (0xC8, 1, null, false);
				} else {
					// If a death countdown is still running when this counter hits 0, no character
					// is created here; the dead branch below decides instead.
					if (playerVariables.mainSphereCounter == 0 && playerVariables.dead == 0) {
						if (basePlayer.isPlayer (playerVariables.mainGubbe)) {
							// The old object is deactivated before the new one is added, so it is
							// not left active alongside its replacement.
							playerVariables.mainGubbe.active = false;
						}
						
						createAndAddMainCharacter (engine, backgroundPosition, playerVariables);
						
						// Each spawn grants 180 ticks during which checkIfHit ignores lethal
						// objects.
						playerVariables.undeadFlashingCounter = 0x0B4;
						playerVariables.fireCounter = 0;
						basePlayer.playerWasCreated ();
					}
				}
			}
			
			if (playerVariables.undeadFlashingCounter > 0) {
				playerVariables.undeadFlashingCounter--;
				if (basePlayer.isPlayer (playerVariables.mainGubbe)) {
					if (playerVariables.undeadFlashingCounter == 0) {
						playerVariables.mainGubbe.alpha = 1f;
					} else {
						// Alpha is reset to 1 and then halved on even counts, so the player
						// alternates between 1 and 0.5 each tick and finishes at 1 when the
						// counter reaches 0.
						playerVariables.mainGubbe.alpha = 1f;
						if (playerVariables.undeadFlashingCounter % 2 == 0) {
							playerVariables.mainGubbe.alpha = 0.5f;
						}
					}
				}
			}
			
			// dead is a respawn countdown. When it reaches 0, a player with shield left respawns
			// and loses firepower, dash, ability, secondary weapon and pods. A player with no
			// shield left has their score submitted, gameOver set, and the tick ends before any
			// movement.
			if (playerVariables.dead > 0) {
				playerVariables.dead--;
				if (playerVariables.dead == 0) {
					if (playerVariables.shieldPower > 0) {
						if (basePlayer.isPlayer (playerVariables.mainGubbe)) {
							playerVariables.mainGubbe.active = false;
						}
						playerVariables.mainPodCollection.clear ();
						createAndAddMainCharacter (engine, backgroundPosition, playerVariables);
						playerVariables.undeadFlashingCounter = 0x0B4;
						playerVariables.firePower = 0;
						playerVariables.dash = 0;
						playerVariables.fireCounter = 0;
						playerVariables.abilityType = 0;
						playerVariables.currentSecondaryWeapon = -1;
						basePlayer.playerWasCreated ();
					} else {
						// addToHiscore receives 1 for stage 13 and 0 for every other stage.
						int TIME_SCENERY=0;
						if(oscar.stage == 13){
							TIME_SCENERY=1;
						}
						oscar.addToHiscore(playerVariables.playerNumber, playerVariables.score, engine, TIME_SCENERY);
		
						playerVariables.gameOver = true;
						
						return;
					}
				}
			}
			// Decremented on every tick that gets this far, with no floor at zero.
			playerVariables.lastFiredSecondaryWeaponCounter--;
			
			// Input, movement and firing below run only for a mainGubbe that basePlayer accepts
			// and that is not flagged dead. checkIfHit sets that flag on a lethal hit.
			if (!basePlayer.isPlayer (playerVariables.mainGubbe) || playerVariables.mainGubbe.dead) {
				return;
			}
			
			// A dash lasts 30 ticks at 3 units per tick in dashDir, with gravity off for its whole
			// length. Animation 8 is set on the first tick, while dash is still 30, and gravity
			// returns on the tick dash reaches 0. A blocked step is skipped, but the count still
			// runs down.
			if (playerVariables.dash > 0) {
				if (playerVariables.dash == 30) {
					playerVariables.mainGubbe.animationRunnerVariables.setAnimation (8);
				}
				playerVariables.dash--;
				float dashSpeed = 3 * playerVariables.dashDir;
				
				// && binds tighter than ||, so this reads as a rightward dash that canMoveRight
				// allows, or a leftward dash that canMoveLeft allows.
				if (playerVariables.dashDir == 1 && canMoveRight(dashSpeed, backgroundPosition, oscar, engine, playerVariables) || playerVariables.dashDir == -1 && canMoveLeft(dashSpeed, backgroundPosition, oscar, engine, playerVariables)) {
					playerVariables.mainGubbe.position.x += dashSpeed;
				}
				playerVariables.mainGubbe.gravityRunner.active = false;
				if (playerVariables.dash == 0) {
					playerVariables.mainGubbe.gravityRunner.active = true;
				}
			}
			
			if (playerVariables.dash == 0) 
			{
				// A fresh press of input 5 or 8 refills fireCounter, so one tap keeps fire true
				// for FIRECOUNTER_MAX ticks. During a dash this block is skipped, and fire stays
				// false.
				if (inputAdapter.isPressedUnrepeated(5) || inputAdapter.isPressedUnrepeated (8)) {
					playerVariables.fireCounter = playerVariables.FIRECOUNTER_MAX;
				}
				if (playerVariables.fireCounter > 0) {
					playerVariables.fireCounter--;
					fire = true;
				} else {
					fire = false;
				}
				// Holding input 1 stops walking but still lets the direction keys flip facing. It
				// also selects the drop or standing poses further down.
				if (inputAdapter.isPressed(1)) {
					noMove = true;
				}
			}
			
			// Input 3 faces right and walks by mainCharacterSpeed when canMoveRight allows. A
			// second fresh press while lastRightPressTimer is still nonzero, within the next 14
			// ticks, starts a 30-tick dash, but only with abilityType 2. Input 2 mirrors this to
			// the left, and input 3 wins when both are held.
			if (inputAdapter.isPressed(3) && playerVariables.dash == 0) {
				playerVariables.mainGubbe.mirrored.x = 1;
				if (inputAdapter.isPressedUnrepeated(3)) {
					if (playerVariables.lastRightPressTimer != 0 && playerVariables.abilityType == 2) {
						playerVariables.dash = 30;
						playerVariables.dashDir = 1;
					}
					playerVariables.lastRightPressTimer = 15;
				}
				
				
				if (!noMove) {
					
					// While moving, animation 6 is set when firing. Otherwise animation 0 is set
					// only when standing, so an airborne, non-firing walk keeps its current
					// animation.
					if (canMoveRight(playerVariables.mainCharacterSpeed, backgroundPosition, oscar, engine, playerVariables)) {
						playerVariables.mainGubbe.position.x += playerVariables.mainCharacterSpeed;
					}
					notInAir = false;
					if (fire) {
						playerVariables.mainGubbe.animationRunnerVariables.setAnimationKeepFrame (6, 0, 0);
					} else {
						if (playerVariables.mainGubbe.gravityRunner.isStanding ()) {
							playerVariables.mainGubbe.animationRunnerVariables.setAnimationKeepFrame (0, 0, 6);
						}
					}
				}
			} else if (inputAdapter.isPressed(2) && playerVariables.dash == 0) {
				playerVariables.mainGubbe.mirrored.x = -1;
				if (inputAdapter.isPressedUnrepeated(2)) {
					if (playerVariables.lastLeftPressTimer != 0 && playerVariables.abilityType == 2) {
						playerVariables.dash = 30;
						playerVariables.dashDir = -1;
					}
					playerVariables.lastLeftPressTimer = 15;
				}
				
				if (!noMove) {						
					
					if (canMoveLeft(playerVariables.mainCharacterSpeed, backgroundPosition, oscar, engine, playerVariables)) {
						playerVariables.mainGubbe.position.x -= playerVariables.mainCharacterSpeed;
					}
					notInAir = false;
					if (fire) {
						playerVariables.mainGubbe.animationRunnerVariables.setAnimationKeepFrame (6, 0, 0);
					} else {
						if (playerVariables.mainGubbe.gravityRunner.isStanding ()) {
							playerVariables.mainGubbe.animationRunnerVariables.setAnimationKeepFrame (0, 0, 6);
						}
					}
					
				}
			}
			
			// Both timers count down only on ticks that reach this point, so the double-tap window
			// pauses while the player is absent.
			if (playerVariables.lastRightPressTimer > 0) {
				playerVariables.lastRightPressTimer--;
			}
			if (playerVariables.lastLeftPressTimer > 0) {
				playerVariables.lastLeftPressTimer--;
			}
			// With no dash running, holding input 1 while standing turns a fresh press of input 4
			// into a drop. Without that press, the animation is 7 when firing and 3 otherwise. In
			// every other case input 4 jumps, using jumpPowerValues[1] for abilityType 1 and [0]
			// for any other.
			if (playerVariables.dash == 0) {
				if (noMove && playerVariables.mainGubbe.gravityRunner.isStanding ()) {
					if (inputAdapter.isPressedUnrepeated(4)) {
						playerVariables.mainGubbe.gravityRunner.drop (playerVariables.mainGubbe, 8, false);
						notInAir = false;
					} else {
						if (fire) {
							playerVariables.mainGubbe.animationRunnerVariables.setAnimation (7, 0);
							notInAir = false;
						} else {
							playerVariables.mainGubbe.animationRunnerVariables.setAnimationStartOrAtEnd (3, 1, 7);
							notInAir = false;
						}
					}
				} else {
					if (inputAdapter.isPressed(4)) {
						// jumpIsOk is cleared as soon as input 4 is held. It comes back only on a
						// tick where input 4 is up and the player is standing, so holding the
						// button gives one ground jump. While airborne, initiateJump is called on
						// every held tick whatever jumpIsOk is.
						if (playerVariables.mainGubbe.gravityRunner.isStanding() == false|| playerVariables.mainGubbe.gravityRunner.isStanding() && playerVariables.jumpIsOk) {
							playerVariables.mainGubbe.gravityRunner.initiateJump (playerVariables.mainGubbe, playerVariables.jumpPowerValues[(playerVariables.abilityType == 1?1:0)],false);
							notInAir = false;
						}
						playerVariables.jumpIsOk = false;
						
						if (fire) {
							playerVariables.mainGubbe.animationRunnerVariables.setAnimation (6, 0, 6);
						}
					} else {
						if (playerVariables.mainGubbe.gravityRunner.isStanding ()) {
							playerVariables.jumpIsOk = true;
						}
						// stopJump is called on every tick that input 4 is up, not just on
						// release.
						playerVariables.mainGubbe.gravityRunner.stopJump (playerVariables.mainGubbe);
					}
				}
			}
			// After movement, the player is held inside the view. Past one camera width right of
			// the background, they are put exactly on that edge unless oscar.skipRightEdgeCheck is
			// set. Left of backgroundPosition.x, they are put on the left edge.
			if (rightEdgeCheck(backgroundPosition, oscar, engine, playerVariables)) {
				playerVariables.mainGubbe.position.x = backgroundPosition.x + engine.getScene ().getCameraSize ().x;
			}
			if (playerVariables.mainGubbe.position.x - backgroundPosition.x < 0) {
				playerVariables.mainGubbe.position.x = backgroundPosition.x;
			}
			if (notInAir && playerVariables.dash == 0) {
				if (fire) {
					playerVariables.mainGubbe.animationRunnerVariables.setAnimation (5, 0);
				} else {
					playerVariables.mainGubbe.animationRunnerVariables.setAnimation (4, 0);
				}
			}
			// Pods follow fire each tick: they fire in the facing direction, or are told to stop,
			// which always happens during a dash.
			if (fire) {
				playerVariables.mainPodCollection.fire (playerVariables.mainGubbe.mirrored.x);
			} else {
				playerVariables.mainPodCollection.stopFire ();
			}
			// The camera and drown checks run last, so they use this tick's final position.
			checkPositioning (oscar, playerVariables.mainGubbe, backgroundPosition, engine, playerVariables.mainCharacterSpeed);

			checkIfDrowned(playerVariables.mainGubbe, oscar);
		}

		/// <summary>
		/// Refuses at or past the left edge of the view. Otherwise it probes the map speed units to
		/// the left, and a tile property of 4 blocks the move. When standing, the probe point is 8
		/// units higher.
		/// </summary>
		private bool canMoveLeft(float speed, V2 backgroundPosition, Oscar oscar, Engine engine, PlayerVariables playerVariables) {
			if (playerVariables.mainGubbe.position.x - backgroundPosition.x <= 0) {
				return false;
			}
			float x = playerVariables.mainGubbe.position.x - speed;
			float y = playerVariables.mainGubbe.position.y;
			if (playerVariables.mainGubbe.gravityRunner.isStanding()) {
				y -= 8;
			}
			int prop = engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, y, 4);
			return !(prop == 4);
		}

		/// <summary>
		/// Uses the same probe as canMoveLeft but to the right. It refuses only once the player is
		/// already beyond the right edge of the view, not when at it.
		/// </summary>
		private bool canMoveRight(float speed, V2 backgroundPosition, Oscar oscar, Engine engine, PlayerVariables playerVariables) {
			bool rightEdgeCheck = this.rightEdgeCheck(backgroundPosition, oscar, engine, playerVariables);
			if (rightEdgeCheck)	{
				return false;
			}

			float x = playerVariables.mainGubbe.position.x + speed;
			float y = playerVariables.mainGubbe.position.y;
			if (playerVariables.mainGubbe.gravityRunner.isStanding()) {
				y -= 8;
			}
			int prop = engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, y, 4);
			return !(prop == 4);
		}

		/// <summary>
		/// True when mainGubbe is more than one camera width right of backgroundPosition.x. Setting
		/// oscar.skipRightEdgeCheck disables both this limit in canMoveRight and the clamp in
		/// update.
		/// </summary>
		public bool rightEdgeCheck(V2 backgroundPosition, Oscar oscar, Engine engine, PlayerVariables playerVariables) {
			if (!oscar.skipRightEdgeCheck && (playerVariables.mainGubbe.position.x - backgroundPosition.x > engine.getScene ().getCameraSize ().x)) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Draws character b at x and b+1 at x+8, then a bar from x+10 whose characters start at
		/// b+2. For example, x 0 and b 10 draw 10 at 0 and 11 at 8, then drawBar at 10 with base
		/// 12.
		/// </summary>
		public void drawBarWithStart(Engine engine, int x, int y, int b, int pow, int max) {
			engine.getFontCollection ().getFont ("font_specials.png").drawCharacter (x, y, b, 0);
			x += 8;
			engine.getFontCollection ().getFont ("font_specials.png").drawCharacter (x, y, b + 1, 0);
			x += 2;
			drawBar (engine, x, y, b + 2, pow, max);
		}

		/// <summary>
		/// Draws cap b, then max cells 16 units wide using characters from b+1, then cap b+5 after
		/// the last cell. Example: max 3, pow 1, x 0 puts caps at 0 and 56 and cells at 8, 24 and
		/// 40, with only the first cell filled. With max 0, only the two caps are drawn.
		/// </summary>
		public void drawBar(Engine engine, int x, int y, int b, int pow, int max) {
			engine.getFontCollection ().getFont ("font_specials.png").drawCharacter(x, y, b, 0);
			x += 8;
			for (int i = 1; i < max + 1; i++) {
				drawBarPoint(engine, x, y, b + 1, pow, i);
				x += 16;
			}
			engine.getFontCollection ().getFont ("font_specials.png").drawCharacter (x, y, b + 5, 0);
		}

		/// <summary>
		/// Each cell is two 8-wide characters: b and b+1 when pow is at least place, otherwise b+2
		/// and b+3.
		/// </summary>
		private void drawBarPoint(Engine engine, int x, int y, int b, int pow, int place) {
			if (pow >= place) {
				engine.getFontCollection ().getFont ("font_specials.png").drawCharacter(x, y, b, 0);
				engine.getFontCollection ().getFont ("font_specials.png").drawCharacter (x + 8, y, b + 1, 0);
			} else {
				engine.getFontCollection ().getFont ("font_specials.png").drawCharacter(x, y, b + 2, 0);
				engine.getFontCollection ().getFont ("font_specials.png").drawCharacter (x + 8, y, b + 3, 0);
			}
		}

		/// <summary>
		/// Resolves the player touching gameObject. Object types 0 and 1 are lethal. They return
		/// true without effect while invulnerable or while the dead countdown runs; otherwise they
		/// set mainGubbe.dead and return false. Pickups play a sound, add the object's score,
		/// deactivate it and return true. A hostage opens a dialog and returns false, as does
		/// anything unmatched.
		/// </summary>
		public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject, SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound, PlayerVariables playerVariables) {
			
			if (gameObject.objectType == 1) {
				if (playerVariables.undeadFlashingCounter > 0 || playerVariables.dead > 0) {
					return true;
				}
				playerVariables.mainGubbe.dead = true;
				return false;
			
			} else if (gameObject.objectType == 0) {
				if (playerVariables.undeadFlashingCounter > 0 || playerVariables.dead > 0) {
					return true;
				}
				playerVariables.mainGubbe.dead = true;
				return false;
			} else if ("pickups.g2d".Equals(gameObject.propertiesName)) {
				pickupSound.play(50, false);
				playerVariables.score += gameObject.score;
				gameObject.active = false;
				if (gameObject.animationRunnerVariables.animation == 0) {
					if (playerVariables.firePower < playerVariables.MAX_FIRE_POWER) {
						playerVariables.firePower++;
						oscar.eventTextHandler.activate(engine, 0, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
				}
				
				if (gameObject.animationRunnerVariables.animation == 1) {
					if (playerVariables.currentSecondaryWeapon == 0) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 4, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.currentSecondaryWeapon = 0;
				}

				if (gameObject.animationRunnerVariables.animation == 3) {
					if (playerVariables.currentSecondaryWeapon == 1) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 9, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.currentSecondaryWeapon = 1;
				}

				if (gameObject.animationRunnerVariables.animation == 4) {
					if (playerVariables.currentSecondaryWeapon == 2) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 10, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.currentSecondaryWeapon = 2;
				}

				if (gameObject.animationRunnerVariables.animation == 5) {
					if (playerVariables.currentSecondaryWeapon == 3) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 8, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.currentSecondaryWeapon = 3;
				}

				if (gameObject.animationRunnerVariables.animation == 2) {
					if (playerVariables.abilityType == 1) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 3, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.abilityType = 1;
				}
				if (gameObject.animationRunnerVariables.animation == 8) {
					if (playerVariables.abilityType == 2) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 2, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
					playerVariables.abilityType = 2;
				}
				if (gameObject.animationRunnerVariables.animation == 6) {
					if (playerVariables.mainPodCollection.numberOfActivePods() == 1) {
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						playerVariables.mainPodCollection.addMainPod(engine, playerVariables.mainGubbe);
						oscar.eventTextHandler.activate(engine, 5, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
				}

				if (gameObject.animationRunnerVariables.animation == 7) {
					// Incrementing before clamping means a pickup at MAX_SHIELD_POWER overshoots
					// by one, is pulled back, and pays the bonus.
					playerVariables.shieldPower++;
					if (playerVariables.shieldPower > playerVariables.MAX_SHIELD_POWER) {
						playerVariables.shieldPower = playerVariables.MAX_SHIELD_POWER;
						playerVariables.score += 1000;
						oscar.eventTextHandler.activate(engine, 1, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					} else {
						oscar.eventTextHandler.activate(engine, 7, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
					}
				}
				// Places the smartBomb object at screen position 176, 96 in screen-relative mode.
				// It then calls smartBomb with 400 twice, first with argument 0 and mainGubbe,
				// then with argument 1 and null.
				if (gameObject.animationRunnerVariables.animation == 9) {
					playerVariables.smartBomb.position.x = 176;
					playerVariables.smartBomb.position.y = 96;
					playerVariables.smartBomb.relative.value = RelativeType.SCREEN;
					engine.gameObjectManager.addObject(4, playerVariables.smartBomb, playerVariables.mainGubbeScript);
					engine.gameObjectManager.smartBomb(400, 0, playerVariables.mainGubbe, false);
					engine.gameObjectManager.smartBomb(400, 1, null, false);
					oscar.eventTextHandler.activate(engine, 11, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
				}
				// Adds 5000 on top of the object's own score, with no event text.
				if (gameObject.animationRunnerVariables.animation == 10) {
					playerVariables.score += 5000;
				}
				return true;
			} else if ("star_pickup.g2d".Equals(gameObject.propertiesName)) {
				pickupStarSound.play(50, false);
				playerVariables.score += gameObject.score;
				gameObject.active = false;
				oscar.starCollected();
				oscar.eventTextHandler.activate(engine, 12, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
				
				return true;
				
			} else if ("star_gold_pickup.g2d".Equals(gameObject.propertiesName)) {
				pickupStarSound.play(50, false);
				playerVariables.score += gameObject.score;
				gameObject.active = false;
				oscar.goldStarCollected();
				oscar.eventTextHandler.activate(engine, 13, getPlayerX(oscar, playerVariables), getPlayerY(oscar, playerVariables));
				
				return true;
				
			} else if ("hostage.g2d".Equals(gameObject.propertiesName)) {
				captiveSound.play(50, false);
				// An extraInteger of 666 opens ending_bad_hostage. Any other value is used
				// directly as an index into hostageDialogs.
				if(gameObject.extraInteger == 666) {
					engine.windowCollection.showWindow("ending_bad_hostage", false);
				} else {
					engine.windowCollection.showWindow (playerVariables.hostageDialogs[gameObject.extraInteger], false);
				}
				return false;
				
			}
			return false;
		}

		/// <summary>
		/// Event text is placed in view coordinates: the player's offset from
		/// oscar.backgroundPosition, 32 units above the character.
		/// </summary>
		private float getPlayerY(Oscar oscar, PlayerVariables playerVariables) {
			return playerVariables.mainGubbe.position.y - oscar.backgroundPosition.y - 32;
		}

		private float getPlayerX(Oscar oscar, PlayerVariables playerVariables) {
			return playerVariables.mainGubbe.position.x - oscar.backgroundPosition.x;
		}

		/// <summary>
		/// Starts a new game's stats. Shield always starts full. A trial game also starts with full
		/// firepower and secondary weapon 0, while a normal game starts with 0 firepower and no
		/// weapon (-1). The dead and entry counters are reset separately by makeMainEnterStage.
		/// </summary>
		public void clear(PlayerVariables playerVariables) 	{
			playerVariables.score = 0;
			playerVariables.abilityType = 0;
			playerVariables.gameOver = false;
			playerVariables.mainPodCollection.clear ();
			if (StaticHolder.resources.isTrialGame("game")) {
				playerVariables.shieldPower = playerVariables.MAX_SHIELD_POWER;
				playerVariables.firePower = playerVariables.MAX_FIRE_POWER;
				playerVariables.currentSecondaryWeapon = 0;
			} else {
				playerVariables.shieldPower = playerVariables.MAX_SHIELD_POWER;
				playerVariables.firePower = 0;
				playerVariables.currentSecondaryWeapon = -1;
			}
		}
		
		/// <summary>
		/// The mainCharacter template gets mainProp, faces right and is positioned by
		/// getXAndYForReentry. The object returned by addObject, not the template, is stored as
		/// mainGubbe and used from then on. Pods are then rebuilt around it.
		/// </summary>
		public void createAndAddMainCharacter(Engine engine, V2 backgroundPosition, PlayerVariables playerVariables) {
			if (!playerVariables.active) {
				return;
			}
			playerVariables.mainCharacter.setProperties (playerVariables.mainProp);		

			playerVariables.mainCharacter.mirrored.x = 1;

			getXAndYForReentry(backgroundPosition, playerVariables.startX, engine, playerVariables.mainCharacter.position);
			playerVariables.mainGubbe = engine.gameObjectManager.addObject (2, playerVariables.mainCharacter, playerVariables.mainGubbeScript);

			playerVariables.mainGubbe.animationRunnerVariables.animation = 4;
			playerVariables.mainPodCollection.reCreate (engine, playerVariables.mainGubbe);
		}
	}
}
