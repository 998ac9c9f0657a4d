/*
 * BeastSTG is the game-side callback the engine works through. The constructor fixes the shared
 * static screen width, createWindows loads the menu window layout and builds the version and
 * extend texts, and engineInitialized builds fonts, managers, the player and eight screen states,
 * fills the bestiary, then starts on the title state. Afterwards, engine events are mostly routed
 * to the Playing state, with special handling while the bestiary screen is showing. Config actions
 * and the two settings overlays are handled here before anything reaches the current state.
 * Nothing is drawn or run beyond the state manager until Start is pressed.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.statehandling;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.beaststg.beastiary;
using com.alrania.games.beaststg.missions;
using com.alrania.games.beaststg.music;
using com.alrania.games.beaststg.states;
using com.alrania.engine.script;
using com.alrania.engine;

namespace com.alrania.games.beaststg {
public class BeastSTG : EngineCallback, WindowActionListener {

	/// <summary>
	/// Compared against GameStart.XBOX and GameStart.PC to choose the window layout file and the
	/// special button font.
	/// </summary>
	public int platform;

	/// <summary>
	/// Static and overwritten by the constructor, so 192 is only the value before construction and
	/// every reader shares whatever width was passed in last.
	/// </summary>
	public  static int SCREEN_WIDTH = 192;
	/// <summary>
	/// The initializer gives 96 from the default 192, and the constructor recomputes it from the
	/// passed width.
	/// </summary>
	public  static int SCREEN_HALF_WIDTH = (int) (SCREEN_WIDTH / 2);

	/// <summary>
	/// Keys under which engineInitialized registers each state with the state manager and that
	/// isState checks use for routing.
	/// </summary>
	public  const int STATE_TITLE = 0;
	public  const int STATE_PLAYING = 1;
	public  const int STATE_SHIPSELECT = 2;
	public  const int STATE_BONUSCOUNT = 3;
	public  const int STATE_MISSIONSELECTION = 4;
	public  const int STATE_BEASTIARY = 5;
	public  const int STATE_MAP = 6;
	public  const int STATE_ENDING = 7;
	
	public  const int RESULT_SHIP = 0;
	public  const int RESULT_STAGE = 1;
	public  const int RESULT_RESET = 2;
	
	public  const int RESULT_PEARL_MULTIPLIER = 3;
	public  const int RESULT_PEARLS = 4;
	
	public  const int RESULT_LIVES = 5;
	public  const int RESULT_BOMBS = 6;
	public  const int RESULT_MISSIONCOMPLETE = 7;
	
	public  const int RESULT_MISSIONREWARDTYPE = 8;
	public  const int RESULT_MISSIONVALUE = 9;

	/// <summary>
	/// Owns the eight registered states; isState on it decides how creation, aim, emitter and input
	/// callbacks are handled.
	/// </summary>
	private StateManager stateManager;

	/// <summary>
	/// Kept as a field, unlike most other states, because many engine callbacks delegate straight
	/// to it whatever state is current.
	/// </summary>
	private Playing statePlaying;
	
	/// <summary>
	/// Width in 32-pixel tiles with a fixed height of 11; for example a width of 256 gives 8 by 11.
	/// </summary>
	private V2 screenSizeInTiles = new V2();
	
	private Engine engine;
	
	private ShipSelect stateShipSelect;
	
	private BonusCount stateBonusCount;

	private MissionManager missionManager;
	private BeastiaryManager beastiaryManager;
	
	/// <summary>
	/// Returned by shouldQuit and reset to false by quickInit; it is never set to true within this
	/// class.
	/// </summary>
	public bool exit;
	
	/// <summary>
	/// Filled in by engineInitialized with both x values at 128 and both y values at 0.
	/// </summary>
	private V4 clippingArea = new V4();
	
	/// <summary>
	/// Aim target used only while the bestiary state is active, so aimed enemies shown there have
	/// something to track.
	/// </summary>
	private GameObject beastiaryPlayer = new GameObject();
	
	/// <summary>
	/// Read from resources in createWindows and used only to build the version text.
	/// </summary>
	private String version;
	
	/**
	 * two button presses ("Control", "Controller_Config") flip the flag back and forth on PC (and XBOX)
	 * with this setup the configuration will stay always on when entered
	 */
	private ControlConfigScreen controls;
	private VolumeConfigScreen volumeControl;
	
	private Font fontSpecial;
	
	private MusicHandler musicHandler;
	
	private Font font,font16;
	
	private Player player;
	
	/// <summary>
	/// Created in createWindows with 1475000 and also handed to the Player, so it must exist before
	/// engineInitialized builds the Player.
	/// </summary>
	private ExtendEvery extend;
	
	private Image2D whiteSquare, pressStartPic;
	
	/// <summary>
	/// Starts as the inverse of showStartScreen and is set to true by Start on either of the first
	/// two controllers; it is never set back to false here.
	/// </summary>
	private bool pressedStart;
	
	public  WindowsFocusGroupCollection windowsFocusGroupCollection;
	
	/// <summary>
	/// Horizontal offset that centres a 192-pixel-wide layout; a width of 256 gives 32, and widths
	/// under 192 give a negative value.
	/// </summary>
	private int dx;
	
	private SingleVoicePlayer singleVoicePlayer;
	
	private String wallPaperOn = "Wall Paper: On";
	private String wallPaperOff = "Wall Paper: Off";
	
	/// <summary>
	/// Set only by the wallpaper actions in actionFired and used to pick the ${wallpaper} text.
	/// </summary>
	private bool wallPaper;
	
	/// <summary>
	/// Built once in createWindows and returned for every ${version} request.
	/// </summary>
	private ColoredCharacterIntArray versionWithVersionTextCCIA;

	/// <summary>
	/// Writes the static width fields, so any code that reads BeastSTG.SCREEN_WIDTH afterwards sees
	/// w. With w = 256: half width 128, tile width 8, dx 32. With w = 193, integer division gives a
	/// half width of 96 and a dx of 0.
	/// </summary>
	public BeastSTG(int platform, bool showStartScreen, int w) {
		SCREEN_WIDTH = w;
		SCREEN_HALF_WIDTH = (int) (w / 2);
		this.platform = platform;
		
		this.pressedStart = !showStartScreen;
		
		this.screenSizeInTiles.x = SCREEN_WIDTH / 32;
		this.screenSizeInTiles.y = 11;
		
		this.dx = (SCREEN_WIDTH - 192) / 2;
	}

	/// <summary>
	/// Loads the shared menu windows and builds the version and extend texts; it must run before
	/// engineInitialized, which passes this.extend to the Player.
	/// </summary>
	public  void createWindows (WindowCollection windowCollection, Engine engine) {
		
		this.version = StaticHolder.resources.getVersion();
		String v = "Version " + this.version;
		this.versionWithVersionTextCCIA = this.toCCIA(v);
		
		this.extend = new ExtendEvery(1475000);

		// The group collection receives this object as its action listener, so button actions from
		// the loaded windows arrive in actionFired.
		this.windowsFocusGroupCollection = new WindowsFocusGroupCollection(40, this, windowCollection);
		BackgroundCollection backgroundCollection = new BackgroundCollection(10);

		// The XBOX platform loads its own layout file, and every other platform shares the default
		// one.
		if (this.platform == GameStart.XBOX) {
			engine.windowLoader.load("windows/diverse_xbox.w2d", this.windowsFocusGroupCollection, windowCollection, 
				engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);
		} else {
			engine.windowLoader.load("windows/diverse.w2d", this.windowsFocusGroupCollection, windowCollection, 
				engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);
		}
		
		// Focus is set only after loading, so the first loaded focusable component receives it.
		this.windowsFocusGroupCollection.focusFirst();
		
		Flash flash = new Flash(1, 0, 0);
		this.windowsFocusGroupCollection.setFocusFlashForAll(flash);

		// Shifts the top windows right by dx so the 192-wide layout sits centred on a wider
		// screen.
		engine.windowCollection.moveTopWindows(this.dx, 0);
	}

	/// <summary>
	/// Builds everything in dependency order: the engine field first, then shared resources,
	/// managers, the player, states, registration, bestiary load and the title state.
	/// </summary>
	public  void engineInitialized (Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
		
		// Must be assigned before setUpShadowsAndBestiary, which reads this.engine to fetch the
		// oval shadow image.
		this.engine = engine;
		
		// A saved value of "off" disables the wallpaper with -1; any other or missing value leaves
		// the resource setting untouched.
		if ("off".Equals(StaticHolder.resources.loadString("wallpaper"))) {
			StaticHolder.resources.setWallPaper(-1);
		}
		
		this.pressStartPic = engine.imageCollection.getImage("unsourced/press_start_pic.png");

		this.whiteSquare = engine.imageCollection.getImage("unsourced/white32x32.png");
		// The fade covers the screen width and a height of 320 + 32 = 352 pixels, using the white
		// square image.
		Transition transition = new FadeBlackTransition(this.whiteSquare, SCREEN_WIDTH, 320 + 32, 15);
		engine.transitionManager.setIsOkToUpdateDuringTransit(true);
		
		this.font = engine.getFontCollection().getFont("font.png");
		this.font16 = engine.getFontCollection().getFont("font_16h.png");
		
		this.clippingArea.x0 = 128;
		this.clippingArea.y0 = 0;
		this.clippingArea.x1 = 128;
		this.clippingArea.y1 = 0;
		
		// Shadow layers 3 and 4, shared by the player, the Playing state and the smaller enemies
		// configured below.
		LayerList shadowLayers = new LayerList(2);
		shadowLayers.add(3);
		shadowLayers.add(4);
		
		
		// One nine-patch background shared by the bestiary, mission manager, ship select and map
		// states.
		NinePatchBackground nodeBackground = new NinePatchBackground(engine.imageCollection.getImage("unsourced/ms_9p.png"), null, 0.8f);
		this.beastiaryManager = new BeastiaryManager(engine, 50, this.font, this.font16, nodeBackground);
		// Must run before beastiaryManager.load so that every entry is registered when loading
		// happens.
		this.setUpShadowsAndBestiary(engine.getScriptCollection(), this.beastiaryManager, gameObjectPropertiesCollection, shadowLayers, engine.imageCollection);
		
		this.singleVoicePlayer = new SingleVoicePlayer(engine, 10);
		
		// Pickup sound shared by the volume screen and the bonus count state.
		SoundAdapter c = engine.soundEffectCollection.get("sounds/beast_pickup.wav");

		Image2D hudBackground = engine.imageCollection.getImage("hud_bkg.png");
		
		this.missionManager = new MissionManager(engine, nodeBackground, hudBackground, this.beastiaryManager);
		
		// Receives this.extend from createWindows and the shared mission manager, so mission and
		// extend progress both go through the Player.
		this.player = new Player(engine, this.singleVoicePlayer, gameObjectPropertiesCollection, 320, this.font, shadowLayers, this.missionManager, hudBackground, this.extend);
		
		// PC and XBOX use the same special font, and every other platform uses the alternative
		// one.
		if (this.platform == GameStart.XBOX || this.platform == GameStart.PC) {
			this.fontSpecial = engine.getFontCollection().getFont("font_special_xbox.png");
		} else {
			this.fontSpecial = engine.getFontCollection().getFont("font_special_ouya.png");
		}
		
		this.controls = new ControlConfigScreen(this.font, this.font16, this.fontSpecial, this.player);
		this.volumeControl = new VolumeConfigScreen(this.font, c);
		
		NavigationArrowsHandler navigationArrowsHandler = new NavigationArrowsHandler(engine);
		
		this.musicHandler = new MusicHandler(engine);
		
		// Ping sound shared by ship select, mission select and the map state.
		SoundAdapter d = engine.soundEffectCollection.get("sounds/ping.wav");
		this.stateManager = new StateManager(10, engine, transition);
		// The same shadow layer list is passed in two argument positions.
		this.statePlaying = new Playing(engine, this, this.singleVoicePlayer, gameObjectPropertiesCollection, this.font,
				this.player, shadowLayers, this.missionManager, this.beastiaryManager, shadowLayers, this.musicHandler);
		// getBackgroundPosition reads statePlaying.backgroundPosition, so this line would fail if
		// it came before the Playing state is created.
		CommonBackground commonBackground = new CommonBackground(engine, this.getBackgroundPosition());
		
		Title titleState = new Title(this, this.beastiaryManager, this.font, engine, commonBackground, this.musicHandler, this.whiteSquare);
		this.stateShipSelect = new ShipSelect(d, commonBackground, engine, this.player,
				this.font, this.font16, nodeBackground, hudBackground, navigationArrowsHandler);
		this.stateBonusCount = new BonusCount(this.font, this.font16, c, this.player, commonBackground);

		MissionSelect stateMissionSelection = new MissionSelect(this.dx, d, engine, this.font, this.font16,
			this.missionManager, commonBackground);
		Beastiary stateBeastiary = new Beastiary(engine, this.beastiaryManager, commonBackground, navigationArrowsHandler);
		BeastStageMap stateMap = new BeastStageMap(this.dx, d, engine, this.font, this.font16,this.player,commonBackground, nodeBackground, hudBackground, this.musicHandler);
		
		Ending stateEnding = new Ending(engine, this.font, this.player, commonBackground);
		
		// Each state is stored under its STATE_ constant, which later isState and set calls rely
		// on.
		this.stateManager.add(STATE_TITLE, titleState);
		
		this.stateManager.add(STATE_PLAYING, this.statePlaying);
		this.stateManager.add(STATE_SHIPSELECT, this.stateShipSelect);
		this.stateManager.add(STATE_BONUSCOUNT, this.stateBonusCount);
		
		this.stateManager.add(STATE_MISSIONSELECTION, stateMissionSelection);
		this.stateManager.add(STATE_BEASTIARY, stateBeastiary);
		this.stateManager.add(STATE_MAP, stateMap);
		this.stateManager.add(STATE_ENDING, stateEnding);

		// Loading comes after all states and bestiary entries exist.
		this.beastiaryManager.load();
		this.stateManager.set(STATE_TITLE);
	}

	/// <summary>
	/// Gives each enemy property set its shadow and auto-aim parts, then registers bestiary
	/// entries. Shoulder parts get shadows but no entry, boss entries pass a null icon, and one
	/// queen property set is registered four times with different integer arguments.
	/// </summary>
	private void setUpShadowsAndBestiary(ScriptCollection scripts, BeastiaryManager beastiary, GameObjectPropertiesCollection gameObjectPropertiesCollection, LayerList shadowLayers, ImageCollection images) {
		 
		// A single default color instance is shared by every shadow set up below.
		EngineColor color = new EngineColor();
		
		GameObjectProperties ge1 = gameObjectPropertiesCollection.get("beetle.g2d");
		ge1.setShadow(0.3f, 1f, 1f, 0.1f, 1f, 1f, color);
		ge1.animatedObject.setAutoAimFor("head", 1);
		beastiary.add("Sphaeridium", "A beetle like creature with no flying ability.", ge1, images.getImage("icon_beetle.png"), 0, scripts.get("beetle.txt"), 0);
		
		GameObjectProperties ge2 = gameObjectPropertiesCollection.get("big_beetle.g2d");
		ge2.setShadow(0.3f, 4, 4, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Sphaeridium Plus", "A large beetle like creature with no flying ability.", ge2, images.getImage("icon_big_beetle.png"), 0, scripts.get("big_beetle.txt"), 0);
		
		GameObjectProperties ge3 = gameObjectPropertiesCollection.get("hole.g2d");
		ge3.setShadow(0.3f, 4, 4, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Cavus", "Buried in a hole in the ground, the pearl parts are guarding the entrance.", ge3, images.getImage("icon_hole.png"), 0, scripts.nullScript, 0);

		GameObjectProperties ge4 = gameObjectPropertiesCollection.get("popcorn_0.g2d");
		ge4.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Cyanea", "A flying jelly fish creature with pearled tentacles.", ge4, images.getImage("icon_popcorn_0.png"), 0, scripts.nullScript, 0);
		
		GameObjectProperties ge5 = gameObjectPropertiesCollection.get("shell.g2d");
		ge5.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Concha", "A flying sea shell creature with a hard pearl layer. Used as a shield by larger creatures.", ge5, images.getImage("icon_shell.png"), 0, scripts.get("shell.txt"), 0);
		
		GameObjectProperties ge6 = gameObjectPropertiesCollection.get("sneaker.g2d");
		ge6.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Lucanidae", "A fast flying and light pearled creature. Will home in on enemies when threatened.", ge6, images.getImage("icon_sneaker.png"), 0, scripts.get("sneaker.txt"), 0);
		
		GameObjectProperties ge7 = gameObjectPropertiesCollection.get("medium_1.g2d");
		ge7.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Vires", "A creature that will drop its source of power when killed. Highly deadly.", ge7, images.getImage("icon_medium_1.png"), 0, scripts.get("medium_1_top.txt"), 0);
		
		GameObjectProperties ge8 = gameObjectPropertiesCollection.get("medium_2.g2d");
		ge8.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Cassidini", "This creatures movement will confuse its enemies into a hypnotic state. Then unleash it's deadly attack.", ge8, images.getImage("icon_medium_2.png"), 0, scripts.get("medium_2_side.txt"), 0);
		
		GameObjectProperties ge9 = gameObjectPropertiesCollection.get("medium_3.g2d");
		ge9.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Coccineus", "Imitating the orignal ladybug, this flying creature looks harmless but is highly deadly. Rare.", ge9, images.getImage("icon_medium_3.png"), 0, scripts.get("medium_3_top.txt"), 0);
		
		// Read through this.engine rather than the images parameter, which requires the engine
		// field to already be set.
		Image2D ovalImage = this.engine.imageCollection.getImage("oval_shadow.png");
		
		GameObjectProperties ge10 = gameObjectPropertiesCollection.get("boss_1.g2d");
		ge10.setShadowWithImage(ovalImage, 0.3f, 4f, 52f, 0.1f, 1f, 1f, color, null);
		beastiary.add("Guardian I", "One of the Akoya Lords. No other data were managed to be retrieved.", ge10, null, 0, scripts.nullScript, 0);
		
		// Configured for its shadow only; no bestiary entry is added for it.
		GameObjectProperties ge11 = gameObjectPropertiesCollection.get("boss_1_shoulder.g2d");
		ge11.setShadow(0.3f, 16f, 16f, 0.1f, 1f, 1f, color, null);
		
		// No shadow is set for this entry or the next one.
		GameObjectProperties ge12 = gameObjectPropertiesCollection.get("boss_2.g2d");
		beastiary.add("Guardian II", "The 2nd Akoya Lord encountered. No other data were managed to be retrieved.", ge12, null, 1, scripts.nullScript, 0);
		
		GameObjectProperties ge13 = gameObjectPropertiesCollection.get("boss_3.g2d");
		beastiary.add("Guardian III", "The 3rd Akoya Lord encountered. No other data were managed to be retrieved.", ge13, null, 1, scripts.nullScript, 0);

		
		GameObjectProperties ge14 = gameObjectPropertiesCollection.get("boss_4.g2d");
		ge14.setShadowWithImage(ovalImage, 0.3f, 0, 32f, 0.1f, 2f, 1f, color, null);
		ge14.animatedObject.setAutoAimFor("head", 1);
		ge14.animatedObject.setAutoAimFor("head2", 1);
		beastiary.add("Guardian IV", "The 4th Akoya Lord encountered. No other data were managed to be retrieved.", ge14, null, 1, scripts.nullScript, 0);
		
		GameObjectProperties ge15 = gameObjectPropertiesCollection.get("boss_5.g2d");
		ge15.setShadowWithImage(ovalImage, 0.3f, 0, 72f, 0.1f, 1f, 1f, color, null);
		beastiary.add("Guardian V", "The 5th Akoya Lord encountered. No other data were managed to be retrieved.", ge15, null, 1, scripts.nullScript, 0);
		
		
		GameObjectProperties ge16 = gameObjectPropertiesCollection.get("boss_5_shoulder.g2d");
		ge16.setShadow(0.3f, 12, 12, 0.1f, 1, 1, color, null);

		GameObjectProperties ge17 = gameObjectPropertiesCollection.get("boss_6.g2d");
		ge17.setShadowWithImage(ovalImage, 0.3f, 0, 42f, 0.1f, 3f, 1.5f, color, null);
		beastiary.add("Guardian VI", "The 6th Akoya Lord encountered. No other data were managed to be retrieved.", ge17, null, 1, scripts.nullScript, 0);
		
		
		GameObjectProperties ge18 = gameObjectPropertiesCollection.get("boss_6_shoulder.g2d");
		ge18.setShadow(0.3f, 24, 24, 0.1f, 1, 1, color, null);
		ge18.animatedObject.setAutoAimFor("unnamed#4", 1);
		
		GameObjectProperties ge19 = gameObjectPropertiesCollection.get("boss_7.g2d");
		ge19.setShadowWithImage(ovalImage, 0.3f, 0, 52f, 0.1f, 1.5f, 1f, color, null);
		beastiary.add("Guardian VII", "The Mabe Over Lord encountered. No other data were managed to be retrieved.", ge19, null, 1, scripts.nullScript, 0);

		
		// The same property set backs all four Regina Partum entries, each with its own icon and
		// integer arguments.
		GameObjectProperties ge20 = gameObjectPropertiesCollection.get("queen_birth_1.g2d");
		beastiary.add("Regina Partum I", "Lords are born underground. These crawling up to the surface events are called Regina Partum.", ge20, images.getImage("icon_queen_birth_1.png"), 1, scripts.nullScript, 1);
		beastiary.add("Regina Partum II", "Lords are born underground. These crawling up to the surface events are called Regina Partum.", ge20, images.getImage("icon_queen_birth_2.png"), 0, scripts.nullScript, 0);
		beastiary.add("Regina Partum III", "Lords are born underground. These crawling up to the surface events are called Regina Partum.", ge20, images.getImage("icon_queen_birth_3.png"), 2, scripts.nullScript, 2);
		beastiary.add("Regina Partum IV", "Lords are born underground. These crawling up to the surface events are called Regina Partum.", ge20, images.getImage("icon_queen_birth_4.png"), 3, scripts.nullScript, 3);

		GameObjectProperties ge21 = gameObjectPropertiesCollection.get("queen_birth_shield.g2d");
		ge21.setShadow(0.3f, 8f, 8f, 0.1f, 1f, 1f, color, null);
		beastiary.add("Arma Partum", "The shield of the unborn queens. After their queen is born they die.", ge21, images.getImage("icon_queen_birth_shield.png"), 0, scripts.nullScript, 0);
		
		GameObjectProperties ge22 = gameObjectPropertiesCollection.get("cage.g2d");
		beastiary.add("Caged Aurum", "A caged creature of the enslaved pearls from Mabe. Grateful when released.", ge22, images.getImage("icon_cage.png"), 0, scripts.nullScript, 0);

		GameObjectProperties ge23 = gameObjectPropertiesCollection.get("snake.g2d");
		ge23.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		ge23.animatedObject.setAutoAimFor("head", 1);
		beastiary.add("Anguem", "A snake like creature having evolved from <255,128,0>Vires.", ge23, images.getImage("icon_snake.png"), 0, scripts.nullScript, 0);

		GameObjectProperties ge24 = gameObjectPropertiesCollection.get("popcorn_1.g2d");
		ge24.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Cyanea Plus", "The evolved form  of the Cyanea. Only seen in the country of Mabe.", ge24, images.getImage("icon_manet_plus.png"), 0, scripts.get("popcorn_1_top.txt"), 0);

		GameObjectProperties ge25 = gameObjectPropertiesCollection.get("wing.g2d");
		ge25.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Wing", "A Broad wing. Only seen in the country of Mabe.", ge25, images.getImage("icon_wing.png"), 0, scripts.get("wing.txt"), 0);

		GameObjectProperties ge26 = gameObjectPropertiesCollection.get("psyg.g2d");
		ge26.setShadow(0.3f, 16, 16, 0.1f, 1, 1, color, shadowLayers);
		beastiary.add("Psyg", "Resemble a certain monster. Only seen in the country of Mabe.", ge26, images.getImage("icon_psyg.png"), 0, scripts.get("psyg.txt"), 0);

		GameObjectProperties ge27 = gameObjectPropertiesCollection.get("water_hazard.g2d");
		beastiary.add("Water Hazard", "Seen coming out of the water.", ge27, images.getImage("icon_water_hazard.png"), 0, scripts.get("water_hazard.txt"), 0);
		
	}
	
	/// <summary>
	/// While the bestiary screen is active, emitters are accepted without running any gameplay
	/// logic; otherwise the Playing state decides.
	/// </summary>
	public bool emmiterCreated (int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
		
		if (this.stateManager.isState(BeastSTG.STATE_BEASTIARY)) {
			return true;
		}

		return this.statePlaying.emmiterCreated(objectType, gameObject, script, gameObjectManager, engine, createdBy);
	}

	/// <summary>
	/// Always returns null.
	/// </summary>
	public GameObject emmiterWillCreate (Engine engine, GameObject gameObject, GameObject createdBy) {
		return null;
	}

	public bool emmiterWillCreateBulletPattern (BulletPatternInitVariables bulletPatternInitVariables) {
		return this.statePlaying.emmiterWillCreateBulletPattern(bulletPatternInitVariables);
	}
	
	/// <summary>
	/// Reacts only during play: each enemy is reported to the mission and bestiary managers and
	/// then to the Playing state.
	/// </summary>
	public  void objectCreated (GameObject gameObject, GameObject createdBy, Engine engine) {
		if (this.stateManager.isState(STATE_PLAYING)) {
			if (gameObject.objectType == GameObjectManager.ENEMY) {
				this.missionManager.missionObjectCreated(gameObject.propertiesName);
				this.beastiaryManager.beastEncountered(gameObject.properties, gameObject.extraInteger);
				this.statePlaying.objectCreated(gameObject);
			}
			
			// the final boss music needs to be loaded when final boss spawns
			if ("warning_sign.g2d".Equals(gameObject.propertiesName) || "boss_7.g2d".Equals(gameObject.propertiesName)) {
				this.musicHandler.stop();
				this.musicHandler.play(MusicHandler.BOSS_SONG);
				// The spawned object is pinned to the screen at the horizontal centre, 100 pixels
				// down, after the music switches to the boss song; only the warning sign is also
				// moved to z 5.
				gameObject.relative.value = RelativeType.SCREEN;
				gameObject.position.x = SCREEN_HALF_WIDTH;
				gameObject.position.y = 100;
				if ("warning_sign.g2d".Equals(gameObject.propertiesName)) {
					gameObject.z = 5;
				}
			}
		}
	}

	public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
		return this.statePlaying.collisionOccured(gameObject1, gameObject2, engine);
	}

	public void objectDead(GameObject go, Engine e) {
		this.statePlaying.objectDead(go, e);
	}

	/// <summary>
	/// Draws nothing until Start is pressed, then the active config overlays, the current state and
	/// finally the music overlay.
	/// </summary>
	public  void draw (Engine engine) {
		if (!this.pressedStart) {
			return;
		}
		if (this.controls.active) {
			this.controls.draw();
		}
		if (this.volumeControl.active) {
			this.volumeControl.draw();
		}
		
		this.stateManager.draw(engine);
		this.musicHandler.draw(this.font);
	}
	
	/// <summary>
	/// Draws only before Start is pressed; the text sits at y 352 - 32 - 32 - 2 = 286.
	/// </summary>
	public void drawPressStartScreen (Engine engine) {
		if (this.pressedStart) {
			return;
		}
	
		this.pressStartPic.draw(SCREEN_HALF_WIDTH, 0, 0, -this.pressStartPic.getHeight() / 2, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);
		this.font16.drawAnchoredText(SCREEN_HALF_WIDTH, 352 - 32 - 32 - 2, "Press Start", Font.CENTERED, Font.ORANGE, Font.BLACK, 1, 2);
	}

	public  bool shouldQuit() {
		return this.exit;
	}

	/// <summary>
	/// On stage 3, layer 2 is drawn black at 0.3 alpha; since the result is always true, no layer
	/// is ever skipped.
	/// </summary>
	public bool willDrawLayer (BackgroundLayerData backgroundLayerData) {
		
		if (this.statePlaying.getCurrentStage() == 3 && backgroundLayerData.layerIndex == 2) {
			backgroundLayerData.alpha = 0.3f;
			backgroundLayerData.color.r = 0;
			backgroundLayerData.color.g = 0;
			backgroundLayerData.color.b = 0;
		}

		return true;
	}
	
	/// <summary>
	/// Resolves the three window text placeholders; the wallpaper text is rebuilt on every call,
	/// and any other text gives null.
	/// </summary>
	public ColoredCharacterIntArray getText (String text) {
		if ("${version}".Equals(text)) {
			return this.versionWithVersionTextCCIA;
		}
		if ("${extend}".Equals(text)) {
			return this.extend.extendEveryCCIA;
		}
		if ("${wallpaper}".Equals(text)) {
			if (this.wallPaper) {
				return this.toCCIA(this.wallPaperOn);
			}
			return this.toCCIA(this.wallPaperOff);
		}
		return null;
	}
	
	/// <summary>
	/// Sizes the array to the string length and colors every character white.
	/// </summary>
	private ColoredCharacterIntArray toCCIA (String txt) {
		ColoredCharacterIntArray c = new ColoredCharacterIntArray(txt.Length);
		c.add(txt, Font.WHITE);
		return c;
	}

	public  V2 getScreenSizeInTiles() {
		return this.screenSizeInTiles;
	}

	public  void removed (GameObject gameObject, Engine engine) {
		this.statePlaying.objectRemoved(gameObject);
	}

	public V2 getPlayerPosInScreenSpace () {
		return this.statePlaying.getPlayerPosInScreenSpace();
	}

	public  Script getBulletPatternScript (int type) {
		return this.statePlaying.getBulletPatternScript(type);
	}

	public  GameObject getBulletPatternGameObject (int type, float x, float y) {
		return this.statePlaying.getBulletPatternGameObject(type, x, y);
	}

	/// <summary>
	/// In the bestiary state it returns the shared aim object, reset each call to a screen-relative
	/// point at half width and y 400 with collision on.
	/// </summary>
	public  GameObject getPlayerObjectForAim (GameObject gameObject) {
		if (this.stateManager.isState(STATE_BEASTIARY)) {
			this.beastiaryPlayer.relative.value = RelativeType.SCREEN;
			this.beastiaryPlayer.position.init(BeastSTG.SCREEN_HALF_WIDTH, 400);
			this.beastiaryPlayer.collisionActive = true;
			return this.beastiaryPlayer;
		}
		return this.statePlaying.getPlayerObjectForAim(gameObject);
	}

	/// <summary>
	/// Depends on statePlaying and fails if called before engineInitialized has created it.
	/// </summary>
	public  V2 getBackgroundPosition() {
		return this.statePlaying.backgroundPosition;
	}
	
	public V4 getClippingArea () {
		return this.clippingArea;
	}

	public bool shouldRunShowingWindow() {
		return false;
	}
	
	/// <summary>
	/// For player 0, an active config screen takes all input and play input is skipped; other
	/// players still reach the Playing state.
	/// </summary>
	public  void mainCharacterUpdate (int player, WindowInputHelper inputAdapter, Engine engine) {
		if (player == 0) {
			if (this.controls.active) {
				this.controls.update(inputAdapter, engine);
				return;
			}

			if (this.volumeControl.active) {
				this.volumeControl.update(inputAdapter, engine);
				return;
			}
		}

		if (this.stateManager.isState(STATE_PLAYING)) {
			this.statePlaying.mainCharacterUpdate(player, inputAdapter, engine);
		}
	}
	
	/// <summary>
	/// Reads Start from adapters 0 and 1, so the array needs at least two entries. The state
	/// manager updates even before Start, but music and voice updates wait for it, and the result
	/// reports whether Start has been pressed.
	/// </summary>
	public bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters) {
		
		if (inputAdapters[0].isPressed(WindowInputHelper.START) || inputAdapters[1].isPressed(WindowInputHelper.START)) {
			this.pressedStart = true;
		}
		
		this.stateManager.update(engine, inputAdapters);
		if (!this.pressedStart) {
			return this.pressedStart;
		}
		
		this.musicHandler.update();
		this.singleVoicePlayer.update();
		
		return this.pressedStart;
	}
	
	public bool shouldEngineControlledObjectAndBackgroundBeUpdated() {
		return true;
	}
	
	public void energyDecrease (int[] energyDecreses) {
		// should not be called
	}
	
	public  void gotFocused (WindowComponent component) {
	}

	public  void gotPressed (WindowButton component, int button, int controllerIndex) {
	}

	/// <summary>
	/// Aspect and config actions are accepted only from controller 0, wallpaper actions from any
	/// controller, and anything unmatched goes to the current state.
	/// </summary>
	public  void actionFired (String action, String parameter, int controllerIndex) {
		if ("toggle_aspect".Equals(parameter) && controllerIndex == 0) {
			StaticHolder.resources.changeScreenSize(true);
			return;
		}
		if ("control_config".Equals(parameter) && controllerIndex == 0) {
			// The current window is captured before showWindow changes it, so the config screen is
			// given the window that was showing.
			WindowComponent c = this.engine.windowCollection.getCurrentWindow();
			this.engine.windowCollection.showWindow("", true);
			this.controls.activate(c);
			return;
		}
		if ("volume_config".Equals(parameter) && controllerIndex == 0) {
			WindowComponent c = this.engine.windowCollection.getCurrentWindow();
			this.engine.windowCollection.showWindow("", true);
			this.volumeControl.activate(c);
			return;
		}
		
		// Updates the flag, resources, the wallpaper window and the saved setting that
		// engineInitialized reads back on the next start.
		if ("wallpaper_on".Equals(parameter)) {
			this.wallPaper = true;
			StaticHolder.resources.setWallPaper(0);
			this.engine.windowCollection.showWindow("wallpaper", true);
			StaticHolder.resources.saveString("on", "wallpaper");
			return;
		}
		
		if ("wallpaper_off".Equals(parameter)) {
			this.wallPaper = false;
			StaticHolder.resources.setWallPaper(-1);
			this.engine.windowCollection.showWindow("wallpaper", true);
			StaticHolder.resources.saveString("off", "wallpaper");
			return;
		}

		this.stateManager.getState().actionFired(this.stateManager, this.engine, action, parameter, controllerIndex);
	}

	public  void fireBulletPattern (int bulletPattern, GameObject gameObject) {
		this.statePlaying.fireBulletPattern(bulletPattern, gameObject);
	}

	/// <summary>
	/// Clears the quit flag and shows the title window.
	/// </summary>
	public void quickInit() {
		this.exit = false;

		this.engine.windowCollection.showWindow("title", true);
	}
} // class
} // namespace
