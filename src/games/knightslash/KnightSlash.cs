/*
 * Serves as the engine callback for the game. engineInitialized loads fonts and object properties,
 * sets up three half-scale HUD icons, and builds the stages, board game, slash game, title and
 * splash. It registers these four states with a state manager that uses a fade-to-black
 * transition, then starts at the splash state. Each frame, frameUpdate advances the state manager,
 * handles quitting from the title and touch effects, and updates two HUD icons. draw renders the
 * current state and then, outside title and splash, the coin, life and key counters. Collisions
 * and deaths go to the slash game; most other callbacks do nothing or return false or null.
 */
using com.alrania.games.knightslash.states;

using com.alrania.engine;

using com.alrania.engine.adapters;

using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;

using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;


using com.alrania.engine.script;

using com.alrania.engine.statehandling;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.stages;
using System;
namespace com.alrania.games.knightslash
{

	public class KnightSlash : EngineCallback
	{
		/// <summary>
		/// These identifiers are used both to register the states and to test which state is
		/// current.
		/// </summary>
		public const int STATE_BOARD_GAME = 0;
		public const int STATE_SLASH_GAME = 1;
		public const int STATE_TITLE = 2;
		public const int STATE_SPLASH = 3;

		/// <summary>
		/// Set only by input 7 while the title state is active, and reported to the engine through
		/// shouldQuit.
		/// </summary>
		private bool quit;

		private StateManager stateManager;

		private BoardGame boardGame;
		private SlashGame slashGame;

		private Font font;
		private Engine engine;
		private Stages stages;
		private Font fontSmall;
		private Title title;

		/// <summary>
		/// The same instance is handed to the slash game and returned by getBackgroundPosition.
		/// </summary>
		private V2 backgroundPosition = new V2();
		private V4 clippingArea = new V4();
		private V2 screenSizeInTiles = new V2();

		private GameObject diverse = new GameObject();
		private Script script = new Script();

		/// <summary>
		/// One reusable ten-character buffer, reset before each of the three HUD numbers is
		/// written.
		/// </summary>
		private CharacterIntArray coinCIA = new CharacterIntArray(10);
		public SaveStateHandler saveStateHandler;
		private Splash splash;
		private GameObject pickups = new GameObject();
		private GameObject hudHeartObject = new GameObject();
		private GameObject hudCoinObject = new GameObject();
		private GameObject hudKeyObject = new GameObject();
		private GameObject boardPieces = new GameObject();

		public void createWindows(WindowCollection windowCollection, Engine engine)
		{
		}

		public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			clippingArea.y0 = 9999;
			clippingArea.y1 = 9999;
			this.engine = engine;
			// The 800 by 480 size matches the fade transition created further down.
			engine.setNullScene(800, 480);


			boardPieces.setProperties(engine.getGameObjectPropertiesCollection().get("board_pieces.g2d"));
			boardPieces.z = 3;
			boardPieces.relative.value = com.alrania.engine.util.RelativeType.SCREEN;

			pickups.setProperties(engine.getGameObjectPropertiesCollection().get("pickups.g2d"));
			pickups.z = 3;
			diverse.setProperties(engine.getGameObjectPropertiesCollection().get("diverse.g2d"));
			diverse.z = 3;

			// pickups is reconfigured before each HUD object's init. Coins get animation 0 at (32,
			// 26), hearts animation 1 at (32, 78), and keys animation 3 at (32, 106), all at half
			// scale.
			pickups.animationRunnerVariables.animation = 0;
			pickups.position.x = 32;
			pickups.position.y = 26;

			pickups.scale.x = 0.5f;
			pickups.scale.y = 0.5f;
			hudCoinObject.init(0, pickups, script, 0);


			pickups.animationRunnerVariables.animation = 1;
			pickups.position.x = 32;
			pickups.position.y = 78;
			pickups.scale.x = 0.5f;
			pickups.scale.y = 0.5f;
			hudHeartObject.init(0, pickups, script, 0);


