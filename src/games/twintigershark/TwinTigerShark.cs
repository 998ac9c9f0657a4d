/*
 * Runs the game side of a scrolling shooter on top of the engine: one instance receives the
 * engine's callbacks for setup, per-frame updates, drawing, object creation, collisions, deaths,
 * window actions and finished transitions. engineInitialized restores settings, hiscores and
 * assets and then starts stage 1 as a demo driven by a recorded input file. frameUpdate runs the
 * countdowns for the logo, stage clear, player death, cutscene bonus and ending, and when one
 * reaches zero it sets shouldBeCutscene, shouldBeDemo, shouldClear or shouldUseCheckPoint and
 * starts a fade. transitionInDone reads those flags to load the cutscene, the ending, the demo or
 * the next stage, so they must be set before the fade begins. The scroll position returned by
 * getBackgroundPosition is shared by culling, aiming, spawning and point popups, and hiscores live
 * in three five-entry lists, one per difficulty.
 */
using System.Collections.Generic;

using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.gameobject;
using com.alrania.engine.adapters;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.font;
using com.alrania.engine.obstacles;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameadapters;

using com.alrania.engine.transitions;

using com.alrania.engine.windowsystem;
using com.alrania.engine.background;

namespace com.alrania.games.twintigershark {
    /// <summary>
    /// The same instance is handed to windows, focus groups and transitions as their listener, so
    /// window button events come back through actionFired and completed fades through
    /// transitionInDone.
    /// </summary>
    public class TwinTigerShark : EngineCallback, TransitionListener, WindowActionListener {
        /// <summary>
        /// Frames the logo stays up; only the OUYA branch of engineInitialized starts this
        /// countdown, and frameUpdate shows the title window when it reaches zero.
        /// </summary>
        private const int TALDAREL_LOGO_TIMER_MAX = 240;
        /// <summary>
        /// stageOver treats a nextStage of 5 or more as the end of a loop, so STAGE_6 (index 5) is
        /// never reached by counting up; it is only entered through the loop handling in stageOver.
        /// </summary>
        private const int MAX_STAGES_FIRST_LOOP = 5;

        /// <summary>
        /// Indices into hiscoreListHolder, windowHiscoreList, hiscoresWindowName and
        /// filenameExtensions. They differ from the difficulty ids below (EASY is 1 there but 0
        /// here), and startStage does the mapping.
        /// </summary>
        private const int HISCORES_EASY = 0;
        private const int HISCORES_HARD = 1;
        private const int HISCORES_INSANE = 2;

        /// <summary>
        /// Compared against the platform value passed to the constructor; the other platforms are
        /// the GameStart constants. Touch has no title window, auto-bombs on hit and draws its own
        /// tap-to-start screen.
        /// </summary>
        private const int TOUCH_PLATFORM = 5;

        /// <summary>
        /// Stage indices pick the music track, the repeatEdgeTab entry and the scene file "stage_"
        /// + index + "_new.s2d".
        /// </summary>
        public const int STAGE_1 = 0;
        public const int STAGE_2 = 1;
        public const int STAGE_3 = 2;
        public const int STAGE_4 = 3;
        public const int STAGE_5 = 4;
        public const int STAGE_6 = 5;

        /// <summary>
        /// Zero-based loop counter; getStageAsText adds one for display, so LOOP_1 at STAGE_3 reads
        /// "1-3".
        /// </summary>
        public const int LOOP_1 = 0;
        public const int LOOP_2 = 1;
        public const int LOOP_3 = 2;

        /// <summary>
        /// currentStage is the stage being played; nextStage is written by stageOver and
        /// actionFired and only consumed by transitionInDone when the following stage is started.
        /// </summary>
        public int currentLoop = LOOP_1;
        public int currentStage = STAGE_1;
        private int nextStage = STAGE_1;

        /// <summary>
        /// Frame counts. A normal death waits 280 frames before the checkpoint restart; at game
        /// over or in the demo it waits 1120, the game-over tune starts when the count falls to
        /// 980, and draw shows the game-over image only below that, so the image appears 140 frames
        /// after the death.
        /// </summary>
        private const int PLAYER_DEAD_COUNTER_MAX = 280;
        private const int PLAYER_DEAD_COUNTER_MAX_AT_GAME_OVER = 1120;
        private const int PLAYER_DEAD_GAME_OVER_MUSIC_START = 980;
        /// <summary>
        /// Frames between the boss kill and the fade to the cutscene; stageOver stretches it by 2.5
        /// to 600 on the second-loop final stage.
        /// </summary>
        private const int STAGE_CLEAR_COUNTER_MAX = 240;

        /// <summary>
        /// Map layer queried by getTileForWorldPosition in emmiterCreated, collisionOccured and
        /// objectDead; willDrawLayer returns false for it, so it is looked up but not drawn.
        /// </summary>
        public const int TANK_LAYER = 6;
        public const int LAYER_LAND1 = 2;

        /// <summary>
        /// Per-item bonus paid out during the cutscene; each remaining life and bomb pays 5000, a
        /// value repeated literally in draw and frameUpdate.
        /// </summary>
        private const int SMALL_STAR_BONUS_VALUE = 100;
        private const int LARGE_STAR_BONUS_VALUE = 500;

        /// <summary>
        /// Difficulty ids for the in-game setting and difficultyBuffer; NORMAL is shown to players
        /// as "Hard".
        /// </summary>
        public const int NORMAL = 0;
        public const int EASY = 1;
        public const int INSANE = 2;
        public const string EASY_TEXT = "Easy";
        public const string NORMAL_TEXT = "Hard";
        public const string INSANE_TEXT = "Insane";

        /// <summary>
        /// Appended to "ttsn" to give the save name of each hiscore list.
        /// </summary>
        public const string EASY_FILENAME_EXTENSION = "_easy";
        public const string NORMAL_FILENAME_EXTENSION = "_hard";
        public const string INSANE_FILENAME_EXTENSION = "_insane";

        /// <summary>
        /// Length of the ending in frames; drawEndingText scrolls the credits by one pixel every
        /// ten frames of this count, and frameUpdate kills the player when 60 remain.
        /// </summary>
        public const int ENDING_COUNTER_MAX = 7320;

        /// <summary>
        /// Window names of the three hiscore lists; setCurrentlyViewedHiscoreDifficulty maps the
        /// shown window name back to a list index.
        /// </summary>
        public const string HISCORES_EASY_WINDOW_NAME = "hiscores_easy";
        public const string HISCORES_HARD_WINDOW_NAME = "hiscores_hard";
        public const string HISCORES_INSANE_WINDOW_NAME = "hiscores_insane";

        /// <summary>
        /// Scroll position of the 192 by 352 view in world pixels. startStage puts it at the bottom
        /// of the map, frameUpdate moves y up by half a pixel per frame, and the cutscene moves x
        /// instead.
        /// </summary>
        private V2 position = new V2();
        /// <summary>
        /// Set in engineInitialized to x0 = x1 = 128 and y0 = y1 = 0, and handed to the engine
        /// through getClippingArea.
        /// </summary>
        private V4 clippingArea = new V4();
        private V2 screenSizeInTiles = new V2(6, 11);

        private Player player;

        /// <summary>
        /// Passed to every loadAndShowScene call, for stages, cutscenes and the ending alike.
        /// </summary>
        private GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf = new GameObjectInitsToKeepTrackOf(1);

        /// <summary>
        /// Indexed by stage; STAGE_2 and STAGE_6 load the same track file.
        /// </summary>
        SoundAdapter[] music = new SoundAdapter[6];
        /// <summary>
        /// enemyBulletToPlay points to enemyBullet or bossBullet and is chosen per emitted bullet
        /// in emmiterCreated.
        /// </summary>
        SoundAdapter explosion1, explosion1b, explosion2, propeller, playerDead, enemyBullet, bossBullet, pickup, star, star2;

        Image2D gameOver;

        AnimatedImage starImage, star2Image;

        private GameObject expl4Init = new GameObject();
        private GameObject debrisInit, debrisInitLarge;

        public GameObject ebe1Init = new GameObject();
        public GameObject patternType0Init = new GameObject();

        public Script ebe1InitScript;
        public Script patternType0InitScript;
        public Script ebe1Loop2Script, ebe2Loop2Script, ebe3Loop2Script;
        public Script ebe1EasyScript, ebe2EasyScript, ebe3EasyScript;

        /// <summary>
        /// Ten slots, of which engineInitialized fills indices 0 to 5, one per stage; startStage
        /// passes the stage's value to map.repeatEdge and the ending reuses the STAGE_2 value.
        /// </summary>
        private int[] repeatEdgeTab = new int[10];

        /// <summary>
        /// recordingTime counts live frames while a game is recorded; playBackTime counts frames of
        /// demo or playback and is the time the demo adapter is advanced to.
        /// </summary>
        private int playBackTime = 0;
        private int recordingTime = 0;
        private bool shouldBeDemo = true;
        /// <summary>
        /// Receives one (time, input name, value) record per changed input during live play, up to
        /// the 50000 given at construction.
        /// </summary>
        private RecordInputContainer recordInputContainer = new RecordInputContainer(50000);
        /// <summary>
        /// Wraps the live input helper so mainCharacterUpdate can ask which inputs changed since
        /// the last setState call.
        /// </summary>
        private InputState inputState;
        private InputStateDifference isd;
        private Engine engine;
        private ControlConfigScreen controls;
        private Script script = new Script();
        private WindowEnterTag windowEnterTag;
        /// <summary>
        /// Capacities match the texts added in engineInitialized: twelve characters for "STAGE
        /// CLEAR!" and eleven for the shorter words.
        /// </summary>
        private CharacterIntArray stageClearCIA = new CharacterIntArray(12);
        private CharacterIntArray stageClear1CIA = new CharacterIntArray(11);
        private CharacterIntArray stageClear2CIA = new CharacterIntArray(11);

        private Flash selectionColor = new Flash(1f, .5f, 1f);

        private string versionWithVersionText;

        /// <summary>
        /// Three windows and three lists, both indexed by the hiscore index (easy, hard, insane).
        /// </summary>
        WindowHiscoreList[] windowHiscoreList = new WindowHiscoreList[3];
        string[] hiscoresWindowName;

        public HiscoreList[] hiscoreListHolder = new HiscoreList[3];

        Script enemyPlane1Script;
        GameObject enemyPlane1Init = new GameObject();

        Script pickupNoWeapon;

        FadeBlackTransition fadeToBlackTrans;
        FadeBrickTransition fadeBrickTrans;

        WindowsFocusGroupCollection windowsFocusGroupCollection;

        /// <summary>
        /// Holds the score, stage and difficulty text of a qualifying game while the tag window is
        /// open; actionFired completes it with the typed tag.
        /// </summary>
        private HiscoreEntry tempForInitialsEntry = new HiscoreEntry();

        /// <summary>
        /// demo starts false here but engineInitialized sets it true before the first stage;
        /// playBack marks replay of a recording started through "start_playback".
        /// </summary>
        public bool demo, playBack = false;

        /// <summary>
        /// The demo plays input read from diverse/demo.txt; demoInputAdapter wraps the playback
        /// adapter so the player can be updated with it as if it were a controller.
        /// </summary>
        private WindowInputHelper demoInputAdapter;
        private InputPlayBackAdapter demoPlayBackAdapter;

        private BoxedFactor factor = new BoxedFactor();

        private CharacterIntArray playBackTimeCIA = new CharacterIntArray(20);

        private Font font, font16h, fontSpecial;
        private Font fontSmall;

        public int platform;

        public bool cheatOn = false;

        private Image2D whiteImage;
        private TrainHandling trainHandling;

        private LegalNotice legalNotice;
        private SoundAdapter musicGameOver;
        private SoundAdapter musicBoss;
        private VolumeConfigScreen volumeControl;

        string wallPaperOn = "Wall Paper: On";
        string wallPaperOff = "Wall Paper: Off";

        string difficultyEasy = "Difficulty: Easy";
        string difficultyNormal = "Difficulty: Hard";
        string difficultyInsane = "Difficulty: Insane";

        private SoundAdapter musicFanfar;

        private bool wallPaper = true;

        private int taldarelLogoTime;
        Image2D taldarelLogo;
        Image2D titleImage;

        /// <summary>
        /// The cutscene starts at this huge count and is shortened to 120 frames once all bonus
        /// items are paid out, so its length depends on how much bonus the player carries.
        /// </summary>
        int cutSceneRunningMax = 99999;

        /// <summary>
        /// Frames the bonus screen waits before paying out the first item.
        /// </summary>
        int cutSceneRunningDelay = 180;

        Difficulty difficultyHandling;
        /// <summary>
        /// difficulty is the setting of the running game; difficultyBuffer is the menu choice,
        /// saved to storage and only copied into difficulty by startStage outside the demo.
        /// </summary>
        int difficulty = EASY;
        DifficultyEasy difficultyEasyHandling = new DifficultyEasy();        
        DifficultyHard difficultyHardHandling = new DifficultyHard();
        DifficultyInsane difficultyInsaneHandling = new DifficultyInsane();

        int difficultyBuffer = EASY;

        private string[] filenameExtensions;

