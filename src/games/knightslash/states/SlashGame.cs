/*
 * Runs one stage of a side-scrolling knight game as a State. init reads the level and stage from
 * the incoming StateResult, resets the counters and scroll position, and sets up the stage, knight
 * and platforms, so it must run before update or draw. Each update advances the knight, platforms
 * and stage, scrolls the background, and counts down a stage-clear or lost-life timer that hands
 * this class's own result to another state. objectDead sorts dying objects by properties file and
 * extraInteger: it awards pickups, kills the knight, or spawns explosions, coins and pickups from
 * shared template objects. Lives, keys and coins live here and are saved and loaded as a
 * semicolon-separated profile.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.statehandling;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using Microsoft.Xna.Framework;
using com.alrania.games.knightslash.popup;
using com.alrania.games.knightslash.stages;
namespace com.alrania.games.knightslash.states
{
	public class SlashGame : State
	{
		/// <summary>
		/// Slot indices into the four-slot result handed on. init sets LOST_LIFE to 0 and
		/// killKnight sets it to 1. DRAGON_SLAYED is set to 1 when the stage 1 dragon dies while
		/// the knight lives.
		/// </summary>
		public const int LOST_LIFE = 0;
		
		public const int NEW_GAME = 1;
		
		public const int CONTINUE = 2;
		
		public const int DRAGON_SLAYED = 3;

		/// <summary>
		/// Pickup codes, used both as the animation and as the extraInteger of pickups.g2d objects;
		/// objectDead reads extraInteger to grant the reward.
		/// </summary>
		public const int OBJECT_COIN = 0;
		
		public const int OBJECT_HEART = 1;
		
		public const int OBJECT_DIAMOND = 2;
		
		public const int OBJECT_KEY = 3;
		
		public const int OBJECT_RUBY = 4;

		/// <summary>
		/// Enemy codes held in extraInteger of enemies.g2d objects. They reuse the pickup numbers,
		/// so objectDead first tells the two apart by propertiesName.
		/// </summary>
		public const int OBJECT_FROG = 0;
		
		public const int OBJECT_CHEST = 1;
		
		public const int OBJECT_SPIDER = 2;
		
		public const int OBJECT_AXE = 3;
		
		public const int OBJECT_SPEAR = 4;
		
		public const int OBJECT_SPIKE = 5;
		
		public const int OBJECT_BRICK1 = 6;
		
		public const int OBJECT_BRICK2 = 7;
		
		public const int OBJECT_MIST = 8;
		
		public const int OBJECT_MIST_DEAD = 9;
		
		public const int OBJECT_DRAGON = 10;
		
		public const int OBJECT_DRAGON_FIRE = 11;

		public const int OBJECT_BAT = 12;
		
		public const int OBJECT_LADYBUG = 13;
		
		public const int OBJECT_LADYBUG_FLIGHT = 14;
		
		/// <summary>
		/// Scroll step added to backgroundPosition.x on each update. update also divides by its int
		/// value when timing a stage clear, so it must stay at 1 or more.
		/// </summary>
		public float speed = 4f;

		private Image2D bkg;
		
		private KnightBoy knightBoy;
		
		private Platforms platforms;
		
		private V2 backgroundPosition;
		
		private StateResult result = new StateResult(4);

		private SoundAdapter[] music = new SoundAdapter[3];
	
		private Script script;

		private Script coinScript;

		private Engine engine;

		private CharacterIntArray lengthCia = new CharacterIntArray(10);
		
		private Font smallFont;

		/// <summary>
		/// Updates left before leaving the state after a death: 120, or 240 on game over. While it
		/// is above zero, time stops and the scroll speed is 0.
		/// </summary>
		private int lostLifeCounter = 0;
		
		private GameObject pickups;

		private int coins = 0;
		
		private int lives = 0;

		private Stages stages;

		private int stageClearCounter;

		private Stage currentStage;

		/// <summary>
		/// Counts updates only while neither counter runs. The stage uses it to update, draw and
		/// test completion, and scrolling waits until it reaches 60.
		/// </summary>
		private int time = 0;

		private GameObject diverse;

		private Script explStarScript;

		private int keys = 0;

		/// <summary>
		/// Table a chest draws its reward from at random. init takes it from the stage, or uses
		/// defaultPickupTypeTab when the stage returns null.
		/// </summary>
		private int[] currentPickupTypeTab;
		
		// default tab for no specific values
		private int[] defaultPickupTypeTab = new int[20];

		private ColorFormatedText dragonSlayed = new ColorFormatedText("Dragon Slayer!");
		
		private ColorFormatedText dragonSlayedText = new ColorFormatedText("Now, go get the <255,255,0>Crown!");

		private ColorFormatedText heart = new ColorFormatedText("Extra Life!");
		
		private ColorFormatedText diamond = new ColorFormatedText("<255,255,0>Coins <255,255,255>+50!");
		
		private ColorFormatedText key = new ColorFormatedText("Key!");
		
		private ColorFormatedText gem = new ColorFormatedText("<255,255,0>Coins <255,255,255>+100!");
		
		private ColorFormatedText gameOver = new ColorFormatedText("GAME OVER");
		
		private ColorFormatedText gameOverText = new ColorFormatedText("Your Quest Has <255,255,0>Failed<255,255,255>!");
		
		private GameObject returnedFire = new GameObject();

		private BoardGame boardGame;

		private SimplePopup popup;
		
		private SingelRowPopup pickupPopup;

		private Font largeFont;

		private int song = 0;

		public SlashGame(Engine engine, V2 backgroundPosition, Font largeFont, Font smallFont,
		                 Script script, GameObject pickups, Stages stages, PlatformSpecial emptySpecial,
		                 GameObject diverse, BoardGame boardGame)
		{
			Image2D popupImage = engine.imageCollection.getImage("popup_9p.png");
			popup = new SimplePopup(new NinePatchBackground(popupImage, "", 1), largeFont, smallFont,
			                        engine.interpolationCollection);
								
			popupImage = engine.imageCollection.getImage("singlerowpopup_9p.png");
			pickupPopup = new SingelRowPopup(new NinePatchBackground(popupImage, "", 1),  smallFont,
			                        engine.interpolationCollection);
			this.boardGame = boardGame;
			this.script = script;
			this.pickups = pickups;
			this.engine = engine;
			this.backgroundPosition = backgroundPosition;
			this.smallFont = smallFont;
			this.largeFont = largeFont;
			this.diverse = diverse;
			coinScript = engine.getScriptCollection().get("coin.txt");
			explStarScript = engine.getScriptCollection().get("expl_star.txt");
			GameObject enemies = new GameObject();
			enemies.setProperties(engine.getGameObjectPropertiesCollection().get("enemies.g2d"));
			enemies.autoClipPadding = 160;
			enemies.z = 1;

			returnedFire.setProperties(engine.getGameObjectPropertiesCollection().get("returned_fire.g2d"));
			returnedFire.autoClipPadding = 160;
			returnedFire.z = 4;

			music[0] = engine.musicCollection.get("music/KnightSlashIngame1.mp3");
			music[1] = engine.musicCollection.get("music/KnightSlashIngame2.mp3");
			music[2] = engine.musicCollection.get("music/KnightSlashIGameOver.mp3");
			this.stages = stages;
			platforms = new Platforms(engine, emptySpecial);
			knightBoy = new KnightBoy(engine, platforms, this);
			
			// Default odds over 20 entries: 14 coin showers, 3 diamonds, 2 keys and 1 heart, so a
			// chest gives an extra life 1 time in 20 and never a ruby.
			defaultPickupTypeTab[0] = OBJECT_COIN;
			defaultPickupTypeTab[1] = OBJECT_COIN;
			defaultPickupTypeTab[2] = OBJECT_COIN;
			defaultPickupTypeTab[3] = OBJECT_COIN;
			defaultPickupTypeTab[4] = OBJECT_KEY;
			defaultPickupTypeTab[5] = OBJECT_KEY;
			defaultPickupTypeTab[6] = OBJECT_DIAMOND;
			defaultPickupTypeTab[7] = OBJECT_DIAMOND;
			defaultPickupTypeTab[8] = OBJECT_HEART;
			defaultPickupTypeTab[9] = OBJECT_DIAMOND;
			
			defaultPickupTypeTab[OBJECT_DRAGON] = OBJECT_COIN;
			defaultPickupTypeTab[OBJECT_DRAGON_FIRE] = OBJECT_COIN;
			defaultPickupTypeTab[OBJECT_BAT] = OBJECT_COIN;
			defaultPickupTypeTab[OBJECT_LADYBUG] = OBJECT_COIN;
			defaultPickupTypeTab[OBJECT_LADYBUG_FLIGHT] = OBJECT_COIN;
			defaultPickupTypeTab[15] = OBJECT_COIN;
			defaultPickupTypeTab[16] = OBJECT_COIN;
			defaultPickupTypeTab[17] = OBJECT_COIN;
			defaultPickupTypeTab[18] = OBJECT_COIN;
			defaultPickupTypeTab[19] = OBJECT_COIN;
		}


		/// <summary>
		/// The game ends once lives drops to -1, so starting at 2 allows three deaths.
		/// </summary>
		public void initNewGame() {
			lives = 2;
			coins = 0;
			keys = 0;
			knightBoy.hasGoldBody = false;
			knightBoy.hasGoldSword = false;
		}

		/// <summary>
		/// Popups, time, knight, platforms and stage update before the completion check and the
		/// scroll, so the stage tests the new time and the knight moves before the background does.
		/// </summary>
		public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
		{
			popup.update();
			pickupPopup.update();
			if ((lostLifeCounter == 0) && (stageClearCounter == 0))
			{
				time++;
			}

			// Decide speed
			float speed = this.speed;
			if (lostLifeCounter > 0)
			{
				speed = 0;

			}
			
			// Update all info
			knightBoy.update(inputAdapters[0], speed, backgroundPosition);
			platforms.update(backgroundPosition);
			currentStage.update(time);
			
			if ((stageClearCounter == 0) && (lostLifeCounter == 0))
			{
				if (currentStage.isStageComplete(time))
				{
					// Clear delay is setStageClear's value divided by the int speed, plus
					// 4*(120/speed)+120. With speed 4 and a return of 400: 400/4 = 100, plus 120 +
					// 120, gives 340 updates.
					stageClearCounter = platforms.setStageClear(backgroundPosition)/(int) this.speed;
					stageClearCounter += (int) (4 * (120 / this.speed) + 120);
				}
			}
			
			// Scrolling continues into the clear countdown until it drops below 120, so the last
			// 119 updates stand still before the change.
			if ((stageClearCounter == 0) || (stageClearCounter >= 120))
			{
				if (time >= 60)
				{
					backgroundPosition.x += speed;
				}
			}
			if (stageClearCounter > 0)
			{
				stageClearCounter--;
				if (stageClearCounter == 0)
				{
					stateManager.change(0, result);
				}
			}

			if (lostLifeCounter > 0) {
				lostLifeCounter--;
				if (lostLifeCounter == 0) {
					// check if game is over for player.
					if (lives <= -1) {
						stateManager.change(2,result);
					} else {
						stateManager.change(0,result);
					}
				}

			}
		}
		
		/// <summary>
		/// Clearing every game object first removes what the previous stage left before the stage
		/// and platforms build new ones.
		/// </summary>
		public void init(Engine engine, StateResult result)
		{
			engine.gameObjectManager.clearAll();
			lostLifeCounter = 0;
			time = 0;
			int level = result.get(0);
			int stage = result.get(1);
			
			currentStage = this.stages.getStage(stage);
			currentStage.init();
			currentPickupTypeTab = currentStage.getPickupTypeTab();

			if (currentPickupTypeTab == null) {
				currentPickupTypeTab = defaultPickupTypeTab;
			}

			this.result.reset();
			this.result.add(0, 0);
			
			engine.musicCollection.stopAll();
			
			// Play Music Track 1 or 2
			music[song++ % 2].play(1, true);
			
			backgroundPosition.x = 0;
			backgroundPosition.y = 0;
			stageClearCounter = 0;
			popup.set(currentStage.getTitle().getColoredText(), currentStage.getText().getColoredText(), 400, 100, 60);
			knightBoy.init();
			platforms.init(level, currentStage);
		}
		
		public void draw(Engine engine)
		{
			platforms.draw(backgroundPosition);
			currentStage.draw(largeFont, time);
			popup.draw();
			pickupPopup.draw();
		}
		
		public void actionFired (StateManager stateManager, Engine engine, String action, String parameter, int controllerIndex)
		{
		}
		
		/// <summary>
		/// The stage is told about every dead object first. After that, at most one branch handles
		/// it and returns. Enemy codes with no branch, such as OBJECT_AXE or OBJECT_SPIKE, get
		/// nothing more.
		/// </summary>
		public void objectDead(GameObject go, Engine e)
		{
			currentStage.registerObjectDead(go);
			if ("pickups.g2d".Equals(go.propertiesName))
			{
				// Coin gives 1 coin, heart 1 life, diamond 50 coins, key 1 key, ruby 100 coins;
				// every one except the coin shows a one-line popup.
				if (go.extraInteger == 0)
				{
					coins++;
				}
				if (go.extraInteger == 1)
				{
					// heart
					pickupPopup.set(heart.getColoredText(), 400, 60, 30);
					lives++;
				}
				if (go.extraInteger == 2)
				{
					// diamond
					pickupPopup.set(diamond.getColoredText(), 400, 60, 30);
					coins += 50;
				}
				if (go.extraInteger == 3)
				{
					// key
					pickupPopup.set(key.getColoredText(), 400, 60, 30);
					keys++;
				}
				if (go.extraInteger == 4)
				{
					// ruby
					pickupPopup.set(gem.getColoredText(), 400, 60, 30);
					coins += 100;
				}

				go.active = false;
				return;
			}
			if ("main.g2d".Equals(go.propertiesName))
			{
				killKnight(go);
				return;
			}
			if ("enemies.g2d".Equals(go.propertiesName))
			{
				if (go.extraInteger == OBJECT_DRAGON_FIRE)
				{
					go.active = false;
					createBigExplosion(go, e, 0);
					createReturnedFire(go, e);
					return;
				}
				if ((go.extraInteger == OBJECT_FROG) || 
				    (go.extraInteger == OBJECT_SPEAR) || 
				    (go.extraInteger == OBJECT_SPIDER) || 
				    (go.extraInteger == OBJECT_BRICK1) ||
				    (go.extraInteger == OBJECT_BAT) ||
				    (go.extraInteger == OBJECT_LADYBUG))
				{
					go.active = false;
					createBigExplosion(go, e, -40);
					createExplosionShatter(go, e);
					createCoinShatter(8, go, e);
					return;
				}
				if (go.extraInteger == OBJECT_DRAGON)
				{
					go.active = false;
					createSuperExplosionShatter(go, e);
					createBigExplosion(go, e, 0);
					createCoinShatter(24, go, e);
					// Only the stage 1 dragon, killed while the knight lives, sets the mark.
					// killKnight resets the result, so a later death in the same run clears it.
					if (currentStage == this.stages.getStage(1)) {
						if (!knightBoy.isDead()) {
							// update popup
							popup.set(dragonSlayed.getColoredText(), dragonSlayedText.getColoredText(), 400, 100, 180);
							result.add(3, 1);
						}
					}
					return;
				}
				if (go.extraInteger == OBJECT_CHEST)
				{
					go.active = false;
					createBigExplosion(go, e, -40);
					createExplosionShatter(go, e);
					// Index is the random value scaled by the table length and truncated. With the
					// default table, 0.42 gives 8.4, index 8, a heart. A coin entry becomes 24
					// coins; any other code spawns that pickup.
					int r = (int) (StaticHolder.math.random() * this.currentPickupTypeTab.Length);
					int type = currentPickupTypeTab[r];
					if (type == OBJECT_COIN) {
						createCoinShatter(24, go, e);
					} else {
						createPickup(go, e, type);
					}
					return;
				}
			}
			if ("returned_fire.g2d".Equals(go.propertiesName))
			{
				go.active = false;

				createBigExplosion(go, e, 0);
				createExplosionShatter(go, e);
				return;
				
			}
			if ("main_fire.g2d".Equals(go.propertiesName))
			{
				go.active = false;
				
				createBigExplosion(go, e, 0);
				
				return;
			}
		}

		/// <summary>
		/// All effect spawners reuse the diverse template, so each sets every field the others
		/// change before addObject. This one is a still, world-relative animation 3, shifted
		/// offsetY in y.
		/// </summary>
		private void createBigExplosion(GameObject go, Engine e, float offsetY)
		{
			this.diverse.animationRunnerVariables.animation = 3;
			this.diverse.position.init(go.position);
			this.diverse.position.y += offsetY;
			diverse.scale.x = 1;
			diverse.scale.y = 1;
			diverse.movement.speed = 0;
			diverse.gravityRunner.active = false;
			diverse.relative.value = RelativeType.WORLD;
			e.gameObjectManager.addObject(4, diverse, script);
		}

		/// <summary>
		/// 64 stars from 300 left of the object up to its x and within 200 in y, at speed 2 in
		/// random directions, screen-relative.
		/// </summary>
		private void createSuperExplosionShatter(GameObject go, Engine e)
		{
			for (int i = 0; i < 64; i++) {
				float x = go.position.x - 300 + (float) StaticHolder.math.random() * 300;
				float y = go.position.y - 200 + (float) StaticHolder.math.random() * 400;
				this.diverse.animationRunnerVariables.animation = 2;
				this.diverse.position.init(x, y);
				diverse.scale.x = 1;
				diverse.scale.y = 1;
				diverse.movement.speed = 2;
				diverse.relative.value = RelativeType.SCREEN;
				diverse.movement.angle = (float) StaticHolder.math.random() * 360;
				diverse.gravityRunner.active = false;
				e.gameObjectManager.addObject(4, diverse, explStarScript);
			}
		}

		/// <summary>
		/// The code goes into both animation and extraInteger, so objectDead grants the matching
		/// reward when this pickup dies.
		/// </summary>
		private void createPickup(GameObject go, Engine e, int animation)
		{

			this.pickups.animationRunnerVariables.animation = animation;
			pickups.extraInteger = animation;
			pickups.z = 4;
			pickups.position.init(go.position);
			pickups.movement.speed = 0;
			pickups.gravityRunner.active = false;
			e.gameObjectManager.addObject(5, pickups, script);
		}
		
		/// <summary>
		/// Coins start within 40 either side in x and up to 60 less in y. Each leaves at speed 7,
		/// at 45 to 90 degrees, with gravity on, and is worth 1 coin.
		/// </summary>
		private void createCoinShatter(int num, GameObject go, Engine e)
		{
			for (int i = 0; i < num; i++) {
				float x = go.position.x - 40 + (float) StaticHolder.math.random() * 80;
				float y = go.position.y - (float) StaticHolder.math.random() * (60);
				this.pickups.animationRunnerVariables.animation = OBJECT_COIN;
				this.pickups.extraInteger = OBJECT_COIN;
				pickups.z = 4;
				pickups.position.init(x, y);
				pickups.movement.speed = 7;
				pickups.movement.angle = 45 + (float) StaticHolder.math.random() * (45);
				pickups.gravityRunner.active = true;
				e.gameObjectManager.addObject(5, pickups, coinScript);
			}
		}
		
		private void createReturnedFire(GameObject go, Engine e)
		{
			float x = go.position.x;
			float y = go.position.y;
			
			returnedFire.animationRunnerVariables.animation = OBJECT_DRAGON_FIRE;
			returnedFire.position.init(x, y);
			returnedFire.movement.speed = 10;
			returnedFire.relative.value = RelativeType.WORLD;
			returnedFire.movement.angle = 180;
			returnedFire.gravityRunner.active = false;
			
			GameObject returned = engine.gameObjectManager.addObject(3, returnedFire, script);
			returned.rotation = 180;
		}
		
		// diverse.g2d
		public void createExplosionShatter(GameObject go, Engine e)
		{
			for (int i = 0; i < 10; i++) {

				float x = go.position.x - 50 + (float) StaticHolder.math.random() * 100;
				float y = go.position.y - 100 + (float) StaticHolder.math.random() * 100;
				this.diverse.animationRunnerVariables.animation = 2;
				this.diverse.position.init(x, y);
				diverse.scale.x = 1;
				diverse.scale.y = 1;
				diverse.movement.speed = 7;
				diverse.relative.value = RelativeType.WORLD;
				diverse.movement.angle = (float) StaticHolder.math.random() * 360;
				diverse.gravityRunner.active = false;
				e.gameObjectManager.addObject(4, diverse, explStarScript);
			}
		}
		
		/// <summary>
		/// The result is reset to just LOST_LIFE 1 before a life is taken. At -1 lives it uses the
		/// longer delay, saves the profile with lives -1 and plays track 2 with false instead of
		/// true.
		/// </summary>
		public void killKnight(GameObject go)
		{
			go.active = false;
			createBigExplosion(go, this.engine,-40);

			result.reset();
			result.add(LOST_LIFE, 1);

			lives--;
			// If game is over...
			if (lives <= -1) {
				lostLifeCounter = 240;
				savePlayerProfile();
				popup.set(gameOver.getColoredText(), gameOverText.getColoredText(), 400, 160, 240);
				this.engine.musicCollection.stopAll();
				
				// play game over
				music[2].play(1, false);
			} else {
				lostLifeCounter = 120;
			}
		}
		
		public int getCoins()
		{
			return coins;
		}
		
		public int getLives()
		{
			return lives;
		}
		
		public int getKeys()
		{
			return keys;
		}
		
		public void useKey()
		{
			keys--;
		}
		
		public bool knightHit(GameObject enemy, GameObject main)
		{
			return knightBoy.knightHit(enemy, main);
		}
		
		public KnightBoy getKnightBoy()
		{
			return knightBoy;
		}
		
		/// <summary>
		/// Coins are taken only if the balance stays at zero or above. With 30 coins, price 50
		/// gives -20, so coins return to 30 and false comes back.
		/// </summary>
		public bool drawCoins(int price)
		{ 
			coins -= price;
			if (coins >= 0)
			{
				// enough coins, lets get it.
				return true;

			}
			else
			{
				// replace coins over here again
				coins += price;
				return false;
			} 
		}
		
		public void addKey()
		{
			keys++;
		}
		
		public void addLife()
		{
			lives++;
		}

		/// <summary>
		/// Stored as lives;keys;coins;goldBody;goldSword, such as 2;1;57;True;False, because C#
		/// writes bools as True and False.
		/// </summary>
		public void savePlayerProfile() {
			String save = lives + ";" + keys + ";" + coins + ";" + knightBoy.hasGoldBody + ";" + knightBoy.hasGoldSword;
			
			StaticHolder.resources.saveString(save, "playerprofile");
		}
		
		/// <summary>
		/// Needs five fields in save order; fewer makes the indexing throw. Bools are compared
		/// ignoring case to match savePlayerProfile.
		/// </summary>
		public void loadPlayerProfile() {
			String profile = StaticHolder.resources.loadString("playerprofile");
			String[] splittedProfile = StaticHolder.stringFunctions.split(profile, ";");
			lives = StaticHolder.resources.parseIntFromString(splittedProfile[0]);
			keys = StaticHolder.resources.parseIntFromString(splittedProfile[1]);
			coins = StaticHolder.resources.parseIntFromString(splittedProfile[2]);

			knightBoy.hasGoldBody = "true".Equals(splittedProfile[3], StringComparison.OrdinalIgnoreCase);
			knightBoy.hasGoldSword = "true".Equals(splittedProfile[4], StringComparison.OrdinalIgnoreCase);
			knightBoy.setGoldIfEquiped();
		}
		
		/// <summary>
		/// Resets to new-game values only after a game over; otherwise progress and gold are kept.
		/// </summary>
		public void continueGame() {
			if (lives <= -1) {
				this.coins = 0;
				this.lives = 2;
				this.keys = 0;
				knightBoy.hasGoldBody = false;
				knightBoy.hasGoldSword = false;
				knightBoy.setGoldIfEquiped();
			} 
		}

		public void setLives(int i) {
			this.lives = i;
		}
		
		public void setKeys(int i) {
			this.keys = i;
		}
		
		public void setCoins(int i) {
			this.coins = i; 
		}
	}
}