			pickups.animationRunnerVariables.animation = 3;
			pickups.position.x= 32;
			pickups.position.y = 106;

			pickups.scale.x = 0.5f;
			pickups.scale.y = 0.5f;
			hudKeyObject.init(0, pickups, script, 0);


			// Full scale is restored because pickups is later passed to the enemy collection and
			// the slash game.
			pickups.scale.x = 1;
			pickups.scale.y = 1;


			font = engine.getFontCollection().getFont("font2.png");

			font.setBitmapCharacterAttributes(16, 8, 32, 52);
			fontSmall = engine.getFontCollection().getFont("font1.png");
			fontSmall.setBitmapCharacterAttributes(16, 8, 16, 26);


			GameObject gameObject = new GameObject();
			gameObject.setProperties(engine.getGameObjectPropertiesCollection().get("enemies.g2d"));
			gameObject.autoClipPadding = 160;
			gameObject.z = 1;

			// The enemy and pickup templates feed one collection, shared by the stages and the
			// slash game, which also receives its nullSpecial.
			EnemyAndItemsCollection enemyAndItemsCollection = new EnemyAndItemsCollection(engine, gameObject, pickups, script);

			this.stages = new Stages(engine,boardPieces,script, enemyAndItemsCollection);


			// The two games refer to each other. The board game is built first, the slash game
			// gets it, and the board game has no slash game until setSlashgame runs.
			boardGame = new BoardGame(this, engine, diverse, stages,boardPieces, font, fontSmall);

			slashGame = new SlashGame(engine, backgroundPosition, font, fontSmall, script, pickups, this.stages, enemyAndItemsCollection.nullSpecial, diverse, this.boardGame);

			boardGame.setSlashgame(slashGame);
			// Created only after both games exist, because it takes both of them.
			saveStateHandler = new SaveStateHandler(boardGame, slashGame);

			title = new Title(this, engine, font, fontSmall,engine.interpolationCollection.interpolation(5));
			splash = new Splash(engine);

			Image2D transitionBlack = engine.imageCollection.getImage("unsourced/white32x32.png");
			// Created with capacity 10; only the four states added below are registered.
			stateManager = new StateManager(10, engine, new FadeBlackTransition(transitionBlack, 800, 480, 30));

			stateManager.add(STATE_BOARD_GAME, boardGame);
			stateManager.add(STATE_SLASH_GAME, slashGame);
			stateManager.add(STATE_TITLE, title);
			stateManager.add(STATE_SPLASH, splash);


			StateResult stateResult = new StateResult(1);
			stateManager.set(STATE_SPLASH, stateResult);
		}

		public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
		{

			return false;

		}

		public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
		{
			return null;
		}

		public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
		{
			return false;

		}

		public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
		{
		}

		public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
		{
			// A player-enemy collision is decided by the slash game's knightHit, but only when the
			// player is the first object and the enemy the second.
			if ("enemies.g2d".Equals(gameObject2.propertiesName) && "main.g2d".Equals(gameObject1.propertiesName))
			{
				return slashGame.knightHit(gameObject2, gameObject1);
				
			}
			// Otherwise, an enemy in the first slot with extraInteger 8 switches to animation 9
			// and returns true. With 10, it reports its energy minus one to the stage at index 1,
			// which is cast to FinalStage, and falls through to return false.
			if ("enemies.g2d".Equals(gameObject1.propertiesName))
			{
				if (gameObject1.extraInteger == 8)
				{
					gameObject1.animationRunnerVariables.setAnimation(9, 2);
					return true;
				}
				if (gameObject1.extraInteger == 10)
				{
					((FinalStage)stages.stages[1]).setDragonEnergy(gameObject1.energy - 1);
				}
			}

			return false;
		}

		/// <summary>
		/// slashGame takes care of objectdead.
		/// </summary>
		public void objectDead(GameObject go, Engine e)
		{
			slashGame.objectDead(go, e);
		}