        /// <summary>
        /// boss1 holds the single boss or the first half of a two-part boss, boss2 the second half.
        /// The ids are recorded at creation and bossIsOn requires the object's id still to match,
        /// so a reference whose id has changed no longer counts as the boss.
        /// </summary>
        private GameObject boss1, boss2;
        private int boss1Id, boss2Id;
        /// <summary>
        /// bossTime counts frames with a boss alive and times the support planes; bossTime2 counts
        /// planes spawned and selects their x position.
        /// </summary>
        private int bossTime;

        private int bossNumber;

        private bool shouldQuitB;
        /// <summary>
        /// Counts down after the player's plane dies; reaching zero starts either the checkpoint
        /// restart or the return to the demo.
        /// </summary>
        private int playerDeadCounter;

        /// <summary>
        /// X positions for the enemy planes sent in during boss fights, used in order through
        /// bossTime2 modulo 10. The pairs alternate sides, each summing to 320 (80 and 240, 90 and
        /// 230, and so on).
        /// </summary>
        private float[] bossPlaneTab = new float[10];

        /// <summary>
        /// Read by transitionInDone to choose how the next stage starts: shouldClear resets score
        /// and player state, shouldUseCheckPoint resumes partway up the map.
        /// </summary>
        private bool shouldUseCheckPoint = false, shouldClear = false;

        private V2 tmpV = new V2();

        /// <summary>
        /// Position in the demo recording where updatePlayback resumes; it is returned and passed
        /// back each frame and reset to 0 whenever the demo restarts.
        /// </summary>
        int lastIndex = 0;

        bool shouldBePlayBack = false;
        bool timeToStart = false;

        /// <summary>
        /// Limits bullet sounds: emmiterCreated plays one only while the count is below 2 and adds
        /// one for each qualifying bullet, and frameUpdate subtracts one per unpaused frame, so
        /// after five such bullets in one frame the next ones stay silent for several frames.
        /// </summary>
        int enemyBulletPlayedThisFrame = 0;
        SoundAdapter enemyBulletToPlay;

        /// <summary>
        /// Frames left before the cutscene after a stage clear; while it is above zero collisions
        /// with the player's plane are cut short in collisionOccured.
        /// </summary>
        int stageClearCounter = 0;

        bool paused = false;

        /// <summary>
        /// Counts how many halves of a two-part boss have died or been removed; the stage ends when
        /// it reaches 2.
        /// </summary>
        int twinBoss = 0;

        /// <summary>
        /// Frames since the cutscene began; it times the background slowdown and is used as the
        /// animation frame of the star icons on the bonus screen.
        /// </summary>
        int frameTime = 0;

        bool hasPressedStart = false;

        /// <summary>
        /// Picks the cutscene scene "cut_scene_" + cutSceneStage + ".s2d" and whether draw adds the
        /// "Time Warp!" line.
        /// </summary>
        int cutSceneStage = 0;

        CharacterIntArray bonusCIA = new CharacterIntArray(30);

        bool startEnding = false;
        int endingCounter = 0;

        Flash redFlash = new Flash(1f, 0f, 0f);

        /// <summary>
        /// Running offset of the stage 3 water layers, decreased in willDrawLayer each time layer 0
        /// is drawn.
        /// </summary>
        float waterPos = 0;
        public string version;

        /// <summary>
        /// sinWave is three times the sine of sinWaveCounter and is added to layer 1's vertical
        /// position, giving a wobble of up to three pixels either way.
        /// </summary>
        float sinWave = 0f;
        float sinWaveCounter = 0f;

        bool shouldBeCutscene = false;

        /// <summary>
        /// cutSceneRunningB is true from loading the cutscene until the next transition finishes
        /// and makes willDrawLayer wrap the layers horizontally; cutSceneRunning is the frame
        /// countdown of the bonus screen.
        /// </summary>
        bool cutSceneRunningB = false;
        int cutSceneRunning = 0;
        /// <summary>
        /// Copies of the player's lives and bombs taken when the cutscene loads; the bonus payout
        /// counts these copies down, not the player's own values.
        /// </summary>
        int playerLives;
        int playerBombs;
        int totalBonus;
        float cutSceneBkgSpeed = 0f;
        int bossTime2;

        /// <summary>
        /// When set, draw overlays qrCodeImage and the next FIRE_1 press from player one clears it
        /// and returns to the title.
        /// </summary>
        bool qrCode = false;
        Image2D qrCodeImage;
        public int hiscoreListHiscore;

        /// <summary>
        /// Set by the end-of-game choice; only when true does the cutscene after the final stage
        /// lead into the ending.
        /// </summary>
        bool stopLooping = false;

        /// <summary>
        /// Hiscore index of the game being played; currentDifficultyViewed is the index of the
        /// hiscore window on screen, used by the upload actions.
        /// </summary>
        public int currentDifficulty = 0;

        int currentDifficultyViewed = 0;

        int tempForInitialsEntryDifficulty = 0;

        /// <summary>
        /// False while the demo or title runs; on touch it gates the tap-to-start screen together
        /// with timeToStart.
        /// </summary>
        private bool playingGame = false;

        /// <summary>
        /// Frame counter that only drives the blinking prompt: (timerTime % 120) &lt; 100 shows it
        /// for 100 of every 120 frames.
        /// </summary>
        private int timerTime = 0;

        public TwinTigerShark(int platform) {
            this.platform = platform;
        }

        /// <summary>
        /// Builds the tag entry window and the three hiscore windows in code, then loads the
        /// remaining windows from a layout file chosen by platform. The hiscore windows are added
        /// to windowCollection before the layout file is loaded, and focus is set only after
        /// loading so the loaded windows are included.
        /// </summary>
        public void createWindows(WindowCollection windowCollection, Engine engine) {

            version = StaticHolder.resources.getVersion();
            versionWithVersionText = "Version " + version;

            font = engine.getFontCollection().getFont("font.png");
            font16h = engine.getFontCollection().getFont("font_16h.png");

            // Capacity of 40 focus groups; this instance receives their actions.
            windowsFocusGroupCollection = new WindowsFocusGroupCollection(40, this, windowCollection);

            BackgroundCollection backgroundCollection = new BackgroundCollection(10);

            Image2D cursor = engine.imageCollection.getImage("tag_entry_marker.png");
            // 192 by 352 is the screen size used throughout for the view, windows and transitions.
            windowEnterTag = new WindowEnterTag(cursor, this, 192, 352, "tag_entry", font, font16h);

            WindowHiscoreConfig hiscoreConfig = new WindowHiscoreConfig();
            hiscoreConfig.headline = "Hiscore List";
            hiscoreConfig.screenSize.x = 192;
            hiscoreConfig.screenSize.y = 352;
            hiscoreConfig.spaceCharacter = " ";
            hiscoreConfig.showUploadButton = true;
            hiscoreConfig.backButtonText = "Back";
			// Event fired by the hiscore window's back button on non-touch platforms.
			string backButtonEvent = "title";
			// On touch the back button has no event, except on RETROSPELSMASSAN, which sets "title" below.
			if(platform == TOUCH_PLATFORM) {
				backButtonEvent = "";
			}
            // XBOX swaps uploading for showing a QR code, RETROSPELSMASSAN hides the upload button
            // and uses its own headline and back label, and every other platform keeps
            // "upload_hiscores" with a combined view and upload label.
            string uploadButtonEvent = "upload_hiscores";
            if (platform == GameStart.XBOX) {
                uploadButtonEvent = "show_qr_code";
                hiscoreConfig.uploadButtonText = "Upload Score";
            } else if (platform == GameStart.RETROSPELSMASSAN) {
                hiscoreConfig.showUploadButton = false;
                hiscoreConfig.headline = "Hiscores";
                hiscoreConfig.backButtonText = "Tillbaks";
                backButtonEvent = "title";
            } else {
                hiscoreConfig.uploadButtonText = "View/Upload Hiscores";
            }

            windowCollection.add("tag_entry", windowEnterTag);

            // Each list holds five entries; loadHiscoreList later fills them from storage or with
            // defaults.
            hiscoreListHolder[0] = new HiscoreList(5, "");
            hiscoreListHolder[1] = new HiscoreList(5, "");
            hiscoreListHolder[2] = new HiscoreList(5, "");

			// Touch builds the windows and their buttons with the 16-pixel-high font where the
			// other platforms use the regular font.
			if(platform == TOUCH_PLATFORM) {
                windowHiscoreList[0] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[0], font, font16h);
                windowHiscoreList[1] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[1], font, font16h);
                windowHiscoreList[2] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[2], font, font16h);

