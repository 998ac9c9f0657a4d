/*
 * Drives the controllable character in a room-based platformer. The constructor and each respawn
 * create a body, a sword and a shield as separate engine objects that share one Script. update,
 * called once per frame, turns input into movement, jumps and sword throws, then scrolls and
 * clamps the background position and places the sword and shield around the body. Coming within 8
 * units of a scene edge starts a fade with this object as listener, and transitionInDone then has
 * Rooms switch rooms and recreates all three objects. Hits, energy, coins, shield and sword
 * elements and the double-jump ability are fed in from outside and drawn as HUD text.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
namespace com.alrania.games.kng
{
	public class Player : TransitionListener
	{
		/// <summary>
		/// Ability id that activateAbility accepts to turn on double jumping.
		/// </summary>
		public const int DOUBLE_JUMP = 0;
		/// <summary>
		/// canMoveUp probes the tile this far above position.y to find ceilings.
		/// </summary>
		private float playerHeight = 21f;
		/// <summary>
		/// Horizontal units per frame; the same value goes to the tile probes, so a step is taken
		/// only if its destination is free.
		/// </summary>
		private float mainSpeed = 1.5f;
		/// <summary>
		/// Set when a jump starts and cleared when the jump button is released, so releasing while
		/// airborne calls stopJump once.
		/// </summary>
		private bool jumpIsOn;
		/// <summary>
		/// Edge detector for the jump button: jumps start only on a press not held the previous
		/// frame. restartPlayer sets it true, so a button held through respawn does not jump at
		/// once.
		/// </summary>
		private bool lastFrameJumpPressed;
		/// <summary>
		/// -1 while the sword rests at the body's side; otherwise counts frames since the throw,
		/// advanced in updateSwordPos until the current swing's update returns true.
		/// </summary>
		private int swordInSwing = -1;
		public PlayerElementHandling playerElementHandling = new PlayerElementHandling();
		private GameObjectProperties mainProperties;
		private GameObject mainObjectInit;
		private GameObject mainObject;
		private Script script = new Script();
		private int energy = 3;
		private int maxEnergy = 3;
		private Rooms rooms;
		private GameObject shieldObjectInit;
		private GameObject shieldObject;
		private GameObject swordObjectInit;
		private GameObject swordObject;
		private bool gameOver;
		/// <summary>
		/// Button code forced as held during knockback; gotHit sets 2 or 3, which update reads as
		/// left and right.
		/// </summary>
		private int moveWhenHitDir = 2;
		/// <summary>
		/// mirrored.x forced during knockback, so the body keeps facing where it faced when hit
		/// while being pushed back.
		/// </summary>
		private int moveWhenHitDirMirror;
		/// <summary>
		/// Frames of knockback left after a hit (45); while positive, real input is replaced and
		/// gotHit ignores further hits.
		/// </summary>
		public int playerHitNonMoveCounter;
		/// <summary>
		/// Frames of blinking after a hit (90), outlasting the knockback; when it reaches zero the
		/// body's energy, dead, hit and collision flags are reset.
		/// </summary>
		private int playerHitUndeadCounter;
		private string[] coinAnim = new string[]
		{
			"T",
			"U",
			"V",
			"W"
		};
		/// <summary>
		/// Fractional frame index for the coin icon; +0.2 per drawCoins call, so each of the four
		/// frames shows for about five calls.
		/// </summary>
		private float coinAnimIndex;
		/// <summary>
		/// Reused by each drawCoins call: reset, then filled with the coin count.
		/// </summary>
		private CharacterIntArray coinCharacterArray = new CharacterIntArray(3);
		private int coins;
		private bool doubleJump;
		private int doubleJumpCounter;
		/// <summary>
		/// Background position handed to Rooms on a room change and clamped afterwards.
		/// </summary>
		private V2 bkgPos;
		/// <summary>
		/// The body template is placed 64 right of the background's x at y 160, facing right
		/// (mirrored.x -1, as when walking right). The body must be spawned before the shield and
		/// sword, because both read its position.
		/// </summary>
		public Player(Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection, V2 backgroundPosition, Rooms rooms, V2 bkgPos)
		{
			this.rooms = rooms;
			this.bkgPos = bkgPos;
			this.mainProperties = gameObjectPropertiesCollection.get("main.g2d");
			this.mainObjectInit = new GameObject();
			this.mainObjectInit.setProperties(this.mainProperties);
			this.mainObjectInit.position.x = backgroundPosition.x + 64f;
			this.mainObjectInit.position.y = 160f;
			this.mainObjectInit.mirrored.x = -1f;
			// mainObjectInit is kept as the template passed again on every respawn and room
			// change.
			this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
			this.shieldObjectInit = new GameObject();
			this.shieldObjectInit.setProperties(gameObjectPropertiesCollection.get("main_shield.g2d"));
			this.createNewShield(engine);
			this.swordObjectInit = new GameObject();
			this.swordObjectInit.setProperties(gameObjectPropertiesCollection.get("main_sword.g2d"));
			this.createNewSword(engine);
		}
		public V2 getPosition(V2 cameraPosition)
		{
			return this.mainObject.getPositionsInWorldSpace(cameraPosition);
		}
		public V2 getPositionInScreenSpace(V2 cameraPosition)
		{
			return this.mainObject.getScreenSpacePosition(cameraPosition);
		}
		/// <summary>
		/// Resets counters, coins and energy and spawns a new body, sword and shield 100 right of
		/// bkgX; maxEnergy and doubleJump keep their values. lastFrameJumpPressed is set true so a
		/// held jump button does not fire on the first frame.
		/// </summary>
		public void restartPlayer(Engine engine, float bkgX)
		{
			this.gameOver = false;
			this.playerHitNonMoveCounter = 0;
			this.playerHitUndeadCounter = 0;
			this.coins = 0;
			this.energy = 3;
			this.lastFrameJumpPressed = true;
			this.mainObjectInit.position.x = bkgX + 100f;
			this.mainObjectInit.position.y = 160f;
			this.mainObjectInit.mirrored.x = -1f;
			this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
			this.createNewSword(engine);
			this.createNewShield(engine);
		}
		/// <summary>
		/// Spawns the shield from its template, gives it the idle animation of the current shield
		/// element and snaps it beside the body.
		/// </summary>
		private void createNewShield(Engine engine)
		{
			this.shieldObject = engine.gameObjectManager.addObject(2, this.shieldObjectInit, this.script);
			this.shieldObject.animationRunnerVariables.setAnimation(this.playerElementHandling.getShieldIdleAnimation());
			this.updateShieldPos(engine);
		}
		/// <summary>
		/// Spawns a resting sword with collisions off, places it at the body's side and lets the
		/// current swing set it up; used at spawn, on room change and by swordDead.
		/// </summary>
		private void createNewSword(Engine engine)
		{
			this.swordInSwing = -1;
			this.swordObject = engine.gameObjectManager.addObject(3, this.swordObjectInit, this.script);
			this.swordObject.autoClipCounter = 0;
			this.swordObject.simpleBackgroundCollisionAction = false;
			this.swordObject.collisionActive = false;
			this.updateSwordPos(engine);
			this.playerElementHandling.getCurrentSwing().init(engine, this.swordObject, this.mainObject);
		}
		/// <summary>
		/// Frame step, in order: knockback and blink timers, horizontal step, sword throw, jump,
		/// ground animation, edge transitions, camera follow and clamp, then sword and shield
		/// placement. It returns early once the game is over or when an edge transition starts,
		/// skipping camera and attachment updates for that frame.
		/// </summary>
		public void update(WindowInputHelper inputAdapters, V2 backgroundPosition, Engine engine, FadeBlackTransition fadeToBlack)
		{
			if (this.gameOver)
			{
				return;
			}
			// During knockback the real input is wiped and replaced by the hit direction plus
			// button 4, which the jump code below reads; on the last frame only the wipe happens.
			if (this.playerHitNonMoveCounter > 0)
			{
				inputAdapters.clearGamePlayButtons();
				this.playerHitNonMoveCounter--;
				if (this.playerHitNonMoveCounter > 0)
				{
					inputAdapters.setButtonPressed(this.moveWhenHitDir, true);
					inputAdapters.setButtonPressed(4, true);
				}
			}
			// Blink: alpha is 0.2 on even remaining counts and 1 otherwise, so the body flickers
			// every other frame; at zero it is revived with energy 10 and collision back on.
			if (this.playerHitUndeadCounter > 0)
			{
				this.mainObject.alpha = 1f;
				this.playerHitUndeadCounter--;
				if (this.playerHitUndeadCounter > 0)
				{
					if (this.playerHitUndeadCounter % 2 == 0)
					{
						this.mainObject.alpha = 0.2f;
					}
				}
				else
				{
					this.mainObject.energy = 10;
					this.mainObject.dead = false;
					this.mainObject.hit = false;
					this.mainObject.collisionActive = true;
				}
			}
			// flag records whether a horizontal step was taken; x keeps the start position so the
			// step can be undone during a swing.
			bool flag = false;
			float x = this.mainObject.position.x;
			// Left wins when both directions are held.
			if (inputAdapters.isPressed(2) && this.canMoveLeft(this.mainSpeed, backgroundPosition, engine, this.mainObject))
			{
				this.mainObject.position.x -= this.mainSpeed;
				this.mainObject.mirrored.x = 1f;
				flag = true;
			}
			else
			{
				if (inputAdapters.isPressed(3) && this.canMoveRight(this.mainSpeed, backgroundPosition, engine, this.mainObject))
				{
					this.mainObject.position.x += this.mainSpeed;
					this.mainObject.mirrored.x = -1f;
					flag = true;
				}
			}
			// A throw starts only from rest (swordInSwing < 0) on a fresh press, and switches the
			// body to animation 3.
			if (inputAdapters.isPressedUnrepeated(5))
			{
				if (this.swordInSwing < 0)
				{
					this.swordInSwing = 0;
					this.playerElementHandling.getCurrentSwing().throwSword(engine, this.swordObject, this.mainObject);
					this.mainObject.animationRunnerVariables.setAnimation(3);
				}
			}
			if (inputAdapters.isPressed(4))
			{
				// Holding button 1 with jump calls drop instead of jumping.
				if (inputAdapters.isPressed(1))
				{
					this.mainObject.gravityRunner.drop(this.mainObject, 8f, true);
				}
				else
				{
					// A ground jump needs a fresh press; otherwise one extra airborne jump is
					// allowed when doubleJump is on, counted by doubleJumpCounter and reset on
					// landing.
					if (this.mainObject.gravityRunner.isStanding() && !this.lastFrameJumpPressed)
					{
						this.jumpIsOn = true;
						this.mainObject.gravityRunner.initiateJump(this.mainObject, 5f, false);
					}
					else
					{
						if (!this.lastFrameJumpPressed && this.doubleJump && this.doubleJumpCounter == 0)
						{
							this.doubleJumpCounter++;
							this.jumpIsOn = true;
							this.mainObject.gravityRunner.initiateJump(this.mainObject, 5f, true);
						}
					}
				}
				this.lastFrameJumpPressed = true;
			}
			else
			{
				// Release ends a jump in progress: stopJump only while airborne, and jumpIsOn
				// clears either way.
				if (this.jumpIsOn)
				{
					if (!this.mainObject.gravityRunner.isStanding())
					{
						this.mainObject.gravityRunner.stopJump(this.mainObject);
					}
					this.jumpIsOn = false;
				}
				this.lastFrameJumpPressed = false;
			}
			// On the ground, walking sets animation 2 and standing sets 0 unless a swing animation
			// runs; a step taken mid-swing is undone by restoring x, so the body stands still
			// while swinging.
			if (this.mainObject.gravityRunner.isStanding())
			{
				this.doubleJumpCounter = 0;
				if (flag)
				{
					if (this.playerHitNonMoveCounter == 0)
					{
						if (!this.isSwingAnimGoing())
						{
							this.mainObject.animationRunnerVariables.setAnimation(2);
						}
						else
						{
							this.mainObject.position.x = x;
						}
					}
				}
				else
				{
					if (!this.isSwingAnimGoing())
					{
						this.mainObject.animationRunnerVariables.setAnimation(0);
					}
				}
			}
			// Overrides the mirror set by the forced step above, keeping the facing fixed during
			// knockback.
			if (this.playerHitNonMoveCounter > 0)
			{
				this.mainObject.mirrored.x = this.moveWhenHitDirMirror;
			}
			// Head probe: a blocking tile above cancels upward motion.
			if (!this.canMoveUp(engine, this.mainObject))
			{
				this.mainObject.gravityRunner.cancelJump(this.mainObject);
			}
			// Each edge test starts the same fade of 5 with this as listener; transitionInDone
			// repeats the four tests in the same order to pick the exit.
			if (this.mainObject.position.x >= engine.getScene().getBackgroundSize().x - 8f)
			{
				engine.transitionManager.startTransition(fadeToBlack, 5, this);
				return;
			}
			if (this.mainObject.position.x <= 8f)
			{
				engine.transitionManager.startTransition(fadeToBlack, 5, this);
				return;
			}
			if (this.mainObject.position.y <= 8f)
			{
				engine.transitionManager.startTransition(fadeToBlack, 5, this);
				return;
			}
			if (this.mainObject.position.y >= engine.getScene().getBackgroundSize().y - 8f)
			{
				engine.transitionManager.startTransition(fadeToBlack, 5, this);
				return;
			}
			// The background scrolls just enough to keep the player between 146 and 206
			// horizontally and between 66 and 126 vertically relative to it. Example: player x 500
			// with background x 280 gives 220 > 206, so background x becomes 294.
			if (engine.getScene().globalEvents.cameraMove)
			{
				if (this.mainObject.position.x - backgroundPosition.x > 206f)
				{
					backgroundPosition.x += this.mainObject.position.x - backgroundPosition.x - 206f;
				}
				else
				{
					if (this.mainObject.position.x - backgroundPosition.x < 146f)
					{
						backgroundPosition.x += this.mainObject.position.x - backgroundPosition.x - 146f;
					}
				}
				if (this.mainObject.position.y - backgroundPosition.y > 126f)
				{
					backgroundPosition.y += this.mainObject.position.y - backgroundPosition.y - 126f;
				}
				else
				{
					if (this.mainObject.position.y - backgroundPosition.y < 66f)
					{
						backgroundPosition.y += this.mainObject.position.y - backgroundPosition.y - 66f;
					}
				}
			}
			this.makeSureBkgPosIsNotOutsideMap(backgroundPosition, engine.getScene().getBackgroundSize());
			this.updateShieldPos(engine);
			this.updateSwordPos(engine);
		}
		/// <summary>
		/// Shield z is 0.03 above the body's, on the facing side: 10 out and 10 up when standing,
		/// 12 out and 18 up in the air with rotation 70, negated when facing right.
		/// </summary>
		private void updateShieldPos(Engine engine)
		{
			this.shieldObject.z = this.mainObject.z + 0.03f;
			if (this.mainObject.mirrored.x == 1f)
			{
				this.shieldObject.mirrored.x = 1f;
				if (this.mainObject.gravityRunner.isStanding())
				{
					this.shieldObject.position.x = this.mainObject.position.x - 10f;
					this.shieldObject.rotation = 0f;
					this.shieldObject.position.y = this.mainObject.position.y - 10f;
					return;
				}
				this.shieldObject.position.x = this.mainObject.position.x - 12f;
				this.shieldObject.rotation = 70f;
				this.shieldObject.position.y = this.mainObject.position.y - 18f;
				return;
			}
			else
			{
				this.shieldObject.mirrored.x = -1f;
				if (this.mainObject.gravityRunner.isStanding())
				{
					this.shieldObject.position.x = this.mainObject.position.x + 10f;
					this.shieldObject.rotation = 0f;
					this.shieldObject.position.y = this.mainObject.position.y - 10f;
					return;
				}
				this.shieldObject.position.x = this.mainObject.position.x + 12f;
				this.shieldObject.rotation = -70f;
				this.shieldObject.position.y = this.mainObject.position.y - 18f;
				return;
			}
		}
		/// <summary>
		/// At rest the sword sits 12 behind the body and 6 up, with z below it. During a swing its
		/// z goes above the body and the count advances each call until the swing reports done.
		/// From the fourth call after a throw its background collision action is on; only
		/// createNewSword turns it off again.
		/// </summary>
		private void updateSwordPos(Engine engine)
		{
			if (this.swordInSwing > 2)
			{
				this.swordObject.simpleBackgroundCollisionAction = true;
			}
			if (this.swordInSwing < 0)
			{
				this.swordObject.z = this.mainObject.z - 0.03f;
				this.swordObject.position.y = this.mainObject.position.y - 6f;
				if (this.mainObject.mirrored.x == 1f)
				{
					this.swordObject.mirrored.x = 1f;
					this.swordObject.position.x = this.mainObject.position.x + 12f;
				}
				else
				{
					this.swordObject.mirrored.x = -1f;
					this.swordObject.position.x = this.mainObject.position.x - 12f;
				}
			}
			else
			{
				this.swordObject.z = this.mainObject.z + 0.03f;
				this.swordInSwing++;
				this.swordInSwing = (this.playerElementHandling.getCurrentSwing().update(engine, this.swordObject, this.mainObject) ? -1 : this.swordInSwing);
			}
		}
		/// <summary>
		/// The first ten frames of a swing (counts 0 to 9) count as the body's swing animation.
		/// </summary>
		private bool isSwingAnimGoing()
		{
			return this.swordInSwing >= 0 && this.swordInSwing < 10;
		}
		/// <summary>
		/// Clamps to [0, size - 352] horizontally and [0, size - 192] vertically; the upper bound
		/// is applied first, so a background smaller than 352 or 192 ends at 0.
		/// </summary>
		private void makeSureBkgPosIsNotOutsideMap(V2 backgroundPosition, V2 backgroundSize)
		{
			if (backgroundPosition.x > backgroundSize.x - 352f)
			{
				backgroundPosition.x = backgroundSize.x - 352f;
			}
			if (backgroundPosition.x < 0f)
			{
				backgroundPosition.x = 0f;
			}
			if (backgroundPosition.y > backgroundSize.y - 192f)
			{
				backgroundPosition.y = backgroundSize.y - 192f;
			}
			if (backgroundPosition.y < 0f)
			{
				backgroundPosition.y = 0f;
			}
		}
		/// <summary>
		/// Probes the standing layer at the head (y minus playerHeight); a result of 4 blocks.
		/// </summary>
		public bool canMoveUp(Engine engine, GameObject mainGubbe)
		{
			float x = mainGubbe.position.x;
			float num = mainGubbe.position.y - this.playerHeight;
			int tilePropertyForStandingLayerWithWorldPosition = engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, num, 4);
			return tilePropertyForStandingLayerWithWorldPosition != 4;
		}
		/// <summary>
		/// Probes the tile at the destination x; when standing, the probe is lifted 8 off the feet
		/// line. A result of 4 blocks.
		/// </summary>
		public bool canMoveLeft(float speed, V2 backgroundPosition, Engine engine, GameObject mainGubbe)
		{
			float num = mainGubbe.position.x - speed;
			float num2 = mainGubbe.position.y;
			if (mainGubbe.gravityRunner.isStanding())
			{
				num2 -= 8f;
			}
			int tilePropertyForStandingLayerWithWorldPosition = engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(num, num2, 4);
			return tilePropertyForStandingLayerWithWorldPosition != 4;
		}
		/// <summary>
		/// Same probe as canMoveLeft, at x plus speed.
		/// </summary>
		public bool canMoveRight(float speed, V2 backgroundPosition, Engine engine, GameObject mainGubbe)
		{
			float num = mainGubbe.position.x + speed;
			float num2 = mainGubbe.position.y;
			if (mainGubbe.gravityRunner.isStanding())
			{
				num2 -= 8f;
			}
			int tilePropertyForStandingLayerWithWorldPosition = engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(num, num2, 4);
			return tilePropertyForStandingLayerWithWorldPosition != 4;
		}
		/// <summary>
		/// Re-runs update's edge tests in the same order and tells Rooms which exit was used (3
		/// right, 2 left, 0 top, 1 bottom), passing the old body and the template. It then spawns a
		/// new body, sword and shield from the template. If no test matches, no room change
		/// happens; bkgPos is clamped to the scene either way.
		/// </summary>
		public void transitionInDone(Transition transition, Engine engine)
		{
			if (this.mainObject.position.x >= engine.getScene().getBackgroundSize().x - 8f)
			{
				this.rooms.walkedOutTheDoor(engine, 3, this.bkgPos, this.mainObject, this.mainObjectInit, this.script);
				this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
				this.createNewSword(engine);
				this.createNewShield(engine);
			}
			else
			{
				if (this.mainObject.position.x <= 8f)
				{
					this.rooms.walkedOutTheDoor(engine, 2, this.bkgPos, this.mainObject, this.mainObjectInit, this.script);
					this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
					this.createNewSword(engine);
					this.createNewShield(engine);
				}
				else
				{
					if (this.mainObject.position.y <= 8f)
					{
						this.rooms.walkedOutTheDoor(engine, 0, this.bkgPos, this.mainObject, this.mainObjectInit, this.script);
						this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
						this.createNewSword(engine);
						this.createNewShield(engine);
					}
					else
					{
						if (this.mainObject.position.y >= engine.getScene().getBackgroundSize().y - 8f)
						{
							this.rooms.walkedOutTheDoor(engine, 1, this.bkgPos, this.mainObject, this.mainObjectInit, this.script);
							this.mainObject = engine.gameObjectManager.addObject(2, this.mainObjectInit, this.script);
							this.createNewSword(engine);
							this.createNewShield(engine);
						}
					}
				}
			}
			this.makeSureBkgPosIsNotOutsideMap(this.bkgPos, engine.getScene().getBackgroundSize());
		}
		/// <summary>
		/// A fresh resting sword also resets the swing count to -1.
		/// </summary>
		public void swordDead(Engine engine)
		{
			this.createNewSword(engine);
		}
		/// <summary>
		/// HUD at (48,172): glyph X, then one 8-wide slot per maxEnergy, Y when filled and Z when
		/// empty; with energy 2 of 3 this draws X Y Y Z.
		/// </summary>
		public void drawEnergy(Engine engine, float alpha)
		{
			Font font = engine.getFontCollection().getFont("font_specials.png");
			int num = 48;
			int num2 = 172;
			font.drawText(num, num2, "X", 1, alpha);
			num += 8;
			for (int i = 1; i <= this.maxEnergy; i++)
			{
				if (this.energy >= i)
				{
					font.drawText(num, num2, "Y", 1, alpha);
				}
				else
				{
					font.drawText(num, num2, "Z", 1, alpha);
				}
				num += 8;
			}
		}
		/// <summary>
		/// Ignored during knockback. Energy drops first, so from 3 the player survives three hits
		/// and the fourth triggers game over: body and sword deactivated and the game_over window
		/// shown.
		/// </summary>
		public void gotHit(Engine e)
		{
			if (this.playerHitNonMoveCounter > 0)
			{
				return;
			}
			this.energy--;
			if (this.energy < 0)
			{
				this.energy = 0;
				this.gameOver = true;
				this.mainObject.active = false;
				this.swordObject.active = false;
				e.windowCollection.showWindow("game_over", true);
				return;
			}
			// Knockback goes against the facing: facing right (mirrored -1) forces button 2 and
			// keeps mirror -1.
			this.playerHitNonMoveCounter = 45;
			this.playerHitUndeadCounter = 90;
			this.moveWhenHitDir = 3;
			this.moveWhenHitDirMirror = 1;
			if (this.mainObject.mirrored.x == -1f)
			{
				this.moveWhenHitDir = 2;
				this.moveWhenHitDirMirror = -1;
			}
		}
		/// <summary>
		/// HUD at (16,172): the animated coin glyph, then the count 12 further right in the regular
		/// font. Each call advances the animation, so its speed follows the draw rate.
		/// </summary>
		public void drawCoins(Engine engine, float alpha)
		{
			Font font = engine.getFontCollection().getFont("font_specials.png");
			Font font2 = engine.getFontCollection().getFont("font.png");
			int num = 16;
			int num2 = 172;
			font.drawText(num, num2, this.coinAnim[(int)this.coinAnimIndex % 4], 1, alpha);
			num += 12;
			this.coinCharacterArray.reset();
			this.coinCharacterArray.add(this.coins);
			font2.drawText(num, num2, this.coinCharacterArray, 1, alpha);
			this.coinAnimIndex += 0.2f;
		}
		/// <summary>
		/// Only the count changes; drawCoins shows it on the next draw.
		/// </summary>
		public void coinColected(Engine e)
		{
			this.coins++;
		}
		/// <summary>
		/// The idle animation is reapplied at once so the shield shows the new element.
		/// </summary>
		public void setShield(int animation)
		{
			this.playerElementHandling.setShieldElement(animation);
			this.shieldObject.animationRunnerVariables.setAnimation(this.playerElementHandling.getShieldIdleAnimation());
		}
		/// <summary>
		/// init for the new swing runs only while the sword is at rest.
		/// </summary>
		public void setSword(int animation, Engine e)
		{
			this.playerElementHandling.setSwordElement(animation);
			if (this.swordInSwing < 0)
			{
				this.playerElementHandling.getCurrentSwing().init(e, this.swordObject, this.mainObject);
			}
		}
		/// <summary>
		/// Only DOUBLE_JUMP (0) is handled; other ids do nothing.
		/// </summary>
		public void activateAbility(int ability)
		{
			if (ability == 0)
			{
				this.doubleJump = true;
				return;
			}
		}
	}
}