		public void draw(Engine engine)
		{
			stateManager.draw(engine);
			// The HUD is skipped on the title and splash states.
			if (stateManager.getState() != title && stateManager.getState() != splash)
			{
				coinCIA.reset();
				coinCIA.add(slashGame.getCoins());
				fontSmall.drawText(60, 10, coinCIA, 1);
				engine.gameObjectManager.drawSimple(hudCoinObject);
				
				coinCIA.reset();
				// Negative lives are shown as 0.
				if (slashGame.getLives() < 0)
				{
					coinCIA.add("0");
				}
				else
				{
					coinCIA.add(slashGame.getLives());
				}
				
				fontSmall.drawText(60, 42, coinCIA, 1);
				engine.gameObjectManager.drawSimple(hudHeartObject);
				
				coinCIA.reset();
				coinCIA.add(slashGame.getKeys());
				fontSmall.drawText(60, 74, coinCIA, 1);
				engine.gameObjectManager.drawSimple(hudKeyObject);
			}
		}

		public void drawPressStartScreen(Engine engine)
		{
		}

		public bool shouldQuit()
		{
			return quit;
		}

		public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
		{
			return false;
		}

		public ColoredCharacterIntArray getText(string text)
		{
			return null;
		}

		public V2 getScreenSizeInTiles()
		{
			return screenSizeInTiles;
		}

		/// <summary>
		/// called when a gameobject is removed from the gameobjectmanager by an emmiter.
		/// </summary>
		/// <param name="gameObject"> </param>
		public void removed(GameObject gameObject, Engine engine)
		{
		}

		/// <summary>
		/// this is  for keeping the gameobject "plyerDependantAi.g2d" with the player.
		/// </summary>
		public V2 getPlayerPosInScreenSpace()
		{
			return null;
		}

		public Script getBulletPatternScript(int type)
		{
			return null;
		}

		public GameObject getBulletPatternGameObject(int type, float x, float y)
		{
			return null;
		}

		public GameObject getPlayerObjectForAim(GameObject gameObject)
		{
			return null;
		}

		public V2 getBackgroundPosition()
		{
			return backgroundPosition;
		}

		public V4 getClippingArea()
		{
			return clippingArea;
		}

		public bool shouldRunShowingWindow()
		{
			return false;
		}

		public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
		{
		}

		public bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters)
		{
			stateManager.update(engine, inputAdapters);

			// Checked after the state manager's update, so the state test sees any state change
			// made this frame.
			if (inputAdapters[0].isPressedUnrepeated(7) && stateManager.isState(STATE_TITLE))
			{
				quit = true;
			}
			
			// Input 14 creates a touch effect at the last touch position, whatever the state.
			if (inputAdapters[0].isPressedUnrepeated(14))
			{
				createTouchEffect(inputAdapters[0].getLastTouch());
			}
			// The key icon is drawn in draw but gets no updateSimple call here.
			engine.gameObjectManager.updateSimple(hudHeartObject);
			engine.gameObjectManager.updateSimple(hudCoinObject);
			return true;
		}

		public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
		{
			return true;
		}

		public void energyDecrease(int[] energyDecreses)
		{
		}

		public void fireBulletPattern(int bulletPattern, GameObject gameObject)
		{
		}

		private void createTouchEffect(V2 pos)
		{
			// Resets the shared diverse template to a stationary, full-scale, gravity-free,
			// screen-relative animation 0 at the touch point before adding it with group 4.
			diverse.animationRunnerVariables.animation = 0;
			diverse.position.init(pos.x, pos.y);
			diverse.movement.speed = 0;
			diverse.scale.x = 1;
			diverse.scale.y = 1;
			diverse.gravityRunner.active = false;
			diverse.relative.value = com.alrania.engine.util.RelativeType.SCREEN;
			this.engine.gameObjectManager.addObject(4, diverse, script);
		}


		public SlashGame getSlashGame()
		{
			return slashGame;
		}

		public void quickInit()
		{
		}
	}

}