                // The first argument of getButtons differs per list ("0", "1", "2"), so each
                // window's buttons are built for its own list index.
                windowHiscoreList[0].addButtons(hiscoreConfig.getButtons("0", this, font16h, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
                windowHiscoreList[1].addButtons(hiscoreConfig.getButtons("1", this, font16h, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
                windowHiscoreList[2].addButtons(hiscoreConfig.getButtons("2", this, font16h, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
            } else {
                windowHiscoreList[0] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[0], font, font);
                windowHiscoreList[1] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[1], font, font);
                windowHiscoreList[2] = new WindowHiscoreList(hiscoreConfig, font16h, hiscoreListHolder[2], font, font);

                windowHiscoreList[0].addButtons(hiscoreConfig.getButtons("0", this, font, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
                windowHiscoreList[1].addButtons(hiscoreConfig.getButtons("1", this, font, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
                windowHiscoreList[2].addButtons(hiscoreConfig.getButtons("2", this, font, backButtonEvent, windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, uploadButtonEvent));
            }


            // All three list windows sit 60 pixels down; only the one named in showWindow is
            // displayed.
            Window window00 = new Window(0, 60, windowHiscoreList[0]);
            Window window01 = new Window(0, 60, windowHiscoreList[1]);
            Window window02 = new Window(0, 60, windowHiscoreList[2]);

            hiscoresWindowName = new string[3];
            hiscoresWindowName[0] = HISCORES_EASY_WINDOW_NAME;
            hiscoresWindowName[1] = HISCORES_HARD_WINDOW_NAME;
            hiscoresWindowName[2] = HISCORES_INSANE_WINDOW_NAME;

            windowCollection.add(HISCORES_EASY_WINDOW_NAME, window00);
            windowCollection.add(HISCORES_HARD_WINDOW_NAME, window01);
            windowCollection.add(HISCORES_INSANE_WINDOW_NAME, window02);
            
            // Picks the layout file by platform; any platform not named here, touch included, gets
            // the mobile layout.
            if(platform == GameStart.OUYA) {
                engine.windowLoader.load("windows/diverse_ouya.w2d", windowsFocusGroupCollection, windowCollection,
                    engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
                    engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);
            } else if(platform == GameStart.PC) {
                engine.windowLoader.load("windows/diverse_pc.w2d", windowsFocusGroupCollection, windowCollection,
                    engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
                    engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);                
            } else if(platform == GameStart.XBOX) {
                engine.windowLoader.load("windows/diverse.w2d", windowsFocusGroupCollection, windowCollection,
                    engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
                    engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);                
            } else if(platform == GameStart.RETROSPELSMASSAN) {
                engine.windowLoader.load("windows/rsm.w2d", windowsFocusGroupCollection, windowCollection,
                    engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
                    engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);                
            } else {
                engine.windowLoader.load("windows/diverse_mobile.w2d", windowsFocusGroupCollection, windowCollection,
                    engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
                    engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);               
            }

            windowsFocusGroupCollection.focusFirst();
            windowsFocusGroupCollection.setFocusFlashForAll(selectionColor);
        }

        /// <summary>
        /// Called once by the engine before play. It stores the engine, loads the hiscore lists,
        /// restores the wallpaper, difficulty and rotation settings, prepares object templates,
        /// shadows, obstacles and auto-aim parts, loads fonts, music, sounds and images, and ends
        /// by starting stage 1 as the demo. Later callbacks use the fields set here, such as
        /// player, difficultyHandling and the transitions.
        /// </summary>
        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
            this.engine = engine;

            filenameExtensions = new string[3];
            filenameExtensions[0] = EASY_FILENAME_EXTENSION;
            filenameExtensions[1] = NORMAL_FILENAME_EXTENSION;
            filenameExtensions[2] = INSANE_FILENAME_EXTENSION;

            // Only the easy list's result decides whether this is a first run. If it failed, a
            // combined hiscore save is read with five slots, each entry is sorted into the list
            // whose difficulty text it carries, entries matching none are dropped, and all three
            // lists are then saved under their own names.
            bool hiscoreListLoaded = loadHiscoreList(HISCORES_EASY, EASY_TEXT, EASY_FILENAME_EXTENSION);
            loadHiscoreList(HISCORES_HARD, NORMAL_TEXT, NORMAL_FILENAME_EXTENSION);
            loadHiscoreList(HISCORES_INSANE, INSANE_TEXT, INSANE_FILENAME_EXTENSION);
            if (!hiscoreListLoaded) {
                HiscoreEntry[] imported = new HiscoreEntry[5];
                for (int i = 0; i < 5; i++)
                    imported[i] = new HiscoreEntry();
                bool foundOldHiscores = false;
                // The combined save is read with an empty name on PC and with "ttsn" elsewhere.
                if (platform == GameStart.PC) {
                    foundOldHiscores = StaticHolder.resources.loadHiscores(imported, "");
                } else {
                    foundOldHiscores = StaticHolder.resources.loadHiscores(imported, "ttsn");
                } 

                if(foundOldHiscores) {
                    for(int i = 0; i < 5; i++) {
                        if(EASY_TEXT.Equals(imported[i].difficulty)) {
                            hiscoreListHolder[HISCORES_EASY].addV2(imported[i]);
                        } else if(NORMAL_TEXT.Equals(imported[i].difficulty)) {
                            hiscoreListHolder[HISCORES_HARD].addV2(imported[i]);
                        } else if(INSANE_TEXT.Equals(imported[i].difficulty)) {
                            hiscoreListHolder[HISCORES_INSANE].addV2(imported[i]);
                        }
                    }
                }

                StaticHolder.resources.saveHiscores(hiscoreListHolder[HISCORES_EASY].getList(), "ttsn" + this.filenameExtensions[HISCORES_EASY]);
                StaticHolder.resources.saveHiscores(hiscoreListHolder[HISCORES_HARD].getList(), "ttsn" + this.filenameExtensions[HISCORES_HARD]);
                StaticHolder.resources.saveHiscores(hiscoreListHolder[HISCORES_INSANE].getList(), "ttsn" + this.filenameExtensions[HISCORES_INSANE]);
            }

              

            // Only the stored text "off" turns the wallpaper off; a missing or other value keeps
            // the default on.
            if ("off".Equals(StaticHolder.resources.loadString("tts_wallpaper"))) {
                wallPaper = false;
                StaticHolder.resources.setWallPaper(-1);
            }

            // This local hides the difficulty field. "normal" maps to NORMAL (0), "insane" to
            // INSANE (2), and anything else, including nothing saved, to EASY (1).
            string difficulty = StaticHolder.resources.loadString("tts_difficulty");
            if("normal".Equals(difficulty)) {
                this.difficultyBuffer = 0;
            } else if("insane".Equals(difficulty)) {
                this.difficultyBuffer = 2;
            } else {
                this.difficultyBuffer = 1;
            }

            // A stored "90" sets a screen rotation of 270 and a stored "270" sets 90, matching the
            // actionFired handlers that save them; input is rotated to match only when
            // tts_control_rotation is "true".
            string rot = StaticHolder.resources.loadString("tts_rotation");
            string rotTouch = StaticHolder.resources.loadString("tts_control_rotation");
            if ("90".Equals(rot)) {
                StaticHolder.resources.setScreenRotation(270f);
                if ("true".Equals(rotTouch)) {
                    engine.windowInputHelper0.setControllerRotation(RotatedInput.RIGHT);
                }
            }
            if ("270".Equals(rot)) {
                StaticHolder.resources.setScreenRotation(90f);
                if ("true".Equals(rotTouch)) {
                    engine.windowInputHelper0.setControllerRotation(RotatedInput.LEFT);
                }
            }


            bossPlaneTab[0] = 80f;
            bossPlaneTab[1] = 240f;
            bossPlaneTab[2] = 90f;
            bossPlaneTab[3] = 230f;
            bossPlaneTab[4] = 100f;
            bossPlaneTab[5] = 220f;
            bossPlaneTab[6] = 110f;
            bossPlaneTab[7] = 210f;
            bossPlaneTab[8] = 120f;
            bossPlaneTab[9] = 200f;

            legalNotice = new LegalNotice();

            // Values passed to map.repeatEdge for stages 1 to 6 in order.
            repeatEdgeTab[0] = 11;
            repeatEdgeTab[1] = 5;
            repeatEdgeTab[2] = 5;
            repeatEdgeTab[3] = 6;
            repeatEdgeTab[4] = 14;
            repeatEdgeTab[5] = 4;

            engine.gameObjectManager.setObjectLimit(3, 5);            

            clippingArea.x0 = 128;
            clippingArea.y0 = 0;
            clippingArea.x1 = 128;
            clippingArea.y1 = 0;

            // Debris templates: debrisInit for ordinary explosions and debrisInitLarge for the
            // large expl4 one, both copied by fireDebris.
            debrisInit = new GameObject();
            debrisInit.setProperties(gameObjectPropertiesCollection.get("expl2.g2d"));
            debrisInitLarge = new GameObject();
            debrisInitLarge.setProperties(gameObjectPropertiesCollection.get("expl3.g2d"));
            expl4Init.setProperties(gameObjectPropertiesCollection.get("expl4.g2d"));

            // Template and script for the basic enemy bullet, used by the extra shots of tank_3 in
            // emmiterCreated.
            ebe1Init.setProperties(gameObjectPropertiesCollection.get("ebe1.g2d"));
            ebe1InitScript = engine.getScriptCollection().get("ebe1.txt");

            // The ebe3 template and script serve every bullet pattern through
            // getBulletPatternGameObject and getBulletPatternScript.
            patternType0Init.setProperties(gameObjectPropertiesCollection.get("ebe3.g2d"));
            patternType0InitScript = engine.getScriptCollection().get("ebe3.txt");

            ebe1Loop2Script = engine.getScriptCollection().get("ebe1_loop2.txt");
            ebe2Loop2Script = engine.getScriptCollection().get("ebe2_loop2.txt");
            ebe3Loop2Script = engine.getScriptCollection().get("ebe3_loop2.txt");

            ebe1EasyScript = engine.getScriptCollection().get("ebe1_easy.txt");
            ebe2EasyScript = engine.getScriptCollection().get("ebe2_easy.txt");
            ebe3EasyScript = engine.getScriptCollection().get("ebe3_easy.txt");

            EngineColor noColor = new EngineColor(); //Dummy

            // Aircraft, pickups and the flying bosses share the shadow setting with 32 as second
            // and third values; tanks, boats, trains and turrets below use values from 3 to 8.
            gameObjectPropertiesCollection.get("pickup.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("ene_plane.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("ene_plane_2.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("ene_plane_3.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("ene_plane_4.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("pow_dropper.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("main_helper_plane.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("big_bomber.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);

            gameObjectPropertiesCollection.get("tank_3.g2d").setShadow(.3f, 8f, 8f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boss_2_1.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("boss_2_2.g2d").setShadow(.3f, 32f, 32f, .5f, .7f, .7f, noColor);
            gameObjectPropertiesCollection.get("boss_3.g2d").setShadow(.3f, 8f, 8f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boss_4.g2d").setShadow(.3f, 8f, 8f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boss_4_2.g2d").setShadow(.3f, 8f, 8f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boss_5.g2d").setShadow(.3f, 8f, 8f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boss_6.g2d").setShadow(1f, 64f, 64f, .5f, .5f, .5f, noColor);

            // Square obstacles shared as collision shapes: 24 by 24 for tank, tank_4 and boat, 64
            // by 64 for tank_2_1 and boat_2.
            SquareUnRotatedObstacle s1 = new SquareUnRotatedObstacle();
            s1.w = 24;
            s1.h = 24;

            SquareUnRotatedObstacle s2 = new SquareUnRotatedObstacle();
            s2.w = 64;
            s2.h = 64;

            gameObjectPropertiesCollection.get("tank.g2d").setShadow(.3f, 3f, 3f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("tank.g2d").setAsObstacle(s1);
            gameObjectPropertiesCollection.get("tank.g2d").obstacleCollisionActive = true;
            gameObjectPropertiesCollection.get("tank_4.g2d").setShadow(.3f, 4f, 4f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("tank_4.g2d").setAsObstacle(s1);
            gameObjectPropertiesCollection.get("tank_4.g2d").obstacleCollisionActive = true;
            gameObjectPropertiesCollection.get("tank_2_1.g2d").setShadow(.3f, 4f, 4f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("tank_2_1.g2d").setAsObstacle(s2);
            gameObjectPropertiesCollection.get("tank_2_1.g2d").obstacleCollisionActive = true;
            gameObjectPropertiesCollection.get("tank_5.g2d").setShadow(.3f, 5f, 5f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boat.g2d").setShadow(.3f, 3f, 3f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boat.g2d").setAsObstacle(s1);
            gameObjectPropertiesCollection.get("boat.g2d").obstacleCollisionActive = true;
            gameObjectPropertiesCollection.get("boat_2.g2d").setShadow(.3f, 4f, 4f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("boat_2.g2d").setAsObstacle(s2);
            gameObjectPropertiesCollection.get("boat_2.g2d").obstacleCollisionActive = true;
            gameObjectPropertiesCollection.get("train_engine.g2d").setShadow(.3f, 5f, 5f, .1f, 1f, 1f, noColor);

            gameObjectPropertiesCollection.get("train_wagon_1.g2d").setShadow(.3f, 5f, 5f, .1f, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("train_wagon_2.g2d").setShadow(.3f, 5f, 5f, .1f, 1f, 1f, noColor);

            // The fourth value adds 2.3 to 0.1, giving 2.4 for the turrets where the other ground
            // units use 0.1.
            gameObjectPropertiesCollection.get("turret_single.g2d").setShadow(.3f, 3f, 3f, .1f+(float)2.3, 1f, 1f, noColor);
            gameObjectPropertiesCollection.get("turret_double.g2d").setShadow(.3f, 3f, 3f, .1f+(float)2.3, 1f, 1f, noColor);

            gameObjectPropertiesCollection.get("large_boat_turret.g2d").setShadow(.3f, 4f, 4f, .1f, 1f, 1f, noColor);

            gameObjectPropertiesCollection.get("big_turret.g2d").setShadow(.5f, 4f, 4f, .1f + (float)2.3, 1f, 1f, noColor);


            enemyPlane1Init.setProperties(gameObjectPropertiesCollection.get("ene_plane.g2d"));
            enemyPlane1Script = engine.getScriptCollection().get("ene_plane_1.txt");

            // Registers which named part of each animated object turns to aim; tank_3 and boss_6
            // register several turret parts through repeated add calls for the same file.
            engine.animatedObjects.add("tank.p2d").setAutoAimFor("unnamed#1", 1);
            engine.animatedObjects.add("tank_4.p2d").setAutoAimFor("none", 1);
            engine.animatedObjects.add("tank_3.p2d").setAutoAimFor("turret", 1);
            engine.animatedObjects.add("tank_3.p2d").setAutoAimFor("turret2", 1);
            engine.animatedObjects.add("boat.p2d").setAutoAimFor("unnamed#1", 1);
            engine.animatedObjects.add("boat_2.p2d").setAutoAimFor("none", 1);
            engine.animatedObjects.add("uturret.p2d").setAutoAimFor("cannon", 1);
            engine.animatedObjects.add("train_wagon_2.p2d").setAutoAimFor("none", 1);
            engine.animatedObjects.add("boss_4_2.p2d").setAutoAimFor("cannon", 1);

            engine.animatedObjects.add("boss_6.p2d").setAutoAimFor("turret", 1);
            engine.animatedObjects.add("boss_6.p2d").setAutoAimFor("turret2", 1);
            engine.animatedObjects.add("boss_6.p2d").setAutoAimFor("turret3", 1);
            engine.animatedObjects.add("boss_6.p2d").setAutoAimFor("turret4", 1);

            fontSmall = engine.getFontCollection().getFont("font_small.png");
            font = engine.getFontCollection().getFont("font.png");
            font16h = engine.getFontCollection().getFont("font_16h.png");

            // XBOX and PC use one special-glyph font and every other platform another; only the
            // control configuration screen receives it.
            if(platform == GameStart.XBOX || platform == GameStart.PC) {
                fontSpecial = engine.getFontCollection().getFont("font_special_xbox.png");
            } else {
                fontSpecial = engine.getFontCollection().getFont("font_special_ouya.png");
            }

            // Player is created after the fonts are loaded because it takes them as arguments.
            player = new Player(engine, this, font, fontSmall, font16h);

            music[STAGE_1] = engine.musicCollection.get("music/haxel_firesharktribute1_1.mp3");
            music[STAGE_2] = engine.musicCollection.get("music/haxel_tanksalot.mp3");
            music[STAGE_3] = engine.musicCollection.get("music/haxel_shark3.mp3");
            music[STAGE_4] = engine.musicCollection.get("music/haxel_level2.mp3");
            music[STAGE_5] = engine.musicCollection.get("music/haxel_firesharktribute.mp3");
            music[STAGE_6] = engine.musicCollection.get("music/haxel_tanksalot.mp3");

            musicFanfar = engine.musicCollection.get("music/haxel_fanfare.mp3");
            musicGameOver = engine.musicCollection.get("music/haxel_gameover.mp3");
            musicBoss = engine.musicCollection.get("music/haxel_boss.mp3");

            whiteImage = engine.imageCollection.getImage("unsourced/white32x32.png");

            Image2D fadeBrickImage = engine.imageCollection.getImage("fade_brick.png");
            Image2D fadeBrickImage2 = engine.imageCollection.getImage("fade_brick_2.png");
            Image2D fadeBrickImage3 = engine.imageCollection.getImage("fade_brick_3.png");
            // Both fades cover the 192 by 352 screen; fadeBrickTrans is the one used for every
            // stage, cutscene and demo change in this class.
            fadeToBlackTrans = new FadeBlackTransition(whiteImage, 192, 352);
            fadeBrickTrans = new FadeBrickTransition(fadeBrickImage, fadeBrickImage2, fadeBrickImage3, 192, 352, 6f);

            // InputState reads the live controller so differences can be recorded; the demo uses a
            // separate adapter fed from a text file.
            inputState = new InputState(engine.windowInputHelper0);
            demoPlayBackAdapter = new InputPlayBackAdapter(StaticHolder.resources.loadTextFileAsString("diverse/demo.txt"));
            demoInputAdapter = new WindowInputHelper(demoPlayBackAdapter);

            explosion1 = engine.soundEffectCollection.get("sounds/explosion_1.wav");
            explosion1b = engine.soundEffectCollection.get("sounds/explosion_1b.wav");
            explosion2 = engine.soundEffectCollection.get("sounds/explosion_2.wav");
            propeller = engine.soundEffectCollection.get("sounds/propeller.wav");
            playerDead = engine.soundEffectCollection.get("sounds/player_dead.wav");
            enemyBullet = engine.soundEffectCollection.get("sounds/enemy_fire.wav");
            bossBullet = engine.soundEffectCollection.get("sounds/enemy_fire_new.wav");
            pickup = engine.soundEffectCollection.get("sounds/pickup.wav");
            star = engine.soundEffectCollection.get("sounds/star.wav");
            star2 = engine.soundEffectCollection.get("sounds/star2.wav");

            gameOver = engine.imageCollection.getImage("game_over.png");

            starImage = engine.animatedImageCollection.getAnimation("star_a0.png");
            star2Image = engine.animatedImageCollection.getAnimation("star2_a0.png");

            pickupNoWeapon = engine.getScriptCollection().get("pickup_no_weapon.txt");

            stageClearCIA.add("STAGE CLEAR!");
            stageClear1CIA.add("STAGE");
            stageClear2CIA.add("CLEAR");

            trainHandling = new TrainHandling(engine);

            controls = new ControlConfigScreen(font, font16h, fontSpecial, player);
            volumeControl = new VolumeConfigScreen(font);

            // OUYA shows the logo first and the title only when the countdown ends in frameUpdate;
            // every other platform calls showTitleWindow at once, which does nothing on touch.
            if (platform == GameStart.OUYA) {
                taldarelLogoTime = TALDAREL_LOGO_TIMER_MAX;
                taldarelLogo = engine.imageCollection.getImage("unsourced/taldarel_logo.png");
            } else {
                taldarelLogoTime = 0;
                showTitleWindow();
            }
            // The title image is only loaded on touch, and draw only reads it under a
            // touch-platform condition.
            if(platform == TOUCH_PLATFORM) {
                titleImage = engine.imageCollection.getImage("title.png");
            }

            // Starts the attract-mode demo: with demo set, startStage picks the easy handling,
            // plays no music and leaves the score alone.
            demo = true;
            cheatOn = false;
            currentLoop = LOOP_1;
            nextStage = STAGE_1;
            startStage(engine, nextStage, true, false, 0f); 
        }

        /// <summary>
        /// Touch has no "title" window; there draw paints the title image and prompt whenever no
        /// window is shown.
        /// </summary>
        private void showTitleWindow() {
            if(platform != TOUCH_PLATFORM) {    
                engine.windowCollection.showWindow("title", true);
            }
        }

        /// <summary>
        /// Reads the list saved under "ttsn" plus the suffix into the existing list. On failure it
        /// adds five default entries scoring 140 down to 100, tagged with the given difficulty name
        /// and stages 1-5 down to 1-1, and returns false so the caller can try the combined import.
        /// </summary>
        private bool loadHiscoreList(int listDifficulty, string difficultyName, string filenameExtension) {
            if (!StaticHolder.resources.loadHiscores(hiscoreListHolder[listDifficulty].getList(), "ttsn" + filenameExtension)) { 
                hiscoreListHolder[listDifficulty].addV2(140, "Toaplan", difficultyName, "1-5", 0);
                hiscoreListHolder[listDifficulty].addV2(130, "STGs",    difficultyName, "1-4", 0);
                hiscoreListHolder[listDifficulty].addV2(120, "still",   difficultyName, "1-3", 0);
                hiscoreListHolder[listDifficulty].addV2(110, "rule!!1!", difficultyName, "1-2", 0);
                hiscoreListHolder[listDifficulty].addV2(100, "/wpg",   difficultyName, "1-1", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads and starts a stage. clear resets the score (outside the demo) and player state;
        /// checkpoint restarts partway up the map derived from playerPosY. The difficulty handling
        /// is chosen here from demo and difficultyBuffer, boss tracking and the ending counter are
        /// cleared, and the stage's music starts unless in the demo.
        /// </summary>
        private void startStage(Engine engine, int stage, bool clear, bool checkpoint, float playerPosY) {
            // The demo always plays with the easy handling and easy hiscore index, though the
            // difficulty id it stores is NORMAL.
            if(demo) {
                difficulty = NORMAL;
                difficultyHandling = difficultyEasyHandling;
                currentDifficulty = HISCORES_EASY;
            } else {
                difficulty = difficultyBuffer;
                currentDifficulty = HISCORES_HARD;
                difficultyHandling = difficultyHardHandling;
                if(difficulty == INSANE) {
                    difficultyHandling = difficultyInsaneHandling;
                    currentDifficulty = HISCORES_INSANE;
                } else if(difficulty == EASY) {
                    difficultyHandling = difficultyEasyHandling;
                    currentDifficulty = HISCORES_EASY;
                }
            }

            // The viewed index follows the played one until a hiscore window is opened and
            // setCurrentlyViewedHiscoreDifficulty overrides it.
            currentDifficultyViewed = currentDifficulty;

            twinBoss = 0;
            boss1 = null;
            boss2 = null;

            endingCounter = 0;

            currentStage = stage;

            // Objects of the previous stage are removed before the new scene is loaded.
            engine.gameObjectManager.clearAll();

            engine.loadAndShowScene("stage_" + stage + "_new.s2d", gameObjectInitsToKeepTrackOf);

            Map map = engine.getScene().getMap();

            map.repeatEdge(1, 2, repeatEdgeTab[stage]);

            engine.getScene().setXCheckDisabled(true);

            // Starts at the bottom of the map, centred horizontally: for a 4000 by 320 map, y =
            // 3648 and x = 64.
            position.y = map.getHeight() - 352;
            position.x = (map.getWidth() - 192)/2;

            // Rounds the restart point up to the next quarter of the map height. With height 4000
            // the quarter is 1000, so a playerPosY of 2350 gives (2 + 1) * 1000 = 3000; a result
            // above height - 352 (3648 here) is clamped to the bottom start.
            if(checkpoint) {
                int dist = map.getHeight() / 4;
                position.y = (((int)(playerPosY / dist))+1) * dist;
                if (position.y > map.getHeight() - 352) {
                    position.y = map.getHeight() - 352;
                }
            }

            // Runs one scene update at the starting position; on a checkpoint restart the objects
            // that update produced are removed right after.
            engine.getScene().update(engine.gameObjectManager, 1);

            if(checkpoint) {
                engine.gameObjectManager.clearAll();
            }

            playerDeadCounter = 0;

            // The second argument is true only for a fresh start, false when resuming from a
            // checkpoint.
            player.init(clear, !checkpoint, difficulty);
            
            engine.musicCollection.stopAll();
            if(!demo) {
                music[stage].play(1, true);
                if(clear) {
                    player.clearScore();
                }
            }

            propeller.play(1, false);
        }


        /// <summary>
        /// Called for each object an emitter spawns. It returns true only to drop the spawned
        /// object (off-screen or too-close shooters, ground units on tile 2 of the tank layer);
        /// otherwise it adjusts the object, may add extra bullets and plays a throttled firing
        /// sound, returning false.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
            bool rv = false;

            // All three basic enemy bullet types pass through okToFire using the shooter's
            // position; bosses then get the boss firing sound.
            if("ebe1.g2d".Equals(gameObject.propertiesName) || "ebe2.g2d".Equals(gameObject.propertiesName) || "ebe3.g2d".Equals(gameObject.propertiesName)) {
                if (!okToFire(createdBy.position)) {
                    return true;
                }

                if ("boss_2_1.g2d".Equals(createdBy.propertiesName) || "boss_3.g2d".Equals(createdBy.propertiesName) || "boss_4.g2d".Equals(createdBy.propertiesName) || "boss_5.g2d".Equals(createdBy.propertiesName) || "boss_6.g2d".Equals(createdBy.propertiesName)) {
                    rv = true;
                    enemyBulletToPlay = bossBullet;
                }
            }

            // tank_3 turns each basic bullet into a fan of five by adding copies at -5, -10, +5
            // and +10 degrees from the original angle. The shared ebe1Init template is moved and
            // re-angled before each addObject call.
            if("tank_3.g2d".Equals(createdBy.propertiesName) && "ebe1.g2d".Equals(gameObject.propertiesName)) {

                ebe1Init.position.init(gameObject.position);
                ebe1Init.movement.angle = gameObject.movement.angle - 5f;
                engine.gameObjectManager.addObject(1, ebe1Init, ebe1InitScript);

                ebe1Init.movement.angle = gameObject.movement.angle - 10f;
                engine.gameObjectManager.addObject(1, ebe1Init, ebe1InitScript);

                ebe1Init.movement.angle = gameObject.movement.angle + 5f;
                engine.gameObjectManager.addObject(1, ebe1Init, ebe1InitScript);

                ebe1Init.movement.angle = gameObject.movement.angle + 10f;
                engine.gameObjectManager.addObject(1, ebe1Init, ebe1InitScript);

                rv = true;
                enemyBulletToPlay = bossBullet;
            }

            // Ground shooters whose tank-layer tile under them is 2 do not fire; collisionOccured
            // uses the same tile test.
            if (("tank.g2d".Equals(createdBy.propertiesName) || "tank_4.g2d".Equals(createdBy.propertiesName)
                || "train_wagon_2.g2d".Equals(createdBy.propertiesName) || "tank_2_1.g2d".Equals(createdBy.propertiesName)) && ("ebe1.g2d".Equals(gameObject.propertiesName) || "ebe2.g2d".Equals(gameObject.propertiesName))) {
                Map map = engine.getScene().getMap();                
                int tile = map.getTileForWorldPosition(6, createdBy.position.x, createdBy.position.y);
                if(tile == 2) {
                    // skip this bullet
                    return true;
                }
            }

            // Stars are placed just behind the object that dropped them, 0.1 lower in z.
            if("star.g2d".Equals(gameObject.propertiesName) || "star2.g2d".Equals(gameObject.propertiesName)) {
                gameObject.z = createdBy.z - .1f;
                return false;
            }

            // Aimed shots: the bullet is switched to screen-relative coordinates before the angle
            // to the player's plane is taken from tmpV, then switched back to world coordinates.
            if ("tank_2_1.g2d".Equals(createdBy.propertiesName) || "ene_plane.g2d".Equals(createdBy.propertiesName) || "boss_3.g2d".Equals(createdBy.propertiesName)) {
                if("ebe1.g2d".Equals(gameObject.propertiesName)) {
                    gameObject.relative.setNew(RelativeType.SCREEN, gameObject, getBackgroundPosition());
                    tmpV.set(gameObject.position, player.mainPlaneObject.position);
                    gameObject.movement.angle = tmpV.getAngle();
                    gameObject.relative.setNew(RelativeType.WORLD, gameObject, getBackgroundPosition());
                    return false;
                }
            }

            // rv is only set for boss and tank_3 bullets, so only those reach the sound throttle
            // described at enemyBulletPlayedThisFrame.
            if (rv) {
                if (enemyBulletPlayedThisFrame < 2) {
                    enemyBulletToPlay.play(1, false);
                }
                enemyBulletPlayedThisFrame++;
                return false;
            }

            
            return rv;
        }

        /// <summary>
        /// A shooter may fire only inside a band of the current view: more than 8 pixels below its
        /// top edge, less than 60 pixels above its bottom (y below view y + 292), with x above view
        /// x and at most view x + 192, and at least 32 away from the player's plane by
        /// position.size. With the view at y 1000, a shooter at y 995 may fire and one at y 1295
        /// may not.
        /// </summary>
        private bool okToFire(V2 position) {

            if (position.y <= getBackgroundPosition().y - 8) {
                return false;
            }

            if (position.y >= getBackgroundPosition().y + 352 - 60) {
                return false;
            }

            if (position.x <= getBackgroundPosition().x) {
                return false;
            }

            if (position.x > getBackgroundPosition().x + 192) {
                return false;
            }

            if (position.size(player.mainPlaneObject.getPositionsInWorldSpace(getBackgroundPosition())) < 32) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Spawns number debris pieces after a random delay of 5 to 19 frames each. Offsets are
        /// whole numbers from -maxSpacing/2 up to maxSpacing/2 - 1 (for 20: -10 to 9); the random
        /// angle is added to whatever angle the shared template already holds, speed is below 1 and
        /// the rotation is half the angle.
        /// </summary>
        private void fireDebris(GameObject gameObject, Engine engine, GameObject debrisInit, float z, int number, float maxSpacing) {
            for (int i = 0; i < number; i++) {
                debrisInit.position.init(gameObject.position);
                float x = (int)(StaticHolder.math.random() * maxSpacing) - maxSpacing / 2; 
                float y = (int)(StaticHolder.math.random() * maxSpacing) - maxSpacing / 2; 

                debrisInit.position.x += x;
                debrisInit.position.y += y;
                float angle = (float)(StaticHolder.math.random() * 360);
                float speed = (float)(StaticHolder.math.random());
                int delay = 5 + (int)(StaticHolder.math.random() * 15);

                debrisInit.movement.angle += angle;
                debrisInit.movement.speed = speed;
                debrisInit.rotation = angle / 2;
                debrisInit.z = z;

                engine.gameObjectManager.addDelayedObject(delay, 4, debrisInit, script);
            }
        }


        public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy) {
            return null;
        }

        /// <summary>
        /// Bullet patterns obey the same on-screen and distance rule as single bullets.
        /// </summary>
        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables) {
            return okToFire(bulletPatternInitVariables.position);
        }

        /// <summary>
        /// Per-type setup of each new object. Pickup droppers, cutscene dust and pickups are
        /// handled and returned before the difficulty handler runs; every other object passes
        /// through difficultyHandling.objectCreated before the train, explosion and boss cases.
        /// </summary>
        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
            // The dropper stores the player's next pickup type, which the pickup it later releases
            // reads back as createdBy.extraInteger.
            if("pow_dropper.g2d".Equals(gameObject.propertiesName)) {
                gameObject.extraInteger = player.getNextPickupType();
                return;
            }

            if("fuel_scene_plane_dust.g2d".Equals(gameObject.propertiesName)) {
                // Dust drifts at a random angle between -5 and 5 degrees in screen space at the
                // cutscene's current background speed.
                float angle = (float)(StaticHolder.math.random()*10) - 5;
                gameObject.movement.angle = angle;
                gameObject.relative.setNew(RelativeType.SCREEN, gameObject, getBackgroundPosition());
                gameObject.movement.speed = cutSceneBkgSpeed;
                return;
            }

            // Pickup type to animation: a treasure gives type 2; types 1, 2 and 3 show animations
            // 2, 0 and 6 and get the pickupNoWeapon script, and any other type keeps animation 3
            // and its own script. collisionOccured hands the animation number to player.pickup, so
            // the animation doubles as the pickup kind.
            if("pickup.g2d".Equals(gameObject.propertiesName)) {
                gameObject.autoClipPadding = 32f;
                int pickUpNumber = 0;
                int animNumber = 0;
                if("treasure.g2d".Equals(createdBy.propertiesName)) {
                    pickUpNumber = 2;
                } else {
                    animNumber = 3;
                    pickUpNumber = createdBy.extraInteger;
                }

                if(pickUpNumber == 1) {
                    animNumber = 2;
                    gameObject.scriptHolder[0].init(pickupNoWeapon);
                }
                if(pickUpNumber == 2) {
                    animNumber = 0;
                    gameObject.scriptHolder[0].init(pickupNoWeapon);
                }
                if(pickUpNumber == 3) {
                    animNumber = 6;
                    gameObject.scriptHolder[0].init(pickupNoWeapon);
                }
                gameObject.animationRunnerVariables.setAnimation(animNumber);
                return;
            }

            difficultyHandling.objectCreated(this, gameObject, createdBy, engine);

            // The engine is moved up by the train's height before createTrain builds the train
            // from it.
            if ("train_engine.g2d".Equals(gameObject.propertiesName)) {
                gameObject.position.y -= trainHandling.getTrainHeight();
                trainHandling.createTrain(engine, gameObject);
                return;
            } else if("expl1.g2d".Equals(gameObject.propertiesName)) {
                // An expl1 spawned by an expl4 skips explosion1b, so the large explosion's expl2
                // sound plays alone.
                gameObject.z = createdBy.z;

                if(!"expl4.g2d".Equals(createdBy.propertiesName)) {
                    explosion1b.play(1, false);
                }

                fireDebris(gameObject, engine, debrisInit, 3, 7, 20);

            } else if("expl3.g2d".Equals(gameObject.propertiesName)) {
                gameObject.z = createdBy.z;
                explosion1.play(1, false);

                fireDebris(gameObject, engine, debrisInit, 3, 7, 20);
            } else if("expl4.g2d".Equals(gameObject.propertiesName)) {
                //Debris here
                gameObject.z = 4;
                fireDebris(gameObject, engine, debrisInitLarge, 3, 5, 50);
                explosion2.play(1, false);

            } else if("expl2.g2d".Equals(gameObject.propertiesName) && "main_plane.g2d".Equals(createdBy.propertiesName)) {
                //Debris here
                float speed = (float)(StaticHolder.math.random() * 1f);
                float x = (float)(StaticHolder.math.random() * 20f)-10f;
                gameObject.movement.speed = speed;
                gameObject.movement.angle += x;
            } else if("tank_3.g2d".Equals(gameObject.propertiesName)) {
                // Single bosses and the first half of two-part bosses reset the support-plane
                // timers and switch to the boss tune; the second halves (boss_2_2, boss_4_2) are
                // only recorded in boss2.
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 0;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            } else if("boss_2_1.g2d".Equals(gameObject.propertiesName)) {
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 1;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            } else if("boss_2_2.g2d".Equals(gameObject.propertiesName)) {
                boss2 = gameObject;
                boss2Id = gameObject.id;
            } else if("boss_3.g2d".Equals(gameObject.propertiesName)) {
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 2;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            } else if("boss_4.g2d".Equals(gameObject.propertiesName)) {
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 3;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            } else if("boss_4_2.g2d".Equals(gameObject.propertiesName)) {
                boss2 = gameObject;
                boss2Id = gameObject.id;
            } else if("boss_5.g2d".Equals(gameObject.propertiesName)) {
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 4;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            } else if("boss_6.g2d".Equals(gameObject.propertiesName)) {
                boss1 = gameObject;
                boss1Id = gameObject.id;
                bossTime = 0;
                bossTime2 = 0;
                bossNumber = 4;
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);
            }
        }

        /// <summary>
        /// Handles collisions needing game rules. While the stage-clear countdown runs, the
        /// player's plane colliding with anything whose type is not 5 returns true at once; on
        /// touch a collision uses up a bomb instead while any remain. Pickups are collected only by
        /// the plane, and tanks ram what they hit once.
        /// </summary>
        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
            
            if ("main_plane.g2d".Equals(gameObject1.propertiesName) && gameObject2.objectType != 5) {
                if(stageClearCounter > 0) {
                    return true;
                }

                if (this.platform == TOUCH_PLATFORM) {
                    if(player.bombs > 0) {
                        player.doBomb();
                        return true;
                    }
                }
            }

            // Only the player's plane collects pickups; any other object touching one returns
            // true.
            if("pickup.g2d".Equals(gameObject2.propertiesName)) {
                if("main_plane.g2d".Equals(gameObject1.propertiesName)) {
                    player.pickup(gameObject2.animationRunnerVariables.animation);
                    pickup.play(1, false);
                    return false;
                } else {
                    return true;
                }
            } 

            // Ground vehicles on tile 2 of the tank layer return true before any further handling.
            if ("tank.g2d".Equals(gameObject1.propertiesName) || "tank_4.g2d".Equals(gameObject1.propertiesName)
                || "train_wagon_1.g2d".Equals(gameObject1.propertiesName) || "train_wagon_2.g2d".Equals(gameObject1.propertiesName)
                || "train_engine.g2d".Equals(gameObject1.propertiesName) || "tank_2_1.g2d".Equals(gameObject1.propertiesName)) {

                Map map = engine.getScene().getMap();
                int tile = map.getTileForWorldPosition(6, gameObject1.position.x, gameObject1.position.y);
                if(tile == 2) {
                    return true;
                }

                // A tank or tank_4 damages what it hits once: it switches to animation 4, marks
                // the other object hit, subtracts its own energy from the other's and records
                // itself as the hitter. Once on animation 4 it returns false.
                if ("tank.g2d".Equals(gameObject1.propertiesName) || "tank_4.g2d".Equals(gameObject1.propertiesName)) {
                    if (gameObject1.animationRunnerVariables.animation != 4) {
                        gameObject1.animationRunnerVariables.setAnimation(4);
                        gameObject2.hit = true;
                        gameObject2.energy -= gameObject1.energy;
                        gameObject2.lastHitBy = gameObject1;
                        return true;
                    } else {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if go is a boss, in which case normal death handling is skipped. Single
        /// bosses end the stage at once; for two-part bosses twinBoss is counted up and the stage
        /// ends when it reaches 2. In both cases the stage only ends if the player is not in the
        /// middle of dying (playerDeadCounter is 0), and points are given only when givePoints is
        /// set.
        /// </summary>
        private bool checkIfBossDead(GameObject go, Engine e, bool givePoints) {
            if("tank_3.g2d".Equals(go.propertiesName) || "boss_3.g2d".Equals(go.propertiesName) || "boss_5.g2d".Equals(go.propertiesName)
                || "boss_6.g2d".Equals(go.propertiesName)) {

                if (givePoints) {
                    player.setPointsView(go.score, go.getScreenSpacePosition(getBackgroundPosition()), 180);
                    player.addScore(go.score);
                }

                if(playerDeadCounter == 0) {
                    stageOver(currentStage, e);
                }

                return true;
            }
            if("boss_2_1.g2d".Equals(go.propertiesName) || "boss_2_2.g2d".Equals(go.propertiesName) || "boss_4.g2d".Equals(go.propertiesName) || "boss_4_2.g2d".Equals(go.propertiesName)) {

                twinBoss++;
                if(twinBoss == 2 && playerDeadCounter == 0) {
                    stageOver(currentStage, e);
                }

                if (givePoints) {
                    player.setPointsView(go.score, go.getScreenSpacePosition(getBackgroundPosition()), 120);
                    player.addScore(go.score);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when an object is destroyed. Bosses go to checkIfBossDead; other objects show
        /// their points if non-zero, add them only outside the demo and while no boss is alive,
        /// count collected stars, and for the player's plane start the death countdown.
        /// </summary>
        public void objectDead(GameObject go, Engine e) {
            if(checkIfBossDead(go, e, true)) {
                return;
            }
            if (go.score != 0) {
                player.setPointsView(go.score, go.getScreenSpacePosition(getBackgroundPosition()));
            }

            if(!demo && !bossIsOnScreen()) {
                player.addScore(go.score);
            }

            if("star.g2d".Equals(go.propertiesName)) {
                star.play(1, false);
                player.stars++;
                return;
            }

            if("star2.g2d".Equals(go.propertiesName)) {
                star2.play(1, false);
                player.stars2++;
                return;
            }

            // The dead plane is turned to angle 90 at speed 1, switched to world coordinates, and
            // the death countdown starts, long when the game is over or in the demo.
            if ("main_plane.g2d".Equals(go.propertiesName)) {
                player.dead();
                go.movement.angle = 90;
                go.movement.speed = 1;
                playerDeadCounter = PLAYER_DEAD_COUNTER_MAX;
                if(demo || player.isGameOver()) {
                    playerDeadCounter = PLAYER_DEAD_COUNTER_MAX_AT_GAME_OVER;
                }
                engine.musicCollection.stopAll();
                playerDead.play(1, false);
                go.relative.setNew(RelativeType.WORLD, go, getBackgroundPosition());
                // A tank-layer tile value above 2, 64 pixels above the wreck, spawns the large
                // explosion and deactivates the wreck.
                int tile = engine.getScene().getMap().getTileForWorldPosition(TANK_LAYER, go.position.x, go.position.y - 64);
                if (tile > 2) {
                    expl4Init.position.init(go.position);
                    engine.gameObjectManager.addObject(4, expl4Init, script);
                    go.active = false;
                }
            }
        }

        /// <summary>
        /// Sets up the stage clear and computes the next stage and loop. Traced from the code:
        /// clearing stage 5 of loop 1 gives loop 2 stage 1; clearing stage 5 of loop 2 briefly
        /// makes the loop 3 and sets stage 6 with loop 2; clearing stage 6 makes the loop 3 with
        /// nextStage 6, which frameUpdate answers with the continue-or-stop window.
        /// </summary>
        public void stageOver(int currentStage, Engine e) {
            player.stageOver();
            stageClearCounter = STAGE_CLEAR_COUNTER_MAX;
            if(currentLoop == LOOP_2 && currentStage == STAGE_6) {
                stageClearCounter = (int)(stageClearCounter * 2.5f);
            }
            e.musicCollection.stopAll();
            nextStage = currentStage + 1;
            cutSceneStage = currentStage;
            if (nextStage >= MAX_STAGES_FIRST_LOOP) {
                currentLoop++;
                if (currentLoop == LOOP_3 && nextStage == STAGE_6 + 1) {
                    cutSceneStage = STAGE_6;
                    return;
                } else {
                    nextStage = STAGE_1;
                    if (currentLoop == LOOP_3) {
                        nextStage = STAGE_6;
                        cutSceneStage = STAGE_6;
                        currentLoop = LOOP_2;
                    }
                }
            }
        }

        /// <summary>
        /// Draws overlays on top of the engine's scene in order: logo, touch title, HUD or ending
        /// credits, configuration screens, then either the cutscene bonus screen, which returns
        /// early, or the boss energy bar, game-over image and QR overlay.
        /// </summary>
        public void draw(Engine engine) {

            if(taldarelLogoTime > 0) {
                // The logo is drawn with an alpha of one minus the BoxedFactor value for the
                // remaining logo frames.
                float a = 1f - factor.getFactor(taldarelLogoTime, 60, 0);
                int yPos = 112;
                taldarelLogo.draw(96, yPos, 0f, 0, 0, 1, 1, a, 1f, 1f, 1f, 1f, 1f, 1f, false);
                font.drawAnchoredText(96, yPos+20, "publisher.example", Font.CENTERED, Font.BLACK, Font.WHITE, a, Font.CENTERED);
            }

            if(!playingGame && !timeToStart && platform == TOUCH_PLATFORM && !engine.windowCollection.isWindowShown()) {
                titleImage.draw(96, 80, 0f, 0, 0, 1, 1, 1f, 1f, 1f, 5, 1f, 1f, 1f, false);
                if((timerTime % 120) < 100) {
                    font16h.drawAnchoredText(96, 234, "** Tap To Start **", Font.CENTERED, Font.RED, Font.YELLOW, 1f, Font.CENTERED);
                }

                font.drawAnchoredText(96, 234 + 54, "(c) wide pixel games", Font.CENTERED, Font.BLACK, Font.WHITE, 1f, Font.CENTERED);
            }
            if(this.endingCounter == 0) {
                player.drawHud();
            } else {
                drawEndingText(engine, endingCounter);
            }

            if(controls.active) {
                controls.draw();
            }
            if (volumeControl.active) {
                volumeControl.draw();
            }

            // Bonus screen: one row each for small stars, large stars, lives and bombs showing
            // count and value, then the running total. The counts shrink as frameUpdate pays them
            // out.
            if(cutSceneRunning > 0) {
                int y = 50;

                font16h.drawAnchoredText(96, y, this.stageClearCIA, Font.CENTERED, Font.DARK_RED, Font.WHITE, 1f, Font.CENTERED);

                int xPos = 60;
                y = 90;

                bonusCIA.reset();
                bonusCIA.add("x ");
                bonusCIA.add(player.stars);
                font.drawAnchoredText(xPos, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                starImage.draw(xPos - (starImage.getWidth(frameTime) - 8), y, 0f, 0, 0, 1, 1, 1f, 1f, 1f, 5f, frameTime, 1f, 1f, 1f, false);

                bonusCIA.reset();
                bonusCIA.add("= ");
                bonusCIA.add(player.stars * SMALL_STAR_BONUS_VALUE);
                font.drawAnchoredText(xPos + 50, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                y += 20;

                bonusCIA.reset();
                bonusCIA.add("x ");
                bonusCIA.add(player.stars2);
                font.drawAnchoredText(xPos, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                star2Image.draw(xPos - (star2Image.getWidth(frameTime) - 8), y, 0f, 0, 0, 1, 1, 1f, 1f, 1f, 5f, frameTime, 1f, 1f, 1f, false);

                bonusCIA.reset();
                bonusCIA.add("= ");
                bonusCIA.add(player.stars2 * LARGE_STAR_BONUS_VALUE);
                font.drawAnchoredText(xPos + 50, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                y += 20;

                bonusCIA.reset();
                bonusCIA.add("{| x ");
                bonusCIA.add(this.playerLives);
                font.drawAnchoredText(xPos, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, Font.CENTERED);

                bonusCIA.reset();
                bonusCIA.add("= ");
                bonusCIA.add(playerLives * 5000);
                font.drawAnchoredText(xPos + 50, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                y += 20;

                bonusCIA.reset();
                bonusCIA.add("} x ");
                bonusCIA.add(playerBombs);
                font.drawAnchoredText(xPos, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, Font.CENTERED);

                bonusCIA.reset();
                bonusCIA.add("= ");
                bonusCIA.add(playerBombs * 5000);
                font.drawAnchoredText(xPos + 50, y, this.bonusCIA, Font.CENTERED, Font.DARK_GRAY, Font.WHITE, 1f, 0);

                y += 20;

                bonusCIA.reset();
                bonusCIA.add("Total Bonus: ");
                bonusCIA.add(this.totalBonus);
                font.drawAnchoredText(96, y, this.bonusCIA, Font.CENTERED, Font.DARK_RED, Font.WHITE, 1f, Font.CENTERED);


                // Only the cutscene after the first loop's stage 5 adds the flashing "Time Warp!"
                // line; the later loop transitions set cutSceneStage to STAGE_6.
                if(cutSceneStage == STAGE_5) {
                    y += 110;
                    bonusCIA.reset();
                    bonusCIA.add("Time Warp!");
                    redFlash.update();
                    font16h.drawAnchoredText(96, y, this.bonusCIA, Font.CENTERED, redFlash.getColor(), Font.BLACK, 1f, Font.CENTERED);
                }

                return;
            }

            // energyMax starts at 1, so the fraction is defined even with both bosses dead and
            // stays below 1: a boss at 50 of 99 gives 50 / 100 = 0.5. The bar is four units wide,
            // drawn over a half-transparent backing.
            if(boss1 != null || boss2 != null) {
                int energy = 0;
                int energyMax = 1;

                if(boss1 != null && !boss1.dead) {
                    energy += boss1.energy;
                    energyMax += boss1.energyMax;
                }
                if(boss2 != null && !boss2.dead) {
                    energy += boss2.energy;
                    energyMax += boss2.energyMax;
                }

                float fraction = (float)energy / (float)energyMax;
                float w = 4;
                float w2 = w * fraction;

                whiteImage.draw(96, 32, 0f, 0, 0, 1, 1, .5f, w, .03125f * 3, 5f, 0f, 0f, 0f, false);
                whiteImage.draw(96, 32, 0f, 0, 0, 1, 1, 1f, w2, .03125f, 5f, 1f, fraction, 0f, false);


            }

            // Drawn only while the counter is between 0 and 980, i.e. after the first 140 frames
            // of a 1120-frame game-over wait.
            if(player.isGameOver() && playerDeadCounter > 0 && playerDeadCounter < PLAYER_DEAD_GAME_OVER_MUSIC_START) {
                gameOver.draw(96, 160, 0f, 0, 0, 1, 1, 1f, 1f, 1f, 4f, 1f, 1f, 1f, false);
            }

            if(qrCode) {
                whiteImage.draw(96, 176, 0f, 0, 0, 1, 1, 0.8f, 6f, 11f, 4.8f, 1f, 1f, 1f, false);
                qrCodeImage.draw(96, 176, 0f, 0, 0, 1, 1, 1f, 2f, 2f, 5f, 1f, 1f, 1f, false);
            }
        }

        /// <summary>
        /// The credits scroll up one pixel every ten frames: at the start (endingCounter 7320) the
        /// first line is at y 352, at the bottom of the screen, and with 3800 left it is at y 0;
        /// later lines follow at fixed offsets below it.
        /// </summary>
        private void drawEndingText(Engine engine, int endingCounter) {
            int yPos = 352 - (ENDING_COUNTER_MAX - endingCounter) / 10;

            font16h.drawAnchoredText(96, yPos, "Well Done!", Font.CENTERED, Font.BLACK, Font.WHITE, 1f, Font.CENTERED);
            yPos += 30;

            font.drawAnchoredText(96, yPos, "You have saved the world!", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 70;

            font16h.drawAnchoredText(96, yPos, "- Credits -", Font.CENTERED, Font.BLACK, Font.WHITE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Code and Stuff:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Erik Lindqvist", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Music:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Jonas Berg", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Cover Art:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Piotr Nowak", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Special thx 1:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Karin Lindqvist", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Special thx 2:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Olle Lindqvist", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Special thx 3:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "Nils Lindqvist", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 40;

            font.drawAnchoredText(96, yPos, "Special thx 4:", Font.CENTERED, Font.BLACK, Font.YELLOW, 1f, Font.CENTERED);
            yPos += 10;
            font16h.drawAnchoredText(96, yPos, "EVERYONE at the", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 20;
            font16h.drawAnchoredText(96, yPos, "shmups dev forum", Font.CENTERED, Font.BLACK, Font.ORANGE, 1f, Font.CENTERED);
            yPos += 80;

            font16h.drawAnchoredText(96, yPos, "Thank YOU for playing!", Font.CENTERED, Font.BLACK, Font.GREEN, 1f, Font.CENTERED);
        }

        /// <summary>
        /// Only XBOX and RETROSPELSMASSAN show the legal notice before start.
        /// </summary>
        public void drawPressStartScreen(Engine engine) {
            if (platform == GameStart.XBOX || platform == GameStart.RETROSPELSMASSAN) {
                legalNotice.draw(font, font16h, this.hasPressedStart, whiteImage);
            }
        }
        public bool shouldQuit() {
            return shouldQuitB;
        }

        /// <summary>
        /// Returns whether a background layer is drawn and adjusts it first. During the cutscene
        /// every layer's x wraps at 384; stage 3 scrolls two water layers; layer 1 elsewhere
        /// (except stage index 5) is half transparent and wobbles; the tank layer is hidden; layer
        /// 3 is drawn black at 0.3 alpha.
        /// </summary>
        public bool willDrawLayer(BackgroundLayerData backgroundLayerData) {

            if(cutSceneRunningB) {
                backgroundLayerData.pos[0] %= 384;
                return true;
            }

            //Stage three layered water scroll
            if (currentStage == STAGE_3 && !this.engine.transitionManager.isInTransit()) {
                // waterPos only changes when layer 0 is drawn, and layer 1 scrolls at twice its
                // rate. C# remainder keeps the sign, so both positions stay between -63 and 0: a
                // waterPos of -70.5 gives -70 % 64 = -6 for layer 0 and -141 % 64 = -13 for layer
                // 1.
                if(backgroundLayerData.layerIndex == 0) {
                    waterPos -= .5f;
                    backgroundLayerData.pos[1] = (int)waterPos;
                    backgroundLayerData.pos[1] %= 64;
                    return true;
                }
                if(backgroundLayerData.layerIndex == 1) {
                    backgroundLayerData.alpha = .8f;
                    backgroundLayerData.pos[1] = (int)(waterPos * 2);
                    backgroundLayerData.pos[1] %= 64;
                    return true;
                }
            }

            if(backgroundLayerData.layerIndex == 1 && currentStage != 5)  {
                backgroundLayerData.alpha = .5f;
                backgroundLayerData.pos[1] += (int)sinWave;
                return true;
            }
            if(backgroundLayerData.layerIndex == TANK_LAYER) {
                return false;
            }

            if(backgroundLayerData.layerIndex == 3) {
                backgroundLayerData.alpha = .3f;
                backgroundLayerData.color.r = 0f;
                backgroundLayerData.color.g = 0f;
                backgroundLayerData.color.b = 0f;
            }

            return true;
        }
        /// <summary>
        /// Fills the ${version}, ${wallpaper} and ${difficulty} placeholders of loaded windows; the
        /// difficulty text follows the menu choice in difficultyBuffer, and any other placeholder
        /// yields an empty text.
        /// </summary>
        public ColoredCharacterIntArray getText(string text) {
            if("${version}".Equals(text)) {
                return toCCIA(versionWithVersionText);
            } else if ("${wallpaper}".Equals(text)) {
                if (wallPaper) {
                    return toCCIA(wallPaperOn);
                } else {
                    return toCCIA(wallPaperOff);
                }
            } else if ("${difficulty}".Equals(text)) {
                if (difficultyBuffer == EASY) {
                    return toCCIA(difficultyEasy);
                } else if(difficultyBuffer == INSANE) {
                    return toCCIA(difficultyInsane);
                } else {
                    return toCCIA(difficultyNormal);
                }
            } else {
                return toCCIA("");
            }
        }

        /// <summary>
        /// Builds a new white text sized to the string on each call.
        /// </summary>
        private ColoredCharacterIntArray toCCIA(string txt) {
            ColoredCharacterIntArray cia = new ColoredCharacterIntArray(txt.Length);
            cia.add(txt, Font.WHITE);
            return cia;
        }

        public V2 getScreenSizeInTiles() {
            return screenSizeInTiles;
        }

        /// <summary>
        /// Removal counts toward boss kills like a death, but without points.
        /// </summary>
        public void removed(GameObject gameObject, Engine engine) {
            checkIfBossDead(gameObject, engine, false);
        }
        
        public V2 getPlayerPosInScreenSpace() {
            return player.mainPlaneObject.getScreenSpacePosition(getBackgroundPosition());
        }

        /// <summary>
        /// Every pattern type uses the ebe3 script.
        /// </summary>
        public Script getBulletPatternScript(int type) {
            return patternType0InitScript;
        }

        /// <summary>
        /// Turns the screen-space position into world space by adding the view position and returns
        /// the shared template, so each call overwrites the previous one.
        /// </summary>
        public GameObject getBulletPatternGameObject(int type, float x, float y) {
            patternType0Init.position.x = x + getBackgroundPosition().x;
            patternType0Init.position.y = y + getBackgroundPosition().y;
            patternType0Init.relative.value = RelativeType.WORLD;
            return patternType0Init;
        }

        public GameObject getPlayerObjectForAim(GameObject gameObject) {
            return player.getPlayerObjectForAim(gameObject);
        }

        public V2 getBackgroundPosition() {
            return position;
        }

        public V4 getClippingArea() {
            return clippingArea;
        }

        /// <summary>
        /// Windows stop running while the game is paused.
        /// </summary>
        public bool shouldRunShowingWindow() {
            return !paused;
        }

        /// <summary>
        /// Handles player one's input each frame in this order: dismiss the QR overlay, run
        /// configuration screens, handle START for pause or skipping the game-over wait, record
        /// live input, then update the player from the demo recording or the controller.
        /// </summary>
        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine) {
            if (player == WindowInputHelper.PLAYER_ONE) {
                if(qrCode && inputAdapter.isPressedUnrepeated(WindowInputHelper.FIRE_1)) {
                    qrCode = false;
                    showTitleWindow();
                }

                if(controls.active && controls.update(inputAdapter)) {
                    engine.windowCollection.showWindow("options", true);
                }
                if (volumeControl.active && volumeControl.update(inputAdapter)) {
                    engine.windowCollection.showWindow("options", true);
                }
                // Start handling only applies in live play, outside the ending, cutscene and
                // transitions.
                if(
                    this.endingCounter == 0 &&  cutSceneRunning == 0 && !demo && !engine.transitionManager.isInTransit()) {
                    if(this.player.isGameOver()) {
                        if(inputAdapter.isPressedUnrepeated(WindowInputHelper.START) || inputAdapter.isPressedUnrepeated(WindowInputHelper.FIRE_6)) {
                            // At game over, START or FIRE_6 cuts the wait to 10 frames; that is
                            // below 980, so the game-over tune is skipped and the return to the
                            // demo follows almost at once.
                            playerDeadCounter = 10;
                            return;
                        }
                    } else {
                        // START pauses; on touch the BACK button does too.
                        if(inputAdapter.isPressedUnrepeated(WindowInputHelper.START)
                            || (inputAdapter.isPressedUnrepeated(WindowInputHelper.BACK) && platform == TOUCH_PLATFORM)) {
                            engine.windowCollection.showWindow("pause", true);
                            windowsFocusGroupCollection.focusFirst();
                            paused = true;
                            return;
                        }
                    } 
                }

                // Stores each changed input with the frame number, then makes the current state
                // the new baseline so the next frame only reports new changes.
                if(!playBack && !demo && !paused) {
                    recordingTime++;
                    isd = inputState.getDifference();
                    int tot = isd.getNumDif();
                    for (int i = 0; i < tot; i++) {
                        int name = isd.getDifferences()[i].name;
                        bool value = isd.getDifferences()[i].value;
                        recordInputContainer.add(recordingTime, name, value);
                    }
                    inputState.setState();
                }

                // In playback mode only the clock advances here while unpaused; the demo instead
                // feeds the recording into the player every frame.
                if(playBack) {
                    if(!paused) {
                        playBackTime++;
                    }
                } else if(demo) {
                    playBackTime++;
                    lastIndex = demoPlayBackAdapter.updatePlayback(playBackTime, lastIndex);
                    demoInputAdapter.update();
                    this.player.update(demoInputAdapter, true);
                } else {
                    if(endingCounter == 0) {
                        if(!paused) {
                            this.player.update(inputAdapter, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advances the game by one frame and returns hasPressedStart. The order matters: logo,
        /// touch start screen and the XBOX start gate come first; a running cutscene returns early,
        /// and pausing skips stage-clear, death, scrolling and boss-plane handling.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters) {

            timerTime++;

            if(taldarelLogoTime > 0) {
                taldarelLogoTime--;
                if(taldarelLogoTime == 0){
                    showTitleWindow();
                }
            }

            // On the touch title screen, FIRE_6 starts a game and BACK requests quitting.
            if(!playingGame && !timeToStart && platform == TOUCH_PLATFORM && !engine.windowCollection.isWindowShown()) {
                if(inputAdapters[0].isPressed(WindowInputHelper.FIRE_6)) {
                    timeToStart = true;
                    shouldBePlayBack = false;
                    StaticHolder.resources.showAd(false);
                }
                if(inputAdapters[0].isPressed(WindowInputHelper.BACK)) {
                    shouldQuitB = true;
                }
            }

            if(engine.windowCollection.isWindowShown("donate") &&  this.platform != GameStart.PC && !StaticHolder.resources.isTrialGame("*")) {
                this.engine.windowCollection.showWindow("donate_done", true);
            }

            // On XBOX nothing past this point runs until START has been pressed once; other
            // platforms pass at once.
            if (platform == GameStart.XBOX) {
                if(inputAdapters[0].isPressed(WindowInputHelper.START)) {
                    hasPressedStart = true;
                }
            } else {
                hasPressedStart = true;
            }

            if (!hasPressedStart) {
                return hasPressedStart;
            }

            if (endingCounter > 0) {
                endingCounter--;
                // With 60 frames of ending left the player is given no lives and killed, so the
                // death countdown ends in the game-over path, back to the demo with a hiscore
                // check.
                if(endingCounter == 60) {
                    player.lives = 0;
                    this.player.dead();
                    playerDeadCounter = 60;
                }
            }

            // The background scrolls sideways at 4 pixels per frame, then slows by 1/30 per frame
            // from frame 301 to 419, 119 steps that leave about 0.03. After the first 180 frames
            // every third frame pays one item: small stars first, then large stars, lives and
            // bombs.
            if (cutSceneRunning > 0) {
                cutSceneRunning--;
                position.x += cutSceneBkgSpeed;
                frameTime++;
                if(frameTime > 300 && frameTime < 420) {
                    cutSceneBkgSpeed -= .033333335f;
                }
                if (cutSceneRunning < cutSceneRunningMax - (cutSceneRunningDelay) && cutSceneRunning % 3 == 0) {

                    if (player.stars > 0) {
                        player.stars--;
                        star.play(1, false);
                        player.addScore(SMALL_STAR_BONUS_VALUE);
                        totalBonus += SMALL_STAR_BONUS_VALUE;
                    } else if (player.stars2 > 0) {
                        player.stars2--;
                        star.play(1, false);
                        player.addScore(LARGE_STAR_BONUS_VALUE);
                        totalBonus += LARGE_STAR_BONUS_VALUE;
                    } else if (playerLives > 0) {
                        playerLives--;
                        star.play(1, false);
                        player.addScore(5000);
                        totalBonus += 5000;
                    } else if (playerBombs > 0) {
                        playerBombs--;
                        star.play(1, false);
                        player.addScore(5000);
                        totalBonus += 5000;
                    } else {
                        // With nothing left to pay, the remaining time is cut to 120 frames; the
                        // fade starts when it reaches 0. For example, 3 stars and 1 life are paid
                        // at counts 99816, 99813, 99810 and 99807, and at 99804 the count becomes
                        // 120.
                        if (cutSceneRunning > cutSceneRunningDelay) {
                            cutSceneRunning = 120;
                        }
                        if (cutSceneRunning == 0) {
                            // The ending is chosen only after the final stage when stopLooping was
                            // set by the end-of-game choice.
                            if (currentLoop == LOOP_2 && currentStage == STAGE_6 + 1 && stopLooping) {
                                this.startEnding = true;
                            }
                            engine.transitionManager.startTransition(this.fadeBrickTrans, BackgroundTimes.FADE, this, false);
                        }
                    }
                }
                return hasPressedStart;
            }

            sinWaveCounter += 2f;
            sinWave = StaticHolder.math.sin(sinWaveCounter) * 3;

            if(paused) {
                return hasPressedStart;
            }

            enemyBulletPlayedThisFrame--;

            // When the stage-clear countdown ends, the next transition loads the cutscene. After
            // the final stage of loop 2 the choice window opens instead, and its actions start the
            // fade.
            if (stageClearCounter > 0) {
                stageClearCounter--;
                if(stageClearCounter == 0) {
                    shouldBeDemo = false;
                    shouldClear = false;
                    shouldUseCheckPoint = false;
                    shouldBeCutscene = true;
                    if (currentLoop == LOOP_3 && nextStage == STAGE_6 + 1) {
                        engine.windowCollection.showWindow("continue_looping", true);
                    } else {
                        engine.transitionManager.startTransition(fadeBrickTrans, BackgroundTimes.FADE, this, true);
                    }
                    return hasPressedStart;
                }
            }

            // A start request closes all windows and begins live play with a cleared score at
            // stage nextStage.
            if(timeToStart) {
                engine.windowCollection.showWindow("", true);
                this.playingGame = true;
                timeToStart = false;
                shouldBeDemo = false;
                shouldClear = true;
                shouldUseCheckPoint = false;
                engine.transitionManager.startTransition(fadeBrickTrans, BackgroundTimes.FADE, this, true);
                return hasPressedStart;
            }

            if (playerDeadCounter > 0) {
                playerDeadCounter--;
                // The game-over tune starts 140 frames into the 1120-frame wait.
                if(playerDeadCounter == PLAYER_DEAD_GAME_OVER_MUSIC_START) {
                    if(player.isGameOver()) {
                        musicGameOver.play(1, false);
                    }
                }
                // With lives left, the stage restarts from a checkpoint, with a fade half as long
                // outside the demo; at game over, the flags send transitionInDone back to the
                // demo, which also checks the hiscore.
                if (playerDeadCounter == 0) {
                    if(!this.player.isGameOver()) {
                        shouldClear = false;
                        shouldUseCheckPoint = true;
                        engine.transitionManager.startTransition(fadeBrickTrans, demo ? BackgroundTimes.FADE : BackgroundTimes.FADE/2, this, true);
                    } else {
                        shouldBeDemo = true;
                        shouldClear = true;
                        shouldUseCheckPoint = false;
                        engine.transitionManager.startTransition(fadeBrickTrans, BackgroundTimes.FADE, this, true);                        
                    }
                }
            }

            // The view moves up half a pixel per frame; on stage 3 it stops at the top of the map.
            if (currentStage == STAGE_3) {
                if(this.position.y > 0) {
                    position.y -= .5f;
                }
            } else {
                position.y -= .5f;
            }

            if(this.player.mainPlaneObject.relative.value == RelativeType.SCREEN) {
                moveScreenHorizontal(player.mainPlaneObject.position.x, engine.getScene().getMap().getWidth());
            }

            // During a boss fight support planes come in cycles of 900 frames: in frames 300 to
            // 899 of each cycle one plane spawns every 60 frames, ten per cycle, 32 pixels above
            // the view, at the next x from bossPlaneTab and heading up the screen at -90 degrees.
            if(bossIsOnScreen()) {
                bossTime++;
                if(bossTime % 900 >= 300 && bossTime % 60 == 0) {
                    enemyPlane1Init.position.y = getBackgroundPosition().y - 32;
                    enemyPlane1Init.position.x = bossPlaneTab[bossTime2 % 10];
                    enemyPlane1Init.movement.angle = -90f;
                    engine.gameObjectManager.addObject(0, enemyPlane1Init, enemyPlane1Script);
                    bossTime2++;
                }
            }

            return hasPressedStart;
        }

        private bool bossIsOnScreen() {
            return bossIsOn(boss1, boss1Id) || bossIsOn(boss2, boss2Id);
        }

        /// <summary>
        /// A boss counts as present only while the reference is set, active, not dead and still has
        /// the id recorded at creation.
        /// </summary>
        private bool bossIsOn(GameObject boss, int id) {
            return boss != null && boss.active && boss.id == id && !boss.dead;
        }

        /// <summary>
        /// Maps the plane's screen x from 0 to 192 onto a view x from 0 to width - 192: on a map
        /// 320 wide, a plane at 96 puts the view at 64.
        /// </summary>
        private void moveScreenHorizontal(float playerX, int width) {
            position.x = playerX / 192 * (width - 192);
        }

        public bool shouldEngineControlledObjectAndBackgroundBeUpdated() {
            return true;
        }

        public void energyDecrease(int[] energyDecreses) {
        }

        /// <summary>
        /// Called when a fade finishes and chooses what comes next: the ending scene if startEnding
        /// is set, otherwise the cutscene, the demo, or the next stage using shouldClear and
        /// shouldUseCheckPoint. The stage-clear countdown, death countdown and end-of-game actions
        /// set these flags beforehand.
        /// </summary>
        public void transitionInDone(Transition transition, Engine engine) {
            this.cutSceneRunningB = false;
            if (startEnding) {
                twinBoss = 0;
                boss1 = null;
                boss2 = null;

                engine.gameObjectManager.clearAll();
                engine.loadAndShowScene("ending.s2d", gameObjectInitsToKeepTrackOf);

                Map map = engine.getScene().getMap();

                // The ending scene reuses stage 2's edge-repeat value.
                map.repeatEdge(1, 2, repeatEdgeTab[STAGE_2]);

                engine.getScene().setXCheckDisabled(true);

                position.y = map.getHeight() - 352;
                position.x = (map.getWidth() - 192)/2;

                demo = false;

                // The ending runs with the player on the easy setting and with the stage 1 music;
                // demo is cleared so the ending counts as live play.
                player.init(false, false, EASY);

                startEnding = false;
                endingCounter = ENDING_COUNTER_MAX;

                music[STAGE_1].play(1, true);

            } else {
                // Lives and bombs are copied here because the bonus payout counts the copies down.
                if (shouldBeCutscene) {
                    engine.gameObjectManager.clearAll();
                    engine.loadAndShowScene("cut_scene_" + cutSceneStage + ".s2d", gameObjectInitsToKeepTrackOf);
                    playerLives = this.player.lives;
                    playerBombs = this.player.bombs;
                    position.y = 0;
                    position.x = 0;
                    frameTime = 0;
                    shouldBeCutscene = false;

                    cutSceneRunningB = true;
                    cutSceneRunning = cutSceneRunningMax;
                    totalBonus = 0;
                    cutSceneBkgSpeed = 4;


                    musicFanfar.play(1, false);
                    return;
                }

                // Returning to the demo. Coming from live play, the title is shown and, if the
                // score qualifies for the played difficulty's list and it was not a playback, a
                // hiscore entry is made.
                if (shouldBeDemo) { 
                    playingGame = false;
                    if(!demo) {
                        demo = true;
                        if (platform == TOUCH_PLATFORM) {
                            StaticHolder.resources.showAd(true);
                        }
                        showTitleWindow();
                        if(!playBack && hiscoreListHolder[currentDifficulty].willQualifyForList(player.score)) {
                            // PC and RETROSPELSMASSAN ask for a tag through a window. Other platforms
                            // insert the account username straight away and save.
                            if(this.platform == GameStart.PC || this.platform == GameStart.RETROSPELSMASSAN) {
                                engine.windowCollection.showWindow("tag_entry", true);
                                tempForInitialsEntry.stage = getStageAsText();
                                tempForInitialsEntry.score = player.score;
                                tempForInitialsEntry.difficulty = getDifficultyText();
                                tempForInitialsEntryDifficulty = this.currentDifficulty;
                            } else {
                                // Other platforms clear the list's previous selection, add the
                                // entry under the account's username with 1 as its last argument,
                                // save the list and open it.
                                hiscoreListHolder[currentDifficulty].clearSelectedProperties();
                                hiscoreListHolder[currentDifficulty].addV2(player.score, StaticHolder.resources.getUsername(0), getDifficultyText(), getStageAsText(), 1);
                                StaticHolder.resources.saveHiscores(hiscoreListHolder[currentDifficulty].getList(), "ttsn" + filenameExtensions[currentDifficulty]);

                                engine.windowCollection.showWindow(hiscoresWindowName[currentDifficulty], true);
                            }
                        }
                    }
                    // The demo always restarts from loop 1, stage 1, with the recording and
                    // playback clocks reset.
                    currentLoop = LOOP_1;
                    nextStage = STAGE_1;

                    lastIndex = 0;

                    recordingTime = 0;
                    playBackTime = 0;
                    playBack = false;
                    demoPlayBackAdapter.clear();
                    startStage(engine, STAGE_1, true, false, 0f);
                    return;
                }
                // A playback run starts its clock at 0 before the stage loads.
                if (shouldBePlayBack) {
                    playBackTime = 0;
                    playBack = true;
                    lastIndex = 0;
                    shouldBePlayBack = false;
                }
                demo = false;
                // The restart point is derived from the plane's y minus the screen height of 352.
                startStage(engine, nextStage, shouldClear, shouldUseCheckPoint, player.mainPlaneObject.position.y - 352);
            }
        }

        /// <summary>
        /// Maps the in-game difficulty id to the text stored in hiscore entries, the same text the
        /// combined-save import in engineInitialized matches against.
        /// </summary>
        private string getDifficultyText() {
            if (difficulty == NORMAL) {
                return NORMAL_TEXT;
            } else if (difficulty == INSANE) {
                return INSANE_TEXT;
            } else {
                return EASY_TEXT;
            }
        }

        /// <summary>
        /// "2-ALL" marks the state that stop_looping sets after the final stage; otherwise loop and
        /// stage are shown one-based, such as "2-4".
        /// </summary>
        private string getStageAsText() {
            if(currentLoop == LOOP_2 && currentStage == STAGE_6 + 1) {
                return "2-ALL";
            } else {
                return (currentLoop+1) + "-" + (currentStage+1);
            }
        }

        public void gotFocused(WindowComponent component) {
        }

        public void gotPressed(WindowButton component, int button, int controllerIndex) {
        }

        /// <summary>
        /// Dispatches window events by parameter; the action string is not read. Most handlers
        /// close or switch windows, change settings and save them, or start a transition with the
        /// flags already set.
        /// </summary>
        public void actionFired(string action, string parameter, int controllerIndex) {
            // Ends the game after the final stage: currentStage 6 with loop 2 makes the cutscene
            // end set startEnding. The cutscene itself still plays because shouldBeCutscene was
            // set when the stage-clear countdown ended.
            if("stop_looping".Equals(parameter)) {
                this.engine.windowCollection.showWindow("", true);
                stopLooping = true;
                this.currentStage = STAGE_6 + 1;
                this.currentLoop = LOOP_2;
                this.engine.transitionManager.startTransition(this.fadeBrickTrans, BackgroundTimes.FADE, this, true);
                return;
            }
            // Plays on: after the cutscene, transitionInDone starts stage 1 with the loop set to
            // 3.
            if("continue_looping".Equals(parameter)) {
                this.engine.windowCollection.showWindow("", true);
                stopLooping = false;
                this.engine.transitionManager.startTransition(this.fadeBrickTrans, BackgroundTimes.FADE, this, true);
                this.nextStage = STAGE_1;
                this.currentLoop = LOOP_3;
                return;                
            }
            if("donate_299".Equals(parameter)) {
                StaticHolder.resources.buyGame(0, "tts-donate-299");
                showTitleWindow();
            }
            // The entry goes into the list of the difficulty that was played, stored when the tag
            // window opened, not the current menu choice.
            if("tag_entry".Equals(parameter)) {
                tempForInitialsEntry.tag = windowEnterTag.getTagText();
                hiscoreListHolder[tempForInitialsEntryDifficulty].clearSelectedProperties();
                hiscoreListHolder[tempForInitialsEntryDifficulty].addV2(tempForInitialsEntry.score, tempForInitialsEntry.tag, tempForInitialsEntry.difficulty, tempForInitialsEntry.stage, 1);
                StaticHolder.resources.saveHiscores(hiscoreListHolder[tempForInitialsEntryDifficulty].getList(), "ttsn" + filenameExtensions[tempForInitialsEntryDifficulty]);

                engine.windowCollection.showWindow(hiscoresWindowName[tempForInitialsEntryDifficulty], true);
                return;
            }

            if ("hiscores".Equals(parameter)) {
                showTitleWindow();
                return;
            }
            if ("start".Equals(parameter)) {
                timeToStart = true;
                shouldBePlayBack = false;
                return;
            }
            if ("start_playback".Equals(parameter)) {
                timeToStart = true;
                shouldBePlayBack = true;
                return;
            }
            // Configuration screens only open for player one.
            if ("control_config".Equals(parameter) && controllerIndex == WindowInputHelper.PLAYER_ONE) {
                this.engine.windowCollection.showWindow("", true);
                controls.activate();
                return;
            }
            if ("volume_config".Equals(parameter) && controllerIndex == WindowInputHelper.PLAYER_ONE) {
                this.engine.windowCollection.showWindow("", true);
                volumeControl.activate();
                return;
            }
            if("wallpaper_on".Equals(parameter)) {
                wallPaper = true;
                StaticHolder.resources.setWallPaper(0);
                this.engine.windowCollection.showWindow("wallpaper", true);
                StaticHolder.resources.saveString("on", "tts_wallpaper");
                return;
            }
            if ("wallpaper_off".Equals(parameter)) {
                wallPaper = false;
                StaticHolder.resources.setWallPaper(-1);
                this.engine.windowCollection.showWindow("wallpaper", true);
                StaticHolder.resources.saveString("off", "tts_wallpaper");
                return;
            }

            // Difficulty changes only set difficultyBuffer and save it; startStage applies them to
            // the next non-demo stage.
            if("easy".Equals(parameter)) {
                difficultyBuffer = EASY;
                this.engine.windowCollection.showWindow("difficulty", true);
                StaticHolder.resources.saveString("easy", "tts_difficulty");
                return;
            }
            if("normal".Equals(parameter)) {
                difficultyBuffer = NORMAL;
                this.engine.windowCollection.showWindow("difficulty", true);
                StaticHolder.resources.saveString("normal", "tts_difficulty");
                return;
            }
            if("insane".Equals(parameter)) {
                difficultyBuffer = INSANE;
                this.engine.windowCollection.showWindow("difficulty", true);
                StaticHolder.resources.saveString("insane", "tts_difficulty");
                return;
            }

            if ("continue".Equals(parameter)) {
                this.engine.windowCollection.showWindow("", true);
                paused = false;
                if(!playBack) {
                    inputState.setButton(WindowInputHelper.FIRE_1);
                }
                return;
            }
            // Quitting kills the plane and sets lives to -1, so the death countdown ends in the
            // game-over path.
            if ("quit".Equals(parameter)) {
                this.engine.windowCollection.showWindow("", true);
                this.paused = false;
                player.lives = -1;
                player.mainPlaneObject.energy = -1;
                player.mainPlaneObject.hit = true;
                inputState.setButton(WindowInputHelper.FIRE_1);
                return;
            }
            if ("exit".Equals(parameter)) {
                shouldQuitB = true;
                return;
            }
            if ("upload_hiscores".Equals(parameter)) {
                setCurrentlyViewedHiscoreDifficulty();

                HiscoreEntry entry;
                // OUYA and touch upload the first entry for the account's username; other
                // platforms upload the latest entry.
                if (platform == GameStart.OUYA || platform == TOUCH_PLATFORM) {
                    string name = StaticHolder.resources.getUsername(0);
                    entry = hiscoreListHolder[currentDifficultyViewed].getFirstEntryFor(name);
                } else {
                    entry = hiscoreListHolder[currentDifficultyViewed].getLatest();
                }

                StaticHolder.resources.uploadHiscore(entry, "");
                showTitleWindow();
                return;
            }
            if ("show_qr_code".Equals(parameter)) {
                setCurrentlyViewedHiscoreDifficulty();
                string name = StaticHolder.resources.getUsername(0);
                HiscoreEntry entry = hiscoreListHolder[currentDifficultyViewed].getFirstEntryFor(name);
                qrCodeImage = StaticHolder.resources.getQRCodeForHiscoreEntryUpload(entry, "tts", "");

                engine.windowCollection.showWindow("", true);
                qrCode = true;
                return;
            }
            // The rotation handlers save the same "tts_rotation" and "tts_control_rotation" values
            // that engineInitialized reads back at start.
            if ("no_rotation_screen".Equals(parameter)) {
                this.engine.windowInputHelper0.setControllerRotation(RotatedInput.NONE);
                StaticHolder.resources.setScreenRotation(0f);
                StaticHolder.resources.saveString("0", "tts_rotation");
                StaticHolder.resources.saveString("false", "tts_control_rotation");
            }
            if ("90_rotation_screen".Equals(parameter)) {
                this.engine.windowInputHelper0.setControllerRotation(RotatedInput.NONE);
                StaticHolder.resources.setScreenRotation(270f);
                StaticHolder.resources.saveString("90", "tts_rotation");
                StaticHolder.resources.saveString("false", "tts_control_rotation");
            }
            if ("270_rotation_screen".Equals(parameter)) {
                this.engine.windowInputHelper0.setControllerRotation(RotatedInput.NONE);
                StaticHolder.resources.setScreenRotation(90f);
                StaticHolder.resources.saveString("270", "tts_rotation");
                StaticHolder.resources.saveString("false", "tts_control_rotation");
            }
            if ("90_rotation_screen_controls".Equals(parameter)) {
                this.engine.windowInputHelper0.setControllerRotation(RotatedInput.RIGHT);
                StaticHolder.resources.setScreenRotation(270f);
                StaticHolder.resources.saveString("90", "tts_rotation");
                StaticHolder.resources.saveString("true", "tts_control_rotation");
            }
            if ("270_rotation_screen_controls".Equals(parameter)) {
                this.engine.windowInputHelper0.setControllerRotation(RotatedInput.LEFT);
                StaticHolder.resources.setScreenRotation(90f);
                StaticHolder.resources.saveString("270", "tts_rotation");
                StaticHolder.resources.saveString("true", "tts_control_rotation");
            }
        }

        /// <summary>
        /// Falls back to the easy index when the shown window is neither the hard nor the insane
        /// list.
        /// </summary>
        private void setCurrentlyViewedHiscoreDifficulty() {
            currentDifficultyViewed = 0;
            string currWindowName = this.engine.windowCollection.getCurrentWindowName();

            if (HISCORES_HARD_WINDOW_NAME.Equals(currWindowName)) {
                currentDifficultyViewed = 1;
            } else if (HISCORES_INSANE_WINDOW_NAME.Equals(currWindowName)) {
                currentDifficultyViewed = 2;
            }
        }


        public void fireBulletPattern(int bulletPattern, GameObject gameObject) {
        }

        /// <summary>
        /// Clears a pending quit request and shows the title window.
        /// </summary>
        public void quickInit() {
            shouldQuitB = false;
            this.engine.windowCollection.showWindow("title", true);
        }
    }
}
