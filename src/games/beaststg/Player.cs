/*
 * Drives the player's ship: it spawns the ship object, moves it from directional input each frame,
 * fires through the current ship type, triggers smart bombs and keeps score, lives, bombs, pearls
 * and shot power. setWingMates and setBackgroundPosition must be called before init, because init
 * uses both to place the wingmates, and update also uses the wingmates unchecked. update runs once
 * per frame and counts down the entry, invulnerability, bomb and fire timers; draw renders the HUD
 * corners and pop-up texts. Other code reports pickups, points and deaths through pickup, addScore
 * and playerDeadIsItGameOver, and the last may call init again to respawn.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.games.beaststg.missions;
using com.alrania.games.beaststg.wingmates;
using com.alrania.engine.input;
using com.alrania.engine.font;
using com.alrania.engine.background;
using com.alrania.engine.script;
using com.alrania.games.beaststg.states;

namespace com.alrania.games.beaststg
{
	public class Player
	{
		public const int PLAYER_ANIMATION_IDLE = 0;
		public const int PLAYER_ANIMATION_LEFT = 1;
		public const int PLAYER_ANIMATION_RIGHT = 2;
		public const int PLAYER_ANIMATION_UP = 3;
		
		/// <summary>
		/// Both axes move 2 pixels per frame, and so does the entry, so n entry frames cover 2n
		/// pixels; this matches the 2n start offset that init adds.
		/// </summary>
		private const float SPEED = 2.0f;
		private const float ENTER_SPEED = 2.0f;
		
		/// <summary>
		/// Shot level passed to the ship type's fire. Each power pickup raises it by one until it
		/// reaches 15, as checked by isMaxPower.
		/// </summary>
		private int mainShotPower;
		
		private int playAreaWidth;
		
		public int fireButton = 4;
		public int bombButton = 5;
		
		private PointsDiffInterpolator pointsDiffInterpolator = new PointsDiffInterpolator();
		
		private Engine engine;
		public GameObject mainProps = new GameObject();
		public GameObject mainObject = new GameObject();
		private int pressCounter;
		
		private CharacterIntArray cia = new CharacterIntArray (15);
		private ColoredCharacterIntArray ccia = new ColoredCharacterIntArray (15);
		
		private int score;
		private SoundAdapter mainShot;
		/// <summary>
		/// Frames of entry still to run; update skips input while this and the position check allow
		/// it.
		/// </summary>
		private int entering;
		/// <summary>
		/// Frames of invulnerability left; update blinks the ship while this is above zero.
		/// </summary>
		private int undeadly;
		
		private Font font;
		
		public PlayerTypeBlue playerTypeBlue;
		public PlayerTypeRed playerTypeRed;
		private PlayerType playerType;
		
		public int pearls;
		/// <summary>
		/// Pearl multiplier shown beside the pearl count. clearPearls sets it to 1 and each bonus-X
		/// pickup raises it by one.
		/// </summary>
		public int pearlX;
		
		public int ship;
		
		public int lives;
		public int bombs;
		
		public GameObject smartBombInit = new GameObject ();
		private int bombRunning;
		
		private MissionManager missionManager;
		private WingMates wingmates;
		private Image2D[] missionStatus = new Image2D[3];
		private const int MISSION_STATUS_RED = 0;
		private const int MISSION_STATUS_YELLOW = 1;
		private const int MISSION_STATUS_GREEN = 2;
		
		/// <summary>
		/// Cap on type 3 objects, recomputed every frame in update from the number of active
		/// wingmates.
		/// </summary>
		private int numBulletsOnScreenMax;
		
		private V2 tmpPos = new V2 ();
		
		private Image2D hudBkg;
		
		public TextViewManager textViews;
		private V2 tmp = new V2 ();
		private V2 textViewMovement = new V2 (0, -0.5f);
		
		private SoundAdapter pickupSfx;
		public const int PICKUP_PEARL_ANIMATION = 0;
		public const int PICKUP_POWER_ANIMATION = 2;
		public const int PICKUP_PEARL_BIG_ANIMATION = 3;
		public const int PICKUP_PLUS_X_ANIMATION = 4;
		public const int PICKUP_BOMB_ANIMATION = 5;
		private int pickupVoiceBomb;
		private int pickupVoiceBonusX;
		private int pickupVoicePowerUp;
		
		private int currentStage;
		
		private Script nullScript = new Script ();
		
		private V2 backgroundPosition;
		private ExtendEvery extend;
		private SingleVoicePlayer singleVoicePlayer;

		/// <summary>
		/// The ship type is red until init picks one from the ship number, and the bullet cap
		/// starts at 30 until the first update recomputes it.
		/// </summary>
		public Player (Engine engine, 
		               SingleVoicePlayer singleVoicePlayer,
		               GameObjectPropertiesCollection gameObjectPropertiesCollection,
		               int playAreaWidth,
		               Font font,
		               LayerList shadowLayers,
		               MissionManager missionManager,
		               Image2D hudBkg,
		               ExtendEvery extend
		)
		{
			this.extend = extend;
			this.font = font;
			this.engine = engine;
			this.playAreaWidth = playAreaWidth;
			this.missionManager = missionManager;
			
			this.singleVoicePlayer = singleVoicePlayer;
			
			this.hudBkg = hudBkg;
			
			this.missionStatus[MISSION_STATUS_RED] = engine.imageCollection.getImage ("hud_mission_red.png");
			this.missionStatus[MISSION_STATUS_YELLOW] = engine.imageCollection.getImage ("hud_mission_yellow.png");
			this.missionStatus[MISSION_STATUS_GREEN] = engine.imageCollection.getImage ("hud_mission_green.png");
			
			this.playerTypeBlue = new PlayerTypeBlue (engine, 
			                                    engine.imageCollection.getImage ("hud_ship.png"),
			                                    engine.imageCollection.getImage ("hud_bomb_blue.png"));

			this.playerTypeRed = new PlayerTypeRed (engine, 
		                                 engine.imageCollection.getImage ("hud_ship_red.png"),
		                                 engine.imageCollection.getImage ("hud_bomb_red.png"));
			
			this.playerType = playerTypeRed;

			this.mainShot = engine.soundEffectCollection.get ("sounds/beast_mainshot.wav");
			
			this.smartBombInit.setProperties (gameObjectPropertiesCollection.get ("smart_bomb.g2d"));
			this.smartBombInit.relative.value = RelativeType.SCREEN;
			this.smartBombInit.position.x = BeastSTG.SCREEN_HALF_WIDTH;
			this.smartBombInit.position.y = 176;
			this.smartBombInit.z = 4;

			EngineColor color = new EngineColor ();
			GameObjectProperties p = gameObjectPropertiesCollection.get ("main.g2d");
			p.setShadow (0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
			this.mainProps.setProperties (p);
			this.mainProps.relative.value = RelativeType.SCREEN;
			this.mainProps.z = 2;
			this.mainProps.position.x = BeastSTG.SCREEN_WIDTH/2;
			this.mainProps.position.y = 288;
			
			this.numBulletsOnScreenMax = 30;
			this.engine.gameObjectManager.setObjectLimit (3, this.numBulletsOnScreenMax);
			
			this.textViews = new TextViewManager (10, 10, this.font);
			
			this.pickupSfx = engine.soundEffectCollection.get ("sounds/beast_pickup.wav");
			
			// The player returns an id for each clip, and the pickup code later passes that id to
			// play.
			this.pickupVoiceBomb = this.singleVoicePlayer.add (engine.soundEffectCollection.get ("sounds/bomb_final.wav"));
			this.pickupVoiceBonusX = this.singleVoicePlayer.add (engine.soundEffectCollection.get ("sounds/bonusx_final.wav"));
			this.pickupVoicePowerUp = this.singleVoicePlayer.add (engine.soundEffectCollection.get ("sounds/powerup_final.wav"));
		}
		
		public void setBackgroundPosition (V2 backgroundPosition) {
			this.backgroundPosition = backgroundPosition;
		}
		
		/// <summary>
		/// With resetAll it also sets lives to 2, bombs to 3 and score and power to 0, and clears
		/// the pearls. The ship starts below its resting y of 288 by twice the entry time. Entry 32
		/// on a new game starts at 352, and entry 128 on a respawn starts at 544. Invulnerability
		/// lasts the entry plus 120 frames, so 152 or 248.
		/// </summary>
		public void init (float x, bool resetAll, int ship, int stage)
		{
			this.currentStage = stage;
			
			if (ship == 0) {
				this.playerType = this.playerTypeBlue;
			} else {
				this.playerType = this.playerTypeRed;
			}
			this.ship = ship;
			this.entering = 128;
			
			if (resetAll) {
				this.clearPearls ();
				this.wingmates.clear ();
				
				this.lives = 2;
				this.score = 0;
				this.entering = 32;
				this.mainShotPower = 0;
				
				this.bombs = 3;
			} 
			
			this.undeadly = this.entering + 120;
			
			this.mainProps.position.x = x;
			this.mainProps.position.y = 288 + this.entering*2;
			this.mainProps.animationRunnerVariables.animation = this.playerType.getAnimation (Player.PLAYER_ANIMATION_IDLE);
			this.mainObject = this.engine.gameObjectManager.addObject (2, this.mainProps, this.nullScript);
			
			// Wingmates spawn 100 pixels below the ship, with the background offset added to its
			// screen position.
			this.tmpPos.init (this.mainObject.position);
			this.tmpPos.y += 100;
			this.tmpPos.add (this.backgroundPosition);
			this.wingmates.reCreate (this.tmpPos, this.ship);
		}
		
		/// <summary>
		/// Timers and the bullet cap come before the entry check, so they keep running while the
		/// entry returns early.
		/// </summary>
		public void update (WindowInputHelper input, V2 backgroundPosition)
		{
			this.textViews.update ();
			
			// Example: two active wingmates allow (5 + 2) * 6 = 42 objects of type 3.
			this.numBulletsOnScreenMax = (5 + this.wingmates.numActive ())*6;
			this.engine.gameObjectManager.setObjectLimit (3, this.numBulletsOnScreenMax);
			
			if (this.undeadly > 0) {
				this.undeadly--;
				this.mainObject.alpha = (this.undeadly % 2 == 0 ? 0.3f : 1.0f);
			} else {
				this.mainObject.alpha = 1.0f;
			}
			
			if (this.entering > 0) {
				this.entering--;
				this.mainObject.position.y -= ENTER_SPEED;
				// The early return tests the y of the template mainProps, not the y of the live
				// mainObject.
				if (this.mainProps.position.y > 342) {
					return;
				}
			}
		
			// Input 2 moves left and input 3 moves right, and left wins if both are held. x stays
			// between 2 and SCREEN_WIDTH - 2. Idle is chosen only when no sideways input and no
			// input 0 is held.
			if (input.isPressed (2)) {
				this.mainObject.position.x -= SPEED;
				this.changeAnim (Player.PLAYER_ANIMATION_LEFT);
				if (this.mainObject.position.x < 2) {
					this.mainObject.position.x = 2;
				}
			} else if (input.isPressed (3)) {
				this.mainObject.position.x += SPEED;
				this.changeAnim (Player.PLAYER_ANIMATION_RIGHT);
				if (this.mainObject.position.x > BeastSTG.SCREEN_WIDTH - 2) {
					this.mainObject.position.x = BeastSTG.SCREEN_WIDTH - 2;
				}
			} else if (!input.isPressed (0)) {
				this.changeAnim (Player.PLAYER_ANIMATION_IDLE);
			}
			
			// Input 0 moves up and input 1 moves down, and y is clamped to the range 4 to 348. The
			// up animation replaces a sideways one only when no sideways input is held.
			if (input.isPressed (0)) {
				this.mainObject.position.y -= SPEED;
				if (this.mainObject.position.y < 4) {
					this.mainObject.position.y = 4;
				}
				if (!input.isPressed (2) && !input.isPressed (3)) {
					this.changeAnim (Player.PLAYER_ANIMATION_UP);
				}
			} else if (input.isPressed (1)) {
				this.mainObject.position.y += SPEED;
				if (this.mainObject.position.y > 348) {
					this.mainObject.position.y = 348;
				}
			}
			
			// A bomb needs a fresh press, one bomb in stock and no bomb in the last 60 frames. It
			// adds the ship type's bomb animation as a type 4 object.
			if (input.isPressedUnrepeated (this.bombButton) && this.bombs > 0 && this.bombRunning == 0) {
				this.bombs--;
				this.engine.gameObjectManager.smartBomb (2001, 0, mainObject, false);
				this.engine.gameObjectManager.smartBomb (500, 1, mainObject, false);
				this.bombRunning = 60;
				smartBombInit.animationRunnerVariables.animation = this.playerType.getSmartBombAnimation ();
				this.engine.gameObjectManager.addObject (4, this.smartBombInit, this.nullScript);
			}
			
			if (this.bombRunning > 0) {
				this.bombRunning--;
			}
			
			// A successful shot sets the counter to 5, and the counter counts down on each held
			// frame, so holding fire shoots every 6th frame. A failed shot retries on the next
			// frame. Releasing the button resets the counter, so the next press fires at once.
			if (input.isPressed (this.fireButton)) {
				if (this.pressCounter == 0) {
					if (this.playerType.fire (this.mainObject, backgroundPosition, this.mainShotPower, this.wingmates)) {
						this.mainShot.play (1, false);
						this.pressCounter = 5;
					}
				} else {
					this.pressCounter--;
				} 
			} else {
				this.pressCounter = 0;
			}
			
			if (this.mainObject.relative.value == RelativeType.SCREEN) {
				backgroundPosition.x = this.moveScreenHorizontal (this.mainObject, this.playAreaWidth);
			}
		}

		/// <summary>
		/// Each HUD group gets its own factor from the ship's position relative to that group's
		/// anchor point. The corner backgrounds receive 0.6 of the factor, and the icons and texts
		/// receive all of it.
		/// </summary>
		public void draw (Engine engine)
		{	
			textViews.draw ();
			
			const float factorStart = 48;
			const float factorDiv = 16;
			
			float factor;
			
			float x = 15;
			float y = 17;
			factor = this.pointsDiffInterpolator.getFactor (this.mainObject.position, this.tmp.init (x, y), factorDiv, factorStart);
			// One hudBkg image serves all four corners. The corners differ only in anchor
			// position, offset signs and the sign pair passed after the rotation.
			this.hudBkg.draw (
				8, 12,
				-(float)(this.hudBkg.getWidth()/2),
				-(float)(this.hudBkg.getHeight()/2),
				0,
				1, 1,
				factor * 0.6f, 1, 1,
				4, 1, 1, 1, false
			);
			this.cia.reset();
			this.cia.add(this.score);
			// The score turns red once it passes the top hiscore entry.
			if (this.score > Title.tmpHiscore[0].score) {
				this.font.drawAnchoredText (15, 17, this.cia, 1, Font.RED, Font.WHITE, factor, 0);
			} else {
				this.font.drawAnchoredText (15, 17, this.cia, 1, Font.BLACK, Font.WHITE, factor, 0);
			}
			
			int fullfillment = missionManager.getFullfillmentStatus ();
			x = BeastSTG.SCREEN_WIDTH - 15;
			y = 17;
			factor = this.pointsDiffInterpolator.getFactor (this.mainObject.position, this.tmp.init (x, y), factorDiv, factorStart);
			this.hudBkg.draw (
				BeastSTG.SCREEN_WIDTH - 8, 12,
				this.hudBkg.getWidth()/2,
				-(float)(this.hudBkg.getHeight()/2),
				0,
				-1, 1,
				factor * 0.6f, 1, 1,
				4, 1, 1, 1, false
			);
			// The fulfilment status is used directly as an index, so it must be 0, 1 or 2.
			this.missionStatus[fullfillment].draw (BeastSTG.SCREEN_WIDTH - 15 + 3, 12, 8, -8, 0, -1, 1, factor, 1, 1, 4, 1f, 1, 1, false);
			
			x = 15;
			y = 327;
			factor = this.pointsDiffInterpolator.getFactor (this.mainObject.position, this.tmp.init (x, y), factorDiv, factorStart);
			this.hudBkg.draw (
				8, 340,
				-(float)(this.hudBkg.getWidth()/2),
				this.hudBkg.getHeight()/2,
				0,
				1, -1,
				factor * 0.6f, 1, 1,
				4, 1, 1, 1, false
			);
			this.playerType.getHudShip().draw (24, 336, -(float)(this.playerType.getHudShip().getWidth()/2),
			                   (float)(this.playerType.getHudShip().getHeight()/2), 0, 1, 1, factor, 1, 1, 4, 1, 1, 1, false);
			this.cia.reset();
			this.cia.add(this.lives);
			this.font.drawAnchoredText (15, 327, this.cia, 1, Font.DARK_BLUE, Font.WHITE, factor, 0);
			
			x = BeastSTG.SCREEN_WIDTH - 15 - 3;
			y = 327;
			factor= this.pointsDiffInterpolator.getFactor (this.mainObject.position, this.tmp.init (x, y), factorDiv, factorStart);
			this.hudBkg.draw (
				BeastSTG.SCREEN_WIDTH - 8, 340,
				this.hudBkg.getWidth()/2,
				this.hudBkg.getHeight()/2,
				0,
				-1, -1,
				factor * 0.6f, 1, 1,
				4, 1, 1, 1, false
			);
			this.playerType.getHudBomb().draw (BeastSTG.SCREEN_WIDTH - 24, 332, this.playerType.getHudBomb().getWidth()/2,
			                   (float)(this.playerType.getHudBomb().getHeight()/2), 0, 1, 1, factor, 1, 1, 4, 1, 1, 1, false);
			this.cia.reset();
			this.cia.add(this.bombs);
			this.font.drawAnchoredText (BeastSTG.SCREEN_WIDTH - 15, 327, this.cia, 1, Font.DARK_RED, Font.WHITE, factor, 1);
			
			x = BeastSTG.SCREEN_WIDTH / 2;
			y = 326;
			factor = this.pointsDiffInterpolator.getFactor (this.mainObject.position, this.tmp.init (x, y), factorDiv, factorStart);
			this.cia.reset();
			// Rendered as pearls, then x, then the multiplier, for example 12x3.
			this.cia.add(this.pearls);
			this.cia.add("x");
			this.cia.add(this.pearlX);
			this.font.drawAnchoredText ((int)x, 326, this.cia, 1, Font.RED, Font.WHITE, factor, 2);
		
		}
		
		/// <summary>
		/// Maps screen x linearly onto the extra width. For example, if the area is 100 pixels
		/// wider than the screen, a ship at half the screen width gives 50.
		/// </summary>
		public float moveScreenHorizontal (GameObject obj, int width)
		{
			return (obj.position.x / BeastSTG.SCREEN_WIDTH) * (width - BeastSTG.SCREEN_WIDTH);
		}
		
		/// <summary>
		/// setAnimation is called only when the requested animation differs from the current one.
		/// </summary>
		private void changeAnim (int i)
		{
			if (this.mainObject.animationRunnerVariables.animation == this.playerType.getAnimation (i)) {
				return;
			}
			this.mainObject.animationRunnerVariables.setAnimation (this.playerType.getAnimation (i));
		}
		
		/// <summary>
		/// A tie also replaces the top entry. A stage argument of 8 gives the label "1-ALL"; any
		/// other value gives currentStage + 1, so stage 0 shows "1".
		/// </summary>
		public void doHiscoreCheckAndSet (int stage)
		{
			if (this.score >= Title.tmpHiscore [0].score) {
				Title.tmpHiscore [0].tag = StaticHolder.resources.getUsername(0);
				Title.tmpHiscore [0].score = this.score;
				Title.tmpHiscore [0].ship = this.ship;
				
				if (stage == 8) {
					Title.tmpHiscore [0].stage = "1-ALL";
				} else {
					Title.tmpHiscore [0].stage = (this.currentStage + 1)+"";
				}
			}
		}
		
		/// <summary>
		/// With no lives left it runs the hiscore check and returns true. Otherwise it spends a
		/// life, refills bombs to 3 and respawns the ship at x without resetAll, so score, power
		/// and pearls carry over.
		/// </summary>
		public bool playerDeadIsItGameOver(float x) {
			if (this.lives == 0) {
				doHiscoreCheckAndSet (this.currentStage);
				return true;
			} else {
				this.lives--;
				this.bombs = 3;
				this.wingmates.update();
				this.init (x, false, this.ship, this.currentStage);
				return false;
			}
		}
		
		/// <summary>
		/// Zero awards are ignored. The extend check receives the score before the addition
		/// together with the amount, and on success a "1 UP!" text rises from the ship.
		/// </summary>
		public void addScore (int scoreToAdd) {
			if (scoreToAdd == 0) {
				return;
			}
			if (this.extend.checkAndDoExtend (this, this.score, scoreToAdd)) {
				textViews.add (createTextViewText ("1 UP!"), this.mainObject.position, this.textViewMovement, 60);
			}
			this.score += scoreToAdd;
		}
		
		public GameObject getMainObject () {
			return this.mainObject;
		}
		
		public bool isUndeadly () {
			return this.undeadly > 0;
		}

		public bool isMaxPower () {
			return this.mainShotPower == 15;
		}
		
		/// <summary>
		/// At the power cap a power pickup is worth 5 pearls instead. Bomb pickups have no limit.
		/// Unlisted ids do nothing.
		/// </summary>
		public void pickup (int pickupAnimation, V2 position) {
			if (pickupAnimation == Player.PICKUP_POWER_ANIMATION) {
				if (this.isMaxPower ()) {
					this.pickupSfx.play (1, false);
					this.pearls+=5;
				} else {
					this.singleVoicePlayer.play (this.pickupVoicePowerUp, 3);
					this.addPowerText (position);
					this.mainShotPower++;
				}
			} else if (pickupAnimation == Player.PICKUP_BOMB_ANIMATION) {
				this.singleVoicePlayer.play (this.pickupVoiceBomb, 3);
				this.textViews.add (this.createTextViewText ("Bomb!"), position, this.textViewMovement, 60);
				this.bombs++;
			} else if (pickupAnimation == Player.PICKUP_PEARL_ANIMATION) {
				this.pickupSfx.play(1, false);
				this.pearls++;
			} else if (pickupAnimation == Player.PICKUP_PLUS_X_ANIMATION) {
				this.singleVoicePlayer.play (this.pickupVoiceBonusX, 3);
				this.pearlX++;
				this.addBonusXText (position);
			} else if (pickupAnimation == Player.PICKUP_PEARL_BIG_ANIMATION) {
				this.pickupSfx.play(1, false);
				this.pearls+=5;
			}
		}
		
		/// <summary>
		/// Both overloads refill and return the one shared ccia buffer, so a result is valid only
		/// until the next call.
		/// </summary>
		private ColoredCharacterIntArray createTextViewText (string text1, int number, string text2)
		{
			this.ccia.reset ();
			this.ccia.add (text1, Font.WHITE);
			this.ccia.add (number, Font.YELLOW);
			this.ccia.add (text2, Font.YELLOW);
			return this.ccia;
		}
		
		private ColoredCharacterIntArray createTextViewText (string txt)
		{
			this.ccia.reset ();
			this.ccia.add (txt, Font.WHITE);
			return this.ccia;
		}
		
		public void clearPearls () {
			this.pearls = 0;
			this.pearlX = 1;
		}
		
		public void setWingMates (WingMates wingmates) {
			this.wingmates = wingmates;
		}
		public WingMates getWingMates () {
			return this.wingmates;
		}
		
		public void addBonusXText (V2 position)
		{
			this.textViews.add (createTextViewText ("Bonus ", this.pearlX, "X"), position, this.textViewMovement, 60);
		}
		
		public void addPowerText (V2 position)
		{
			this.textViews.add (createTextViewText ("Power Up!"), position, this.textViewMovement, 60);
		}
	}
}
