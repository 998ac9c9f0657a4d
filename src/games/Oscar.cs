/*
 * Runs a side-scrolling shooter on top of the engine by answering its per-frame, drawing, object,
 * collision and background-layer callbacks, along with the window system's button actions. Menu
 * buttons only set flags in actionFired. On a later frame, frameUpdate turns a flag into an action
 * code and starts a fade-to-black transition, and transitionInDone then dispatches on that code to
 * prepareForStage or backToMainMenu. All these paths share the current stage, gameIsOn,
 * backgroundPosition and the player1/player2 references, which switch between four character
 * variants. createWindows must run before engineInitialized, because it creates the hiscore lists
 * and fonts that later calls read.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.gameadapters;
using com.alrania.engine.input;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.transitions;
using com.alrania.engine.font;
using com.alrania.engine.windowsystem;
using com.alrania.engine.script;

namespace com.alrania.games
{
    /// <summary>
    /// One instance implements the engine, window and transition callback interfaces together, so
    /// input, rendering, object events, button actions and fade completions all reach the same
    /// shared state.
    /// </summary>
    public class Oscar : EngineCallback, WindowActionListener, TransitionListener
    {

        public const int STAGE_BONUS_TRANSITION_COUNTER_MAXC = 360;
        public const int STAGE_TRANSITION_COUNTER_MAXC = 360;

        /// <summary>
        /// Action codes are stored in action before a fade starts, and transitionInDone reads them
        /// once the screen is covered. The NC and SR variants choose which hiscore list is shown on
        /// the way back.
        /// </summary>
        private const int START_GAME = 0;
        private const int NEW_STAGE = 1;
        private const int BACK_TO_MENU = 2;
        private const int BACK_TO_MENU_SHOW_HISCORE_LIST_NC = 3;
        private const int SHOW_CHAR_SELECT = 4;
        private const int BACK_TO_MENU_SHOW_HISCORE_LIST_SR = 6;
        private const int BACK_TO_MENU_DD = 7;

        /// <summary>
        /// Mode value for story play. The other mode value used is SCORE_RUSH, which also serves as
        /// a stage id.
        /// </summary>
        private const int NORMAL = 0;

        /// <summary>
        /// Stage ids written to stage. Stage one runs A to D and then the ending, with bonus stages
        /// 10 to 12 inserted after A, B or C; stage two runs A to D. draw tests stage &gt;=
        /// BONUS_STAGE_A, so the bonus ids must stay above every normal stage id.
        /// </summary>
        public const int STAGE_ONE_A = 0;
        public const int STAGE_ONE_B = 1;
        public const int STAGE_ONE_C = 2;
        public const int STAGE_ONE_D = 3;
        public const int STAGE_ONE_ENDING = 4;

        public const int STAGE_TWO_A = 5;
        public const int STAGE_TWO_B = 6;
        public const int STAGE_TWO_C = 7;
        public const int STAGE_TWO_D = 8;

        public const int BONUS_STAGE_A = 10;
        public const int BONUS_STAGE_B = 11;
        public const int BONUS_STAGE_C = 12;
        public const int SCORE_RUSH = 13;

        /// <summary>
        /// Keys for eventTextHandler labels, 0 to 13. The constructor registers one label for each
        /// key.
        /// </summary>
        public const int EVENT_POWERUP = 0;
        public const int EVENT_SCORE_1000 = 1;
        public const int EVENT_DASH = 2;
        public const int EVENT_JUMP = 3;
        public const int EVENT_GRENADE = 4;
        public const int EVENT_ORB = 5;
        public const int EVENT_STAR = 6;
        public const int EVENT_ENERGY = 7;
        public const int EVENT_ROCKET = 8;
        public const int EVENT_LASER = 9;
        public const int EVENT_HOMING = 10;
        public const int EVENT_SMART_BOMB = 11;
        public const int EVENT_SCORE_10000 = 12;
        public const int EVENT_SCORE_30000 = 13;

        /// <summary>
        /// Tri-state for failedToBuyGame. UNHANDLED means no purchase result is waiting. YES
        /// records that buyGame returned false and NO that it returned true, until frameUpdate
        /// consumes the value.
        /// </summary>
        private const int UNHANDLED = 0;
        private const int NO = 1;
        private const int YES = 2;

        private int platform;

        /// <summary>
        /// Id of the loaded stage, set by prepareForStage. Inside transitionInDone it therefore
        /// still names the stage being left.
        /// </summary>
        public int stage;
        /// <summary>
        /// Action code of the fade now running, read once by transitionInDone.
        /// </summary>
        private int action;
        private int mode;

        private BasePlayer scoreRushPlayer1;
        private BasePlayer scoreRushPlayer2;

        private BasePlayer normalPlayer1;
        private BasePlayer normalPlayer2;

        private BasePlayer fasterPlayer1;
        private BasePlayer fasterPlayer2;

        private BasePlayer humanPlayer1;
        private BasePlayer humanPlayer2;

        /// <summary>
        /// The active pair of players. They point at one of the four variant pairs above, chosen by
        /// the start button in actionFired, and every callback reaches the players through these
        /// two references.
        /// </summary>
        private BasePlayer player1;
        private BasePlayer player2;

        /// <summary>
        /// Scroll offset of the view in world pixels. It is subtracted from object positions to get
        /// screen coordinates and passed to the players on each update.
        /// </summary>
        public V2 backgroundPosition = new V2();

        public int screenWidth;
        public int screenHeight;
        public int mapWidth;
        public int mapHeight;

        /// <summary>
        /// True from prepareForStage until backToMainMenu. While it is false, frameUpdate, draw and
        /// willDrawLayer skip all in-game work.
        /// </summary>
        public bool gameIsOn = false;

        private int blinkCounter = 0;

        /// <summary>
        /// Button that lets an inactive player join. It defaults to 6, the same button that opens
        /// the pause menu, so that button joins while the player is inactive and pauses once the
        /// player is active.
        /// </summary>
        private int SECOND_PLAYER_START_BUTTON = 6;

        /// <summary>
        /// Frames left before frameUpdate hides the get-ready window. prepareForStage sets it to
        /// 180.
        /// </summary>
        private int stagePrepareCounter = 0;

        private string pressStartText;
        private bool usePressStartScreen;

        private string pressSecondPlayerStartText = "Press Start";

        public EventTextHandler eventTextHandler;

        private CharacterIntArray characterIntArray = new CharacterIntArray(20);
        private BonusStageClear bonusStageClear = new BonusStageClear();
        private NormalStageClear normalStageClear = new NormalStageClear();

        private string saveFileNameNC;
        private string saveFileNameSR;
        
        /// <summary>
        /// Set by a start button and consumed by the next frameUpdate, which starts the fade.
        /// </summary>
        private bool timeToStartGame = false;

        /// <summary>
        /// Game-over countdown in frames. While it is above zero, frameUpdate skips everything
        /// after it, and reaching zero starts the fade back to the menu.
        /// </summary>
        public int gameOver = 0;

        private WindowsFocusGroupCollection windowsFocusGroupCollection;

        private SoundAdapter mainFireSound;
        private SoundAdapter pickupSound;
        private SoundAdapter explosionSound;
        private SoundAdapter pickupStarSound;
        private SoundAdapter captiveSound;

        /// <summary>
        /// Stars collected in the current stage. Three at the end of stage one A, B or C sends play
        /// to that stage's bonus stage. prepareForStage resets it to zero for every stage.
        /// </summary>
        public int numberOfStars = 0;
        /// <summary>
        /// Gold stars over the whole run. The count is reset only when a new game starts, and
        /// exactly six selects the good ending.
        /// </summary>
        public int numberOfGoldStars;
        /// <summary>
        /// Frames until currentStageClear.action runs: 180 after a boss dies, 60 after a gold star
        /// outside STAGE_ONE_D.
        /// </summary>
        private int stageClearCounter = 0;

        private bool backToMainMenuActive;
        private bool backToMainMenuAndShowHiscoreNCActive;
        private bool backToMainMenuAndShowHiscoreSRActive;

        private bool startPressed = false;

        private bool quitGame = false;

        /// <summary>
        /// Frames until frameUpdate starts the NEW_STAGE fade. While it is above zero, frameUpdate
        /// ends the frame at this check.
        /// </summary>
        public int stageTransitionCounter = 0;

        private FadeBlackTransition fadeToBlack;

        private Image2D pressStartBkg;

        /// <summary>
        /// Replacement projectile templates returned by emmiterWillCreate. The unsuffixed ones
        /// serve player one and the _2 ones serve player two.
        /// </summary>
        private GameObject laser;
        private GameObject laser2;

        private GameObject rocket;
        private GameObject rocket2;

        private GameObject homing;
        private GameObject homing2;

        /// <summary>
        /// Frames left before the main fire sound may play again. It is decremented at the top of
        /// every frameUpdate.
        /// </summary>
        private int playMainFireSoundThisFrame;

        /// <summary>
        /// Set when a boss appears. frameUpdate then scrolls one pixel per frame toward the end of
        /// the map.
        /// </summary>
        private bool autoScrollToEnd = false;

        /// <summary>
        /// The object whose energy drives the boss bar, and its energy at registration, which
        /// serves as the bar's full value.
        /// </summary>
        private GameObject bossMeter;
        private int bossMeterEnergyMax;

        /// <summary>
        /// Set when the raft is touched in the ending, and cleared by the stage-two and STAGE_ONE_A
        /// setups.
        /// </summary>
        public bool skipRightEdgeCheck = false;

        public string musicTitle;
        public string musicBoss;
        public string musicStage1;
        public string musicStage2;
        public string musicStage3;
        public string musicStage4;
        public string musicEnding;
        public string musicGain;
        public string charSelectMusic;

        /// <summary>
        /// Counts raft contacts in the ending. The good-ending window opens at exactly 200.
        /// </summary>
        private int goodEndingDownCounting = 0;

        /// <summary>
        /// Index 0 holds the normal-campaign list and index 1 the score-rush list, matching the NC
        /// and SR save names.
        /// </summary>
        private WindowHiscoreList[] windowHiscoreList = new WindowHiscoreList[2];
        public HiscoreList[] hiscoreListHolder = new HiscoreList[2];

        PlayerProgress pg = new PlayerProgress();

        /// <summary>
        /// Flags from actionFired, handled on a later frame by frameUpdate.
        /// </summary>
        private bool clearWindow = false;
        private bool showBuy = false;

        /// <summary>
        /// Handler run when stageClearCounter expires: the normal one after a boss, the bonus one
        /// after a gold star.
        /// </summary>
        private StageClearListener currentStageClear;

        private Image2D emptyStar;
        private Image2D star;
        private Image2D goldStar;

        private Image2D splash;

        /// <summary>
        /// Holds one of UNHANDLED, NO or YES.
        /// </summary>
        private int failedToBuyGame;
        private bool changeSceneToCharSelect;
        private bool startScoreRush;

        private OscarConfig oscarConfig;

        private PlayerUtil playerUtil;
        private PlayerVariables player1Variables;
        private PlayerVariables player2Variables;

        private PlayerVariables player1FastVariables;
        private PlayerVariables player2FastVariables;

        private PlayerVariables player1SCVariables;
        private PlayerVariables player2SCVariables;

        private PlayerVariables player1HumanVariables;
        private PlayerVariables player2HumanVariables;

        /// <summary>
        /// Frames left after a purchase attempt. When it reaches zero, a game still in trial mode
        /// fades back to the menu.
        /// </summary>
        private int reCheckBuy;

        /// <summary>
        /// Splash countdown in frames. Only the GameStart.OUYA branch of the constructor makes it
        /// nonzero, and the press-start check waits until it is zero.
        /// </summary>
        private int splashTimer;

        private CharacterIntArray sponsorText;

        private bool failedToUploadHiscore = false;

        /// <summary>
        /// Text buffers for the score-rush clock. The digit buffer holds 3 characters, enough for
        /// the 240 the clock starts at.
        /// </summary>
        private CharacterIntArray scoreRushTimeCIA;
        private CharacterIntArray scoreRushTimerText;
        private CharacterIntArray scoreRushTimerTextOver;
        /// <summary>
        /// Score-rush time left in frames, 14400 at the start. It keeps falling below zero, and
        /// draw reports that as time up.
        /// </summary>
        private int scoreRushTime;

        /// <summary>
        /// Return objects reused on each call and overwritten every time.
        /// </summary>
        private V4 clippingArea = new V4();
        private V2 screenSizeInTiles = new V2();

        private Font font;
        private Font font1616;

        /// <summary>
        /// Phase counter for the animated water layers. It advances inside willDrawLayer, so its
        /// speed depends on how often those layers are drawn.
        /// </summary>
        private float waterLayerX;
        private float posX;

        /// <summary>
        /// Stores the platform settings and chooses the config from version (1 or 2). Every save,
        /// music and scene name after this is read from that config.
        /// </summary>
        public Oscar(int platform, string pressStartText, bool usePressStartScreen, int version)
        {
            this.platform = platform;
            this.pressStartText = pressStartText;
            this.usePressStartScreen = usePressStartScreen;

            // On this platform a 180-frame splash comes first, and the join button moves to 4,
            // leaving 6 only for pause.
            if (platform == GameStart.OUYA)
            {
                splashTimer = 180;

                SECOND_PLAYER_START_BUTTON = 4;

                pressSecondPlayerStartText = "Press Jump";
            }

            // PC never waits on the press-start screen: frameUpdate opens the title window as soon
            // as splashTimer is zero, which is the first frame.
            if (platform == GameStart.PC)
            {
                this.usePressStartScreen = false;
            }

            scoreRushTimeCIA = new CharacterIntArray(3);

            scoreRushTimerText = new CharacterIntArray(8);
            scoreRushTimerTextOver = new CharacterIntArray(10);

            if (version == 1)
            {
                oscarConfig = new Oscar1Config();
            }
            else if (version == 2)
            {
                oscarConfig = new Oscar2Config();
            }

            saveFileNameNC = oscarConfig.getSaveName();
            // The score-rush save name is the normal name with _SR appended, so the two lists are
            // saved separately.
            saveFileNameSR = saveFileNameNC + "_SR";

            musicTitle = oscarConfig.getMusicTitle();
            musicBoss = oscarConfig.getMusicBoss();
            musicEnding = oscarConfig.getMusicEnding();
            musicStage1 = oscarConfig.getMusicStage(0);
            musicStage2 = oscarConfig.getMusicStage(1);
            musicStage3 = oscarConfig.getMusicStage(2);
            musicStage4 = oscarConfig.getMusicStage(3);
            musicGain = oscarConfig.getMusicGain();
            charSelectMusic = oscarConfig.getMusicCharSelect();


            // Registers one label for each EVENT_ constant, 0 through 13.
            eventTextHandler = new EventTextHandler(14, 10);

            eventTextHandler.addText(EVENT_POWERUP, "Power!");
            eventTextHandler.addText(EVENT_SCORE_1000, "1000");
            eventTextHandler.addText(EVENT_DASH, "Dash!");
            eventTextHandler.addText(EVENT_JUMP, "Jump!");
            eventTextHandler.addText(EVENT_GRENADE, "Grenades!");
            eventTextHandler.addText(EVENT_ORB, "Orb!");
            eventTextHandler.addText(EVENT_STAR, "Star!");
            eventTextHandler.addText(EVENT_ENERGY, "Refill!");
            eventTextHandler.addText(EVENT_ROCKET, "Rockets!");
            eventTextHandler.addText(EVENT_LASER, "Laser!");
            eventTextHandler.addText(EVENT_HOMING, "Homing!");
            eventTextHandler.addText(EVENT_SMART_BOMB, "Orbital!");
            eventTextHandler.addText(EVENT_SCORE_10000, "10000");
            eventTextHandler.addText(EVENT_SCORE_30000, "30000");

            // Starts with the normal handler. stageClear and goldStarCollected switch it later.
            currentStageClear = normalStageClear;
        }

        /// <summary>
        /// Seeds the normal-campaign list with five default entries when no save could be loaded.
        /// These entries pass 0 as the last argument, where addToHiscore passes 1 plus the player
        /// number.
        /// </summary>
        private void setDefaultHiscoreListNC()
        {
            hiscoreListHolder[0].add(200000, "comet512", 0);
            hiscoreListHolder[0].add(100000, "Lumo", 0);
            hiscoreListHolder[0].add(50000, "Zed", 0);
            hiscoreListHolder[0].add(20000, "orbit", 0);
            hiscoreListHolder[0].add(1000, "quasar", 0);
        }

        /// <summary>
        /// The same five defaults for the score-rush list.
        /// </summary>
        private void setDefaultHiscoreListSR()
        {
            hiscoreListHolder[1].add(200000, "comet512", 0);
            hiscoreListHolder[1].add(100000, "Lumo", 0);
            hiscoreListHolder[1].add(50000, "Zed", 0);
            hiscoreListHolder[1].add(20000, "orbit", 0);
            hiscoreListHolder[1].add(1000, "quasar", 0);
        }

        /// <summary>
        /// Handles one player's input for one frame. An inactive player joins by pressing
        /// SECOND_PLAYER_START_BUTTON: the main character is created at the current scroll position
        /// with a 180-frame flashing counter, and the method returns at once. Otherwise button 6
        /// opens the pause menu and skips the update, and any other frame passes the input to the
        /// player. Indexes other than 0 and 1 are ignored.
        /// </summary>
        public void mainCharacterUpdate(int playerIndex, WindowInputHelper inputAdapter, Engine engine)
        {

            if (playerIndex == 0)
            {
                if (!player1.isActive() && inputAdapter.isPressedUnrepeated(SECOND_PLAYER_START_BUTTON))
                {
                    player1.setActive(true);
                    player1.createAndAddMainCharacter(engine, backgroundPosition);
                    player1.setUndeadFlashingCounter(180);

                    inputAdapter.setButtonUnrepeat(SECOND_PLAYER_START_BUTTON, false);
                    return;
                } else if (inputAdapter.isPressedUnrepeated(6))
                {
                    engine.windowCollection.showWindow("pause_menu", true);

                    return;
                } else
                {
                    player1.update(inputAdapter, engine, backgroundPosition, this);
                }
            } 
            else if (playerIndex == 1)
            {
                if (!player2.isActive() && inputAdapter.isPressedUnrepeated(SECOND_PLAYER_START_BUTTON))
                {
                    player2.setActive(true);
                    player2.createAndAddMainCharacter(engine, backgroundPosition);
                    player2.setUndeadFlashingCounter(180);

                    inputAdapter.setButtonUnrepeat(SECOND_PLAYER_START_BUTTON, false);
                    return;
                }
                else if (inputAdapter.isPressedUnrepeated(6))
                {
                    engine.windowCollection.showWindow("pause_menu", true);

                    return;
                } else
                {
                    player2.update(inputAdapter, engine, backgroundPosition, this);
                }
            }
        }

        public V2 getBackgroundPosition()
        {
            return backgroundPosition;
        }

        /// <summary>
        /// Builds every weapon template, player variant and asset handle once the engine exists. It
        /// then loads the intro scene, starts the title music and loads both saved hiscore lists.
        /// It reads hiscoreListHolder, which createWindows fills, and stores engine for quickInit.
        /// </summary>
        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            this.engine = engine;

            scoreRushTimerText.reset();
            scoreRushTimerText.add("TIME");

            scoreRushTimerTextOver.reset();
            scoreRushTimerTextOver.add("Time's up!");
            

            // Weapon templates are built once and reused. emmiterWillCreate repositions one and
            // returns it in place of a grenade.
            laser = new GameObject();
            laser.setProperties(gameObjectPropertiesCollection.get("plasma.g2d"));

            laser2 = new GameObject();
            laser2.setProperties(gameObjectPropertiesCollection.get("plasma_2.g2d"));


            rocket = new GameObject();
            rocket.setProperties(gameObjectPropertiesCollection.get("main_rocket.g2d"));

            rocket2 = new GameObject();
            rocket2.setProperties(gameObjectPropertiesCollection.get("main_rocket_2.g2d"));


            homing = new GameObject();
            homing.setProperties(gameObjectPropertiesCollection.get("main_homing.g2d"));

            homing2 = new GameObject();
            homing2.setProperties(gameObjectPropertiesCollection.get("main_homing_2.g2d"));

            // All eight player variants share one PlayerUtil, which draw also uses for the boss
            // bar, but each variant has its own PlayerVariables.
            playerUtil = new PlayerUtil();

            player1Variables = new PlayerVariables();
            player2Variables = new PlayerVariables();

            player1FastVariables = new PlayerVariables();
            player2FastVariables = new PlayerVariables();

            player1SCVariables = new PlayerVariables();
            player2SCVariables = new PlayerVariables();

            player1HumanVariables = new PlayerVariables();
            player2HumanVariables = new PlayerVariables();

            // Template for the boss-death explosions. It is set relative to the screen, and
            // objectDead scatters explosions over 0 to 352 by 0 to 192.
            explosionLargeInit.setProperties(gameObjectPropertiesCollection.get("explosion.g2d"));
            explosionLargeInit.relative.value = RelativeType.SCREEN;


            // The player-one variants take the pair 90, 160 and the player-two variants 64, 160,
            // with a trailing index of 0 or 1.
            normalPlayer1 = new Player(pressSecondPlayerStartText, engine, 
                playerUtil, player1Variables, gameObjectPropertiesCollection.get("main_char.g2d"), "main_pod.g2d", 90, 160, gameObjectPropertiesCollection, 0, engine.getScriptCollection());

            normalPlayer2 = new Player(pressSecondPlayerStartText, engine, 
                playerUtil, player2Variables, gameObjectPropertiesCollection.get("main_char_2.g2d"), "main_2_pod.g2d", 64, 160, gameObjectPropertiesCollection, 1, engine.getScriptCollection());

            fasterPlayer1 = new FasterPlayer(pressSecondPlayerStartText, engine, 
                playerUtil, player1FastVariables, gameObjectPropertiesCollection.get("main_new_char.g2d"), "main_pod.g2d", 90, 160, gameObjectPropertiesCollection, 0, engine.getScriptCollection());

            fasterPlayer2 = new FasterPlayer(pressSecondPlayerStartText, engine, 
                playerUtil, player2FastVariables, gameObjectPropertiesCollection.get("main_new_char_2.g2d"), "main_2_pod.g2d", 64, 160, gameObjectPropertiesCollection, 1, engine.getScriptCollection());

            // Unlike the other three variants, the score-rush players take no press-start text.
            scoreRushPlayer1 = new ScoreRushPlayer(engine, playerUtil, 
                 player1SCVariables, gameObjectPropertiesCollection.get("main_new_char.g2d"), "main_pod.g2d", 90, 160, gameObjectPropertiesCollection, 0, engine.getScriptCollection());

            scoreRushPlayer2 = new ScoreRushPlayer(engine, playerUtil, 
                player2SCVariables, gameObjectPropertiesCollection.get("main_new_char_2.g2d"), "main_2_pod.g2d", 64, 160, gameObjectPropertiesCollection, 1, engine.getScriptCollection());

            humanPlayer1 = new HumanPlayer(pressSecondPlayerStartText, engine, 
                playerUtil, player1HumanVariables, gameObjectPropertiesCollection.get("main_human_1.g2d"), "main_pod.g2d", 90, 160, gameObjectPropertiesCollection, 0, engine.getScriptCollection());

            humanPlayer2 = new HumanPlayer(pressSecondPlayerStartText, engine, 
                playerUtil, player2HumanVariables, gameObjectPropertiesCollection.get("main_human_2.g2d"), "main_2_pod.g2d", 64, 160, gameObjectPropertiesCollection, 1, engine.getScriptCollection());

            // The normal variants are the default until a start button picks another pair.
            player1 = normalPlayer1;
            player2 = normalPlayer2;

            // screenWidth and screenHeight are map 0's tile size times the visible tile count.
            // mapWidth and mapHeight come from the map index the scene reports.
            int index = engine.loadAndShowScene(oscarConfig.getIntroScene(), null);
            mapWidth = engine.background.getMap(index).getWidth();
            screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(0).getTileWidth();
            mapHeight = engine.background.getMap(index).getHeight();
            screenHeight = engine.background.screenHeightInTiles * engine.background.getMap(0).getTileHeight();

            // 352 by 192 is the screen size used throughout this class.
            fadeToBlack = new FadeBlackTransition(adapterCollection.getImage2DFactory().create("images/white32x32.png"), 352, 192);

            mainFireSound = engine.soundEffectCollection.get("sounds/shoot1.wav");

            pickupStarSound = engine.soundEffectCollection.get("sounds/pjong1.wav");
            pickupSound = engine.soundEffectCollection.get("sounds/bejong.wav");
            explosionSound = engine.soundEffectCollection.get("sounds/explosion1.wav");
            captiveSound = engine.soundEffectCollection.get("sounds/pjong2.wav");

            pressStartBkg = engine.imageCollection.getImage("press_start_background.png");
            emptyStar = engine.imageCollection.getImage("star_empty.png");
            star = engine.imageCollection.getImage("star_a0.png");
            goldStar = engine.imageCollection.getImage("star_gold_a0.png");

            splash = engine.imageCollection.getImage("rgcd_logo.png");

            sponsorText = new CharacterIntArray("Sponsored by sponsor.example");
 
            // Each music entry is fetched once here, before the title track starts.
            engine.musicCollection.get(musicTitle);
            engine.musicCollection.get(musicStage1);
            engine.musicCollection.get(musicStage2);
            engine.musicCollection.get(musicStage3);
            engine.musicCollection.get(musicStage4);
            engine.musicCollection.get(musicBoss);
            engine.musicCollection.get(musicEnding);
            engine.musicCollection.get(musicGain);
            engine.musicCollection.get(charSelectMusic);

            engine.musicCollection.play(musicTitle, true);

            engine.animatedObjects.add("smart_bomb.p2d");

            engine.gameObjectManager.setEnemyBulletRotationOnCollisionArea(true);

            // A failed load falls back to the defaults. Both loads need the lists created by
            // createWindows.
            if (!StaticHolder.resources.loadHiscores(hiscoreListHolder[0].getList(), saveFileNameNC)) {
                setDefaultHiscoreListNC();
            }

            if (!StaticHolder.resources.loadHiscores(hiscoreListHolder[1].getList(), saveFileNameSR)) {
                setDefaultHiscoreListSR();
            }
        }

        /// <summary>
        /// Per-frame game logic. It returns false only while waiting before the press-start step;
        /// from the frame start is pressed onward it always returns true. Order matters. Flags from
        /// actionFired are consumed first, and several of them start a fade and return at once.
        /// Work that only runs on the menu then returns while no game is running. The game-over and
        /// stage-transition countdowns each end the frame early, so the checks after them wait.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters)
        {

            if (playMainFireSoundThisFrame > 0)
            {
                playMainFireSoundThisFrame--;
            }

            if (!startPressed)
            {
                if (splashTimer > 0)
                {
                    splashTimer--;
                }

                if (splashTimer == 0)
                {
                    // Proceeds when press-start is disabled or button 6 is pressed on either
                    // controller. On PC, for example, the title window opens on the first frame.
                    if (!usePressStartScreen || inputAdapters[0].isPressedUnrepeated(6) || inputAdapters[1].isPressedUnrepeated(6))
                    {
                        engine.windowCollection.showWindow(oscarConfig.getTitleScreenWindow(), true);
                        startPressed = true;

                        return true;
                    }
                }

                return false;
            }

            // Button 7 on either controller opens the controller window, but only when no other
            // window is showing.
            if (inputAdapters[0].isPressedUnrepeated(7) || inputAdapters[1].isPressedUnrepeated(7))
            {
                if (!engine.windowCollection.isWindowShown())
                {
                    engine.windowCollection.showWindow("controller", true);
                }
            }

            // Upload failures and purchase results are handled before the !gameIsOn return below,
            // so they also take effect on the menu.
            if (failedToUploadHiscore)
            {
                failedToUploadHiscore = false;
                engine.windowCollection.showWindow("failed_to_upload_hiscore", true);
            }

            // YES shows the failure window. NO, the case where buyGame returned true, quits only
            // when no game is running. Either way the result is consumed.
            if (failedToBuyGame != UNHANDLED)
            {
                if (failedToBuyGame == YES)
                {
                    engine.windowCollection.showWindow("failed_to_buy", true);
                }
                else
                {
                    if (!gameIsOn)
                    {
                        quitGame = true;
                    }
                }

                failedToBuyGame = UNHANDLED;
            }

            // The flag is not cleared here. It stays set, and this branch keeps returning early,
            // until transitionInDone handles SHOW_CHAR_SELECT.
            if (changeSceneToCharSelect)
            {
                action = SHOW_CHAR_SELECT;
                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                return true;
            }

            if (timeToStartGame)
            {
                timeToStartGame = false;
                action = START_GAME;
                mode = NORMAL;
                // -1 is not a stage id. prepareForStage replaces it when the fade finishes.
                stage = -1;

                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                return true;
            }

            if (startScoreRush)
            {
                startScoreRush = false;
                action = START_GAME;
                mode = SCORE_RUSH;
                stage = -1;
                // 30 * 60 * 8 = 14400 frames. draw shows the time divided by 60, so the clock
                // starts at 240.
                scoreRushTime = 30 * 60 * 8;

                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                return true;
            }

            // The get-ready window closes 180 frames after a stage is prepared.
            if (stagePrepareCounter > 0)
            {
                stagePrepareCounter--;

                if (stagePrepareCounter == 0)
                {
                    engine.windowCollection.showWindow("", false);
                }
            }

            // Menu only: while the intro scene is showing, it scrolls 2 pixels per frame until it
            // is within 2 pixels of its last screen. A pending buy prompt is also shown here.
            if (!gameIsOn)
            {
                if (oscarConfig.getIntroScene().Equals(engine.getSceneName()) && backgroundPosition.x < (mapWidth - screenWidth - 2))
                {
                    backgroundPosition.x += 2;
                }

                if (showBuy)
                {
                    engine.windowCollection.showWindow("trial_game_2", true);

                    showBuy = false;
                }

                return true;
            }

            // Score rush ends when the view comes within 16 pixels of the map's end. The
            // completion window this opens keeps the branch from repeating, because it runs only
            // while no window is shown.
            if (stage == SCORE_RUSH)
            {
                if (backgroundPosition.x >= (mapWidth - screenWidth - 16))
                {
                    if (!engine.windowCollection.isWindowShown())
                    {
                        addScoresToHiscore(engine, 1);
                        engine.musicCollection.stop();
                        engine.musicCollection.get(musicGain).play(1, false);

                        engine.windowCollection.showWindow("stage_complete_score_rush", true);
                    }
                }
                else
                {
                    // The clock runs only while no window is up, so the pause menu stops it. At
                    // 10800, which is 3600 frames or 60 displayed seconds of play, trial games are
                    // interrupted. At 0 both main characters are marked dead and shields are set
                    // to 1. The count then keeps going below zero.
                    if (!engine.windowCollection.isWindowShown())
                    {
                        scoreRushTime--;

                        if (scoreRushTime == 10800 && StaticHolder.resources.isTrialGame("game"))
                        {
                            engine.windowCollection.showWindow("trial_game", true);
                        }
                        
                        if (scoreRushTime == 0)
                        {
                            if (player1.isPlayer(player1.getVariables().mainGubbe))
                            {
                                player1.getVariables().mainGubbe.dead = true;
                            }

                            if (player2.isPlayer(player2.getVariables().mainGubbe))
                            {
                                player2.getVariables().mainGubbe.dead = true;
                            }

                            player1.getVariables().shieldPower = 1;
                            player2.getVariables().shieldPower = 1;
                        }
                    }
                }
            }

            // When the countdown expires, the current handler (normal or bonus) decides what
            // follows the clear.
            if (stageClearCounter > 0)
            {
                stageClearCounter--;

                if (stageClearCounter == 0)
                {
                    currentStageClear.action(this, engine);
                }
            }

            // The three return flags are cleared as soon as their fade starts. The hiscore
            // variants save their list first.
            if (backToMainMenuActive)
            {
                action = BACK_TO_MENU;

                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                backToMainMenuActive = false;

                return true;
            }

            if (backToMainMenuAndShowHiscoreNCActive)
            {
                action = BACK_TO_MENU_SHOW_HISCORE_LIST_NC;

                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                StaticHolder.resources.saveHiscores(hiscoreListHolder[0].getList(), saveFileNameNC);

                backToMainMenuAndShowHiscoreNCActive = false;

                return true;
            }

            if (backToMainMenuAndShowHiscoreSRActive)
            {
                action = BACK_TO_MENU_SHOW_HISCORE_LIST_SR;

                engine.transitionManager.startTransition(fadeToBlack, 60, this);

                StaticHolder.resources.saveHiscores(hiscoreListHolder[1].getList(), saveFileNameSR);

                backToMainMenuAndShowHiscoreSRActive = false;

                return true;
            }

            // This point is reached only while a game is running, because of the earlier !gameIsOn
            // return.
            if (clearWindow)
            {
                if (!StaticHolder.resources.isTrialGame("game") || reCheckBuy > 0)
                {
                    engine.windowCollection.showWindow("", true);
                }

                clearWindow = false;
            }

            // 300 frames after a purchase attempt, a game still in trial mode fades back to the
            // menu with a 30-frame fade.
            if (reCheckBuy > 0)
            {
                reCheckBuy--;

                if (reCheckBuy == 0 && StaticHolder.resources.isTrialGame("game"))
                {
                    action = BACK_TO_MENU;
                    engine.transitionManager.startTransition(fadeToBlack, 30, this);
                }
            }

            // Game over lasts 120 frames, and during that time the rest of frameUpdate is skipped.
            // At its end, a config whose first stage is STAGE_TWO_A returns to the title, score
            // rush shows the SR list, and anything else shows the NC list.
            if (gameOver > 0)
            {
                gameOver--;

                if (gameOver == 0)
                {
                    if (oscarConfig.getFirstStage() == STAGE_TWO_A)
                    {
                        action = BACK_TO_MENU_DD;
                    }
                    else if (stage == SCORE_RUSH) 
                    {
                        action = BACK_TO_MENU_SHOW_HISCORE_LIST_SR;
                    }
                    else
                    {
                        action = BACK_TO_MENU_SHOW_HISCORE_LIST_NC;
                    }
                    engine.transitionManager.startTransition(fadeToBlack, 60, this);
                }

                return true;
            }
            else
            {
                // Game over starts once both player1 and player2 report isDead.
                if (gameOver == 0 && player1.isDead() && player2.isDead())
                {
                    engine.windowCollection.showWindow("game_over", true);
                    gameOver = 120;
                }
            }

            // While a stage transition counts down, the frame ends here. The NEW_STAGE fade starts
            // when the count reaches zero.
            if (stageTransitionCounter > 0)
            {
                stageTransitionCounter--;

                if (stageTransitionCounter == 0)
                {
                    action = NEW_STAGE;

                    engine.transitionManager.startTransition(fadeToBlack, 60, this);
                }

                return true;
            }

            // Boss scroll: one pixel per frame until 8 pixels short of the last screen, then a
            // trial prompt in trial games.
            if (autoScrollToEnd)
            {
                backgroundPosition.x = backgroundPosition.x + 1;
                if (backgroundPosition.x >= (mapWidth - screenWidth - 8))
                {
                    autoScrollToEnd = false;

                    if (StaticHolder.resources.isTrialGame("game"))
                    {
                        engine.windowCollection.showWindow("trial_game", true);
                    }
                }
            }

            // Event texts advance only while no window is showing.
            if (!engine.windowCollection.isWindowShown())
            {
                eventTextHandler.handle(engine);
            }

            return true;
        }

        /// <summary>
        /// Reloads the intro scene and shows either the title or a hiscore window: hiscorelist 0
        /// shows the normal list and any other value shows score rush. It then clears all objects,
        /// ends the game and deactivates both current players. The chosen variant pair stays
        /// assigned until a start button replaces it.
        /// </summary>
        private void backToMainMenu(Engine engine, bool showHiscoreList, int hiscorelist)
        {
            int index = engine.loadAndShowScene(oscarConfig.getIntroScene(), null);
            mapWidth = engine.background.getMap(index).getWidth();
            screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(0).getTileWidth();
            mapHeight = engine.background.getMap(index).getHeight();
            screenHeight = engine.background.screenHeightInTiles * engine.background.getMap(0).getTileHeight();

            windowsFocusGroupCollection.focusFirst();

            if (showHiscoreList)
            {
                if (hiscorelist == 0)
                {
                    engine.windowCollection.showWindow("hiscore_list_new", true);
                }
                else
                {
                    engine.windowCollection.showWindow("hiscore_list_sr", true);
                }
            }
            else
            {
                engine.windowCollection.showWindow(oscarConfig.getTitleScreenWindow(), true);
            }

            engine.gameObjectManager.clearAll();

            gameIsOn = false;

            player1.setActive(false);
            player2.setActive(false);

            backgroundPosition.x = 0;
            backgroundPosition.y = 0;

            engine.musicCollection.play(musicTitle, true);
        }

        /// <summary>
        /// Swaps a player's grenade for the template of that player's secondary weapon: 1 gives the
        /// laser, 2 homing, 3 the rocket. The template takes the grenade's position and direction
        /// and is returned. Any other weapon value or object returns null.
        /// </summary>
        public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            if ("grenade_1.g2d".Equals(gameObject.propertiesName))
            {
                if (player1.getCurrentSecondaryWeapon() == 1)
                {
                    laser.setPositionAndDirection(gameObject);
                    return laser;
                }
                else if (player1.getCurrentSecondaryWeapon() == 3)
                {
                    rocket.setPositionAndDirection(gameObject);
                    return rocket;
                }
                else if (player1.getCurrentSecondaryWeapon() == 2)
                {
                    homing.setPositionAndDirection(gameObject);
                    return homing;
                }
            }

            if ("grenade_2.g2d".Equals(gameObject.propertiesName))
            {
                if (player2.getCurrentSecondaryWeapon() == 1)
                {
                    laser2.setPositionAndDirection(gameObject);
                    return laser2;
                }
                else if (player2.getCurrentSecondaryWeapon() == 3)
                {
                    rocket2.setPositionAndDirection(gameObject);
                    return rocket2;
                }
                else if (player2.getCurrentSecondaryWeapon() == 2)
                {
                    homing2.setPositionAndDirection(gameObject);
                    return homing2;
                }
            }

            return null;
        }

        /// <summary>
        /// For pickups, chooses the script from the emitter's extraInteger (0 to 6); other values
        /// keep the script passed in. The method adds the pickup itself and returns true. Main fire
        /// from either player is reported to that player and plays the throttled sound, then falls
        /// through to return false. Secondary weapon objects return whatever the owning player's
        /// handler returns.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            if ("pickups.g2d".Equals(gameObject.propertiesName))
            {
                if (createdBy.extraInteger == 0)
                {
                    script = engine.getScriptCollection().get("pickups_p.txt");
                }

                if (createdBy.extraInteger == 1)
                {
                    script = engine.getScriptCollection().get("pickups_secondary.txt");
                }

                if (createdBy.extraInteger == 2)
                {
                    script = engine.getScriptCollection().get("pickups_abilities.txt");
                }

                if (createdBy.extraInteger == 3)
                {
                    script = engine.getScriptCollection().get("pickups_o.txt");
                }

                if (createdBy.extraInteger == 4)
                {
                    script = engine.getScriptCollection().get("pickups_energy.txt");
                }

                if (createdBy.extraInteger == 5)
                {
                    script = engine.getScriptCollection().get("pickups_pow.txt");
                }

                if (createdBy.extraInteger == 6)
                {
                    script = engine.getScriptCollection().get("pickups_b.txt");
                }

                gameObjectManager.addObject(objectType, gameObject, script);
                return true;
            }

            if ("main_fire_1.g2d".Equals(gameObject.propertiesName))
            {
                player1.fireCreated(gameObject);
                playMainFireSound();
            }
            else if ("grenade_1.g2d".Equals(gameObject.propertiesName) 
                || "plasma.g2d".Equals(gameObject.propertiesName) 
                || "main_rocket.g2d".Equals(gameObject.propertiesName) 
                || "main_homing.g2d".Equals(gameObject.propertiesName))
            {
                return player1.fireSecondaryWeaponCreated(objectType, gameObject, gameObjectManager);
            }

            if ("main_fire_2.g2d".Equals(gameObject.propertiesName))
            {
                player2.fireCreated(gameObject);
                playMainFireSound();
            }
            else if ("grenade_2.g2d".Equals(gameObject.propertiesName) 
                || "plasma_2.g2d".Equals(gameObject.propertiesName) 
                || "main_rocket_2.g2d".Equals(gameObject.propertiesName) 
                || "main_homing_2.g2d".Equals(gameObject.propertiesName))
            {
                return player2.fireSecondaryWeaponCreated(objectType, gameObject, gameObjectManager);
            }

            return false;
        }

        /// <summary>
        /// Plays the fire sound at most once per 5 frames, using a counter set here and counted
        /// down by frameUpdate. Two players firing on the same frame, for example, produce one
        /// sound.
        /// </summary>
        private void playMainFireSound()
        {
            if (playMainFireSoundThisFrame == 0)
            {
                mainFireSound.play(50, false);

                playMainFireSoundThisFrame = 5;
            }
        }

        /// <summary>
        /// Any of the six boss objects starts the boss music and the auto-scroll. Each boss's own
        /// energy feeds the bar, except boss1c, whose bar follows the separate boss1c_energy object
        /// once that object is created.
        /// </summary>
        public void objectCreated(GameObject go, GameObject createdBy, Engine engine)
        {
            if ("submarine.g2d".Equals(go.propertiesName) || "rail_boss.g2d".Equals(go.propertiesName) || "boss1b.g2d".Equals(go.propertiesName) ||
                "boss1c.g2d".Equals(go.propertiesName) || "boss5.g2d".Equals(go.propertiesName) || "boss6.g2d".Equals(go.propertiesName))
            {
                if (!"boss1c.g2d".Equals(go.propertiesName))
                {
                    bossMeter = go;
                    bossMeterEnergyMax = go.energy;
                }
                engine.musicCollection.play(musicBoss, true);
                autoScrollToEnd = true;
            }
            else if("boss1c_energy.g2d".Equals(go.propertiesName))
            {
                bossMeter = go;
                bossMeterEnergyMax = go.energy;
            }
        }

        /// <summary>
        /// A dying player is handled by its own player object, and nothing else runs. For other
        /// objects, a type 0 object worth 5000 or more shows its score as text 16 pixels above its
        /// screen position. The score goes to the player whose projectile hit last; objects with no
        /// lastHitBy score for nobody.
        /// </summary>
        public void objectDead(GameObject go, Engine engine)
        {
            if (player1.isPlayer(go))
            {
                player1.makeDead(explosionSound);

                return;
            }
            else if (player2.isPlayer(go))
            {
                player2.makeDead(explosionSound);

                return;
            }
            else {

                // Screen position is world position minus backgroundPosition. An object at x 900
                // with the view at 800, for example, shows at x 100.
                if (go.objectType == 0 && go.score >= 5000)
                {
                    eventTextHandler.activate(engine, go.position.x - backgroundPosition.x, go.position.y - backgroundPosition.y - 16, go.score);
                }

                if (go.lastHitBy != null)
                {
                    if ("main_fire_1.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "grenade_1.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "main_rocket.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "main_homing.g2d".Equals(go.lastHitBy.propertiesName)
                        || "plasma.g2d".Equals(go.lastHitBy.propertiesName)
                        )
                    {
                        player1.addScore(go.score);
                    }
                    else if ("main_fire_2.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "grenade_2.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "plasma_2.g2d".Equals(go.lastHitBy.propertiesName) 
                        || "main_rocket_2.g2d".Equals(go.lastHitBy.propertiesName)
                        || "main_homing_2.g2d".Equals(go.lastHitBy.propertiesName)
                        )
                    {
                        player2.addScore(go.score);
                    }
                }
            }

            // On a boss death: one explosion at the boss, then 24 more at random screen positions
            // started 6 frames apart (delays 0, 6, up to 138), then the stage is cleared.
            if ("submarine.g2d".Equals(go.propertiesName) || "rail_boss.g2d".Equals(go.propertiesName) || "boss1b.g2d".Equals(go.propertiesName) ||
                "boss1c_energy.g2d".Equals(go.propertiesName)) {
                
                // delay is a field, so it is reset here before each burst.
                delay = 0;

                explosionLargeInit.position.init(go.position);
                // Set 0.3 lower than the boss's z.
                explosionLargeInit.z = go.z - 0.3f;
                explosionLargeInit.rotation = (float)StaticHolder.math.random() * 360;

                tmpObj = engine.gameObjectManager.addObject(4, explosionLargeInit, nullScript);

                for (int a = 0; a < 24; a++) {
                    // Random points across the 352 by 192 screen. The same template is
                    // repositioned before each addObject call.
                    tmpPos.x = (float)StaticHolder.math.random() * 352;
                    tmpPos.y = (float)StaticHolder.math.random() * 192;

                    explosionLargeInit.position.init(tmpPos);
                    explosionLargeInit.rotation = (float)StaticHolder.math.random() * 360;

                    tmpObj = engine.gameObjectManager.addObject(delay, 4, explosionLargeInit, nullScript, null);

                    delay+=delayDelta;
                }

                stageClear();
            }
        }

        /// <summary>
        /// Arms the 180-frame clear countdown with the normal handler and removes the boss bar. It
        /// also sets both players' flashing counter to 9999, far longer than the countdown.
        /// </summary>
        private void stageClear()
        {
            stageClearCounter = 180;

            currentStageClear = normalStageClear;

            bossMeter = null;
            player1.setUndeadFlashingCounter(9999);
            player2.setUndeadFlashingCounter(9999);
        }

        /// <summary>
        /// gameObject1 is tested as a player. A non-standable gameObject2 is checked against that
        /// player, and the player's result is returned. A standable raft in any collision during
        /// STAGE_ONE_ENDING is pushed: its speed rises by 0.1 per contact while under 1 (0.95
        /// becomes 1.05, for example), its angle is set to 180, and the 200th contact opens the
        /// good-ending window. Every other case returns false.
        /// </summary>
        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            if (!gameObject2.collisionStandable)
            {
                if (player1.isPlayer(gameObject1))
                {
                    return player1.checkIfHit(this, engine, gameObject2, explosionSound, pickupSound, pickupStarSound, captiveSound);
                }
                else if (player2.isPlayer(gameObject1))
                {
                    return player2.checkIfHit(this, engine, gameObject2, explosionSound, pickupSound, pickupStarSound, captiveSound);
                }
            }
            else
            {
                if (this.stage == STAGE_ONE_ENDING
                    && gameObject2.propertiesName.Equals("raft.g2d")
                )
                {
                    skipRightEdgeCheck = true;
                    if (gameObject2.movement.speed < 1f)
                    {
                        gameObject2.movement.speed = gameObject2.movement.speed + 0.1f;
                    }
                    gameObject2.movement.angle = 180f;

                    goodEndingDownCounting++;

                    if (goodEndingDownCounting == 200) {
                        engine.windowCollection.showWindow(oscarConfig.getGoodEndingWindow(), true);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Draws the splash first. Only while a game is running does it draw event texts and the
        /// HUD: the score-rush clock; gold stars for STAGE_ONE_D and the bonus stages, or normal
        /// stars for every other stage except the ending; each player's HUD at x 8 and 264; and the
        /// boss bar.
        /// </summary>
        public void draw(Engine engine)
        {
            if (splashTimer > 0)
            {
                int ypos = 30;
                int gfxYpos = 82;
                // In the last 60 splash frames the logo slides down 6 pixels and the text up 1
                // pixel per frame. With 30 frames left, the logo is at y 262 and the text at y 0.
                if (splashTimer <= 60)
                {
                    gfxYpos = gfxYpos + ((60 - splashTimer) * 6);
                    ypos = ypos - (60 - splashTimer);
                }

                font.drawAnchoredText(176, ypos, sponsorText, 1, Font.BLACK, Font.WHITE, 1, 2);

                splash.draw(176, gfxYpos, 0, 0, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);
            }

            if (!gameIsOn)
            {
                return;
            }

            blinkCounter++;

            eventTextHandler.draw(engine);

            int x = 152;
            int y = 12;

            if (stage == SCORE_RUSH)
            {
                scoreRushTimeCIA.reset();
                // Negative time shows 0 plus the time's up line. Exactly 0 shows 0 without that
                // line.
                if (scoreRushTime < 0)
                {
                    scoreRushTimeCIA.add(0);
                    font.drawAnchoredText(176, 52,
                        scoreRushTimerTextOver,
                        1, Font.RED, Font.WHITE, 1, 2);
                }
                else
                {
                    // Whole seconds by integer division: 14399 frames show 239.
                    scoreRushTimeCIA.add(scoreRushTime / 60);
                }

                font.drawAnchoredText(176, y, scoreRushTimerText, 1, Font.BLACK, Font.WHITE, 1, 2);
                font1616.drawAnchoredText(176, 22, scoreRushTimeCIA, 3, Font.BLACK, Font.WHITE, 1, 2);

            } else if (stage == STAGE_ONE_D || stage >= BONUS_STAGE_A)
            {   
                drawGoldStars(engine, x - 24, y, numberOfGoldStars);
            }
            else if (stage != STAGE_ONE_ENDING)
            {
                drawStars(engine, x, y, numberOfStars);
            }

            x = 8;
            y = 4;

            player1.drawHud(engine, characterIntArray, x, y, blinkCounter);

            x = 264;
            y = 4;

            player2.drawHud(engine, characterIntArray, x, y, blinkCounter);
            
            if (bossMeter != null)
            {
                // The bar length is 100 * energy / max / 10 + 1 in integer steps, 1 to 11 for
                // energy between 0 and the registered maximum. Energy 50 of max 200 gives 25 / 10
                // + 1 = 3.
                playerUtil.drawBar(engine, 88, 22, 75, ((100 * bossMeter.energy) / bossMeterEnergyMax / 10 + 1), 10);
            }

        }

        /// <summary>
        /// Three slots 16 pixels apart. The first numberOfStars slots are filled: at x 152, two
        /// stars fill 152 and 168 and leave 184 empty.
        /// </summary>
        private void drawStars(Engine engine, int x, int y, int numberOfStars)
        {
            for (int a = 0; a < 3; a++)
            {
                if (numberOfStars > a)
                {
                    star.draw(x + a * 16, y, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
                }
                else
                {
                    emptyStar.draw(x + a * 16, y, 0, 0, 0, 1, 1, 0.7f, 1, 1, 5, 1, 1, 1, false);
                }
            }
        }

        /// <summary>
        /// Six slots. draw calls it at x 128, so the slots span 128 to 208.
        /// </summary>
        private void drawGoldStars(Engine engine, int x, int y, int numberOfStars)
        {
            for (int a = 0; a < 6; a++)
            {
                if (numberOfStars > a)
                {
                    goldStar.draw(x + a * 16, y, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
                }
                else
                {
                    emptyStar.draw(x + a * 16, y, 0, 0, 0, 1, 1, 0.7f, 1, 1, 5, 1, 1, 0, false);
                }
            }
        }

        /// <summary>
        /// Drawn only after the splash and before start is pressed. The text is centred on x 176,
        /// half the 352-pixel width.
        /// </summary>
        public void drawPressStartScreen(Engine engine)
        {
            if (!startPressed && splashTimer == 0)
            {
                pressStartBkg.draw(0, 0, -176, -96, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, false);
                int x = font.getWidth(pressStartText) / 2;
                font.drawText(176 - x, 90, pressStartText, 5);
            }
        }

        /// <summary>
        /// Loads the fonts, creates the two five-entry hiscore lists and their windows, then loads
        /// the title, dialog, pause and stage-complete window files, using a separate title file on
        /// the GameStart.XBOX platform. Both hiscore windows share one config and are registered
        /// under the names that backToMainMenu shows.
        /// </summary>
        public void createWindows(WindowCollection windowCollection, Engine engine)
        {
            font = engine.getFontCollection().getFont("font.png");
            font1616 = engine.getFontCollection().getFont("font1616.png");

            windowsFocusGroupCollection = new WindowsFocusGroupCollection(50, this, windowCollection);

            BackgroundCollection backgounds = new BackgroundCollection(10);

            WindowHiscoreConfig windowHiscoreConfig = new WindowHiscoreConfig();
            windowHiscoreConfig.headline = "Hiscores";
            windowHiscoreConfig.screenSize.x = 352;
            windowHiscoreConfig.screenSize.y = 192;
            windowHiscoreConfig.spaceCharacter = " ";
            windowHiscoreConfig.showUploadButton = false;
            windowHiscoreConfig.backButtonText = "Back";

            windowHiscoreConfig.ySpacingInCharacters = 2.0f;

            windowHiscoreConfig.generalYpos = 50;

            // Buttons start 16 pixels below the general y position, which is 66.
            windowHiscoreConfig.buttonStartYinPixelsPadding = 16 + windowHiscoreConfig.generalYpos;

            windowHiscoreConfig.flashColor.r = 0;
            windowHiscoreConfig.flashColor.g = 0;
            windowHiscoreConfig.flashColor.b = 1;

            windowHiscoreConfig.sameRow = true;

            // The lists are created here, and engineInitialized later loads the saved entries into
            // them.
            hiscoreListHolder[0] = new HiscoreList(5, "");
            hiscoreListHolder[1] = new HiscoreList(5, "_sr");
            
            windowHiscoreList[0] = new WindowHiscoreList(windowHiscoreConfig, font, hiscoreListHolder[0], font, font);
            windowHiscoreList[0].addButtons(windowHiscoreConfig.getButtons("0", this, font, "title_screen", 
                windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, ""));

            windowHiscoreList[1] = new WindowHiscoreList(windowHiscoreConfig, font, hiscoreListHolder[1], font, font);
            windowHiscoreList[1].addButtons(windowHiscoreConfig.getButtons("1", this, font, "title_screen",
                windowsFocusGroupCollection, windowCollection, engine.soundEffectCollection, ""));

            Window windowHiscore = new Window(0, 0, windowHiscoreList[0]);
            Window windowHiscoreSR = new Window(0, 0, windowHiscoreList[1]);
  
            if (platform == GameStart.XBOX)
            {
                engine.windowLoader.load("windows/title_xbox.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgounds, engine.soundEffectCollection);
            }
            else
            {
                engine.windowLoader.load("windows/title.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgounds, engine.soundEffectCollection);
            }
            engine.windowLoader.load("windows/dialog_1.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgounds, engine.soundEffectCollection);
            engine.windowLoader.load("windows/pause.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgounds, engine.soundEffectCollection);
            engine.windowLoader.load("windows/stage_complete.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgounds, engine.soundEffectCollection);

            windowCollection.add("hiscore_list_new", windowHiscore);
            windowCollection.add("hiscore_list_sr", windowHiscoreSR);
            windowsFocusGroupCollection.focusFirst();
        }

        public void gotFocused(WindowComponent component)
        {
            
        }

        /// <summary>
        /// Handles window button actions by parameter alone; the action string is ignored. Start
        /// buttons select a player variant pair and activate the player for the pressing
        /// controller: 0 is player one and any other index is player two. The other player can join
        /// later through mainCharacterUpdate. Most branches only set flags that frameUpdate acts on
        /// afterwards.
        /// </summary>
        public void actionFired(String action, String parameter, int controllerIndex) {

            if ("character_select".Equals(parameter))
            {
                changeSceneToCharSelect = true;
            }
            else if ("score_rush_start".Equals(parameter))
            {
                startScoreRush = true;

                player1 = scoreRushPlayer1;
                player2 = scoreRushPlayer2;

                if (controllerIndex == 0)
                {
                    player1.setActive(true);
                }
                else
                {
                    player2.setActive(true);
                }
            }
            else if ("upload_hiscore_nc".Equals(parameter))
            {
                // A successful upload saves the list and returns to the menu. A failure is shown
                // by frameUpdate on the next frame.
                if (hiscoreListHolder[0].uploadBest())
                {
                    StaticHolder.resources.saveHiscores(hiscoreListHolder[0].getList(), saveFileNameNC);
                    backToMainMenuActive = true;
                }
                else
                {
                    failedToUploadHiscore = true;
                }
            }
            else if ("upload_hiscore_sr".Equals(parameter))
            {
                if (hiscoreListHolder[1].uploadBest())
                {
                    StaticHolder.resources.saveHiscores(hiscoreListHolder[1].getList(), saveFileNameSR);
                    backToMainMenuActive = true;
                }
                else
                {
                    failedToUploadHiscore = true;
                }
            }
            else if ("start_game_max".Equals(parameter))
            {
                timeToStartGame = true;

                player1 = normalPlayer1;
                player2 = normalPlayer2;

                if (controllerIndex == 0)
                {
                    player1.setActive(true);
                }
                else
                {
                    player2.setActive(true);
                }
            }
            else if ("start_game_matti".Equals(parameter))
            {
                timeToStartGame = true;

                player1 = fasterPlayer1;
                player2 = fasterPlayer2;

                if (controllerIndex == 0)
                {
                    player1.setActive(true);
                }
                else
                {
                    player2.setActive(true);
                }
            }

            else if ("start_game_isak".Equals(parameter))
            {
                timeToStartGame = true;

                player1 = humanPlayer1;
                player2 = humanPlayer2;

                if (controllerIndex == 0)
                {
                    player1.setActive(true);
                }
                else
                {
                    player2.setActive(true);
                }
            }
            else if ("return_to_menu".Equals(parameter))
            {
                backToMainMenuActive = true;
            }
            else if ("return_to_menu_show_hiscore_nc".Equals(parameter))
            {
                backToMainMenuAndShowHiscoreNCActive = true;
            }
            else if ("return_to_menu_show_hiscore_sr".Equals(parameter))
            {
                backToMainMenuAndShowHiscoreSRActive = true;
            }
            else if ("exit_game".Equals(parameter))
            {
                // Trial games get the buy prompt instead of quitting; exit_game2 quits in every
                // case.
                if (StaticHolder.resources.isTrialGame("game"))
                {
                    showBuy = true;
                }
                else
                {
                    quitGame = true;
                }
            }
            else if ("exit_game2".Equals(parameter))
            {
                 quitGame = true;
            }
            else if ("buy_game".Equals(parameter))
            {
                clearWindow = true;
                // buyGame's result is stored for frameUpdate, and the 300-frame recheck starts
                // either way.
                bool fire = StaticHolder.resources.buyGame(controllerIndex, "game");

                if (!fire)
                {
                    failedToBuyGame = YES;
                }
                else {
                    failedToBuyGame = NO;
                }

                reCheckBuy = 300;
            }
            else if ("full_screen".Equals(parameter))
            {
                StaticHolder.resources.changeScreenSize(true);
            }
            else if ("windowed_screen".Equals(parameter))
            {
                StaticHolder.resources.changeScreenSize(false);
            }

        }
        public void gotPressed(WindowButton component, int button, int controllerIndex)
        {
            
        }

        /// <summary>
        /// Saves both hiscore lists on every call while a quit is requested, then reports the flag.
        /// </summary>
        public bool shouldQuit()
        {
            if (quitGame)
            {
                StaticHolder.resources.saveHiscores(hiscoreListHolder[0].getList(), saveFileNameNC);
                StaticHolder.resources.saveHiscores(hiscoreListHolder[1].getList(), saveFileNameSR);
            }

            return quitGame;
        }

        /// <summary>
        /// Runs when the fade has covered the screen and carries out action. The stage branches use
        /// stage, which still holds the stage being left. Three stars at the end of stage one A, B
        /// or C lead to bonus stage A, B or C, and each bonus stage leads on to the next normal
        /// stage: STAGE_ONE_B with three stars goes to BONUS_STAGE_B, then to STAGE_ONE_C.
        /// NEW_STAGE from STAGE_TWO_D, the ending or score rush matches no branch and does nothing.
        /// </summary>
        public void transitionInDone(Transition transition, Engine engine)
        {
            if (action == START_GAME) {
                // A new run clears the gold stars, the hiscore highlights and the boss bar. This
                // is the only call that passes true for resetPlayers.
                numberOfGoldStars = 0;

                hiscoreListHolder[0].clearSelectedProperties();
                hiscoreListHolder[1].clearSelectedProperties();

                bossMeter = null;

                if (mode == SCORE_RUSH)
                {
                    prepareForStage(engine, SCORE_RUSH, true);
                }
                else
                {
                    prepareForStage(engine, oscarConfig.getFirstStage(), true);
                }
                return;
            } else if (action == SHOW_CHAR_SELECT) {
                // Clearing the flag here stops frameUpdate from restarting the fade.
                changeSceneToCharSelect = false;
                engine.loadAndShowScene("char_select.s2d", null);
                backgroundPosition.x = 0;
                backgroundPosition.y = 0;
                engine.windowCollection.showWindow("character_select", true);
                engine.musicCollection.play(charSelectMusic, true);
                return;
            
            }
            else if (action == NEW_STAGE && numberOfStars == 3)
            {
                if (stage == STAGE_ONE_A)
                {
                    prepareForStage(engine, BONUS_STAGE_A, false);
                    return;
                }
                else if (stage == STAGE_ONE_B)
                {
                    prepareForStage(engine, BONUS_STAGE_B, false);
                    return;
                }
                else if (stage == STAGE_ONE_C)
                {
                    prepareForStage(engine, BONUS_STAGE_C, false);
                    return;
                }
            }

            if (action == NEW_STAGE && stage == STAGE_TWO_A) {
                prepareForStage(engine, STAGE_TWO_B, false);
                return;
            } else if (action == NEW_STAGE && stage == STAGE_TWO_B)
            {
                prepareForStage(engine, STAGE_TWO_C, false);
                return;
            }
            else if (action == NEW_STAGE && stage == STAGE_TWO_C)
            {
                prepareForStage(engine, STAGE_TWO_D, false);
                return;
            } else if (action == NEW_STAGE && (stage == STAGE_ONE_A || stage == BONUS_STAGE_A))
            {
                prepareForStage(engine, STAGE_ONE_B, false);
                return;
            }
            else if (action == NEW_STAGE && (stage == STAGE_ONE_B || stage == BONUS_STAGE_B))
            {
                prepareForStage(engine, STAGE_ONE_C, false);
                return;
            }
            else if (action == NEW_STAGE && (stage == STAGE_ONE_C || stage == BONUS_STAGE_C))
            {
                prepareForStage(engine, STAGE_ONE_D, false);
                return;
            }
            else if (action == NEW_STAGE && stage == STAGE_ONE_D)
            {
                prepareForStage(engine, STAGE_ONE_ENDING, false);
                return;
            }
            else if (action == BACK_TO_MENU) {
                backToMainMenu(engine, false, 0);
                return;
             }
            else if (action == BACK_TO_MENU_SHOW_HISCORE_LIST_NC)
            {
                backToMainMenu(engine, true, 0);
                return;
            }
            else if (action == BACK_TO_MENU_SHOW_HISCORE_LIST_SR)
            {
                backToMainMenu(engine, true, 1);
                return;
            }
            else if (action == BACK_TO_MENU_DD)
            {
                backToMainMenu(engine, false, 0);
                return;
            }
        }

        /// <summary>
        /// Loads a stage. It clears objects, resets the scroll, records stage, picks the scene
        /// file, music and get-ready window, then loads the scene and brings both players in. Only
        /// score rush, stage two and STAGE_ONE_A reset the ending counter, and only stage two and
        /// STAGE_ONE_A clear skipRightEdgeCheck. Stars are reset for every stage; players are
        /// cleared only when resetPlayers is set.
        /// </summary>
        private void prepareForStage(Engine engine, int stage, bool resetPlayers) {
            engine.gameObjectManager.clearAll();
            
            backgroundPosition.x = 0;
            backgroundPosition.y = 0;

            this.stage = stage;
            string fileName = "";
            

            if (stage == SCORE_RUSH)
            {
                goodEndingDownCounting = 0;
                
                fileName = "score_rush.s2d";

                engine.windowCollection.showWindow("", true);

                engine.musicCollection.play(musicStage3, true);
            } 
            // This chain is separate from the score-rush test above, and SCORE_RUSH matches none
            // of its branches.
            if (stage == STAGE_TWO_A)
            {
                skipRightEdgeCheck = false;

                goodEndingDownCounting = 0;

                fileName = "tst2.s2d";

                engine.musicCollection.play(musicStage3, true);

                engine.windowCollection.showWindow("stage_get_ready_1a", true);
            }
            else if (stage == STAGE_TWO_B)
            {
                skipRightEdgeCheck = false;

                goodEndingDownCounting = 0;

                fileName = "tst2b.s2d";

                engine.musicCollection.play(musicStage2, true);

                engine.windowCollection.showWindow("stage_get_ready_1b", true);

                // Stage two B starts one 192-pixel screen down, and willDrawLayer pins its layers
                // 0 and 1 to the same y.
                backgroundPosition.y = 192;
            }
            else if (stage == STAGE_TWO_C)
            {
                skipRightEdgeCheck = false;

                goodEndingDownCounting = 0;

                fileName = "tst2c.s2d";

                engine.musicCollection.play(musicStage1, true);

                engine.windowCollection.showWindow("stage_get_ready_1c", true);
            }
            else if (stage == STAGE_TWO_D)
            {
                skipRightEdgeCheck = false;

                goodEndingDownCounting = 0;

                fileName = "tst2d.s2d";

                engine.musicCollection.play(musicStage4, true);

                engine.windowCollection.showWindow("stage_get_ready_1d", true);
            }
            else if (stage == STAGE_ONE_A)
            {
                skipRightEdgeCheck = false;

                goodEndingDownCounting = 0;

                fileName = "tst1a.s2d";

                engine.musicCollection.play(musicStage1, true);

                engine.windowCollection.showWindow("stage_get_ready_1a", true);
            }
            else if (stage == STAGE_ONE_B)
            {
                fileName = "tst1b.s2d";

                engine.musicCollection.play(musicStage2, true);

                engine.windowCollection.showWindow("stage_get_ready_1b", true);
            }
            else if (stage == STAGE_ONE_C)
            {
                fileName = "tst.s2d";

                engine.musicCollection.play(musicStage3, true);

                engine.windowCollection.showWindow("stage_get_ready_1c", true);
            }
            else if (stage == STAGE_ONE_D)
            {
                fileName = "tst1c.s2d";

                engine.musicCollection.play(musicStage4, true);

                engine.windowCollection.showWindow("stage_get_ready_1d", true);
            }
            else if (stage == BONUS_STAGE_A)
            {
                fileName = "bonus_stage.s2d";

                // Bonus stages play no music.
                engine.musicCollection.stop();
                engine.windowCollection.showWindow("stage_get_ready_bonus", true);
            }
            else if (stage == BONUS_STAGE_B)
            {
                fileName = "bonus_stage_b.s2d";

                engine.musicCollection.stop();
                engine.windowCollection.showWindow("stage_get_ready_bonus", true);
            }
            else if (stage == BONUS_STAGE_C)
            {
                fileName = "bonus_stage_c.s2d";

                engine.musicCollection.stop();
                engine.windowCollection.showWindow("stage_get_ready_bonus", true);
            }
            else if (stage == STAGE_ONE_ENDING)
            {
                // The normal-campaign list is updated as the ending loads. All six gold stars
                // select the good ending; any fewer select the bad one.
                addScoresToHiscore(engine, 0);

                if (numberOfGoldStars == 6)
                {
                    fileName = "ending_good.s2d";
                }
                else 
                {
                    fileName = "ending_bad.s2d";
                }

                engine.musicCollection.play(musicEnding, true);

                engine.windowCollection.showWindow("", true);
            }

            // frameUpdate closes the get-ready window after 180 frames.
            stagePrepareCounter = 180;
            gameIsOn = true;

            engine.gameObjectManager.clearAll();
            int index = engine.loadAndShowScene(fileName, null);
            mapWidth = engine.background.getMap(index).getWidth();
            screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(1).getTileWidth();
            mapHeight = engine.background.getMap(index).getHeight();
            screenHeight = engine.background.screenHeightInTiles * engine.background.getMap(1).getTileHeight();

            if (resetPlayers)
            {
                player1.clear();
                player2.clear();
            }

            player1.makeMainEnterStage(engine);
            player2.makeMainEnterStage(engine);

            numberOfStars = 0;
        }

        /// <summary>
        /// Adds each active player's score to list 0 (normal) or 1 (score rush). Inactive players
        /// are left out.
        /// </summary>
        private void addScoresToHiscore(Engine engine, int histcoreList)
        {
            if (player1.isActive())
            {
                addToHiscore(0, player1.getScore(), engine, histcoreList);
            }

            if (player2.isActive())
            {
                addToHiscore(1, player2.getScore(), engine, histcoreList);
            }
        }

        /// <summary>
        /// Adjusts background layers before they are drawn; returning false hides a layer. On the
        /// menu nothing changes. Layer 5 sways on a sine wave in STAGE_ONE_D, the ending and
        /// STAGE_TWO_C. STAGE_TWO_C also fades layer 6 by its x position. Stage two A and B scroll
        /// layers 0, 1 and 5 at different speeds.
        /// </summary>
        public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {

            if (!gameIsOn)
            {
                return true;
            }

            if (stage == STAGE_ONE_D || stage == STAGE_ONE_ENDING  || stage == STAGE_TWO_C)
            {
                if (backgroundLayerData.layerIndex == 5) {

                    waterLayerX++;

                    // The added offset is (int)(sin * 6 + 32), so 26 to 38 pixels on top of the
                    // position wrapped modulo 64.
                    posX = StaticHolder.math.sin(waterLayerX) * 6f;

                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] % 64;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] + (int)(posX + 32f);
                }
            }

            if (stage == STAGE_TWO_C) {
                if (backgroundLayerData.layerIndex == 6)
                {
                    // The layer is hidden from x 128 on. Below that, alpha is (128 - x) / 256: 0.5
                    // at x 0 and 0.25 at x 64.
                    if(backgroundLayerData.pos[0] >= 128) {
                        return false;
                    }

                    backgroundLayerData.alpha = (128f - backgroundLayerData.pos[0]) / 256f;
                    // Alternates a 32-pixel shift as waterLayerX advances, since the cast term is
                    // 0 or 1.
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] + (int)(waterLayerX / 2f % 2f) * 32;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] % 64;
                }
            }

            if (stage == STAGE_TWO_A || stage == STAGE_TWO_B)
            {
                if (backgroundLayerData.layerIndex == 0)
                {
                    // Layer 0 advances the phase by 2 per draw. Layer 0 then moves 1 pixel per 4
                    // draws (phase / 8), layer 1 moves 1 pixel per 2 draws (phase / 4), and layer
                    // 5 moves 2 pixels per draw (phase modulo 64), each wrapped to its own width.
                    waterLayerX = waterLayerX + 2;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] % 352;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] + ((int)(waterLayerX / 8)) % 352;

                    if (stage == STAGE_TWO_B)
                    {
                        backgroundLayerData.pos[1] = 192;
                    }
                }
                else if (backgroundLayerData.layerIndex == 1)
                {
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] % 64;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] + ((int)(waterLayerX / 4)) % 64;

                    if (stage == STAGE_TWO_B)
                    {
                        backgroundLayerData.pos[1] = 192;
                    }
                }
                else if (backgroundLayerData.layerIndex == 5)
                {
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] % 64;
                    backgroundLayerData.pos[0] = backgroundLayerData.pos[0] + (int)(waterLayerX % 64);
                }
            }

            return true;
        }

        /// <summary>
        /// Counts a gold star. Outside STAGE_ONE_D it also arms a 60-frame clear with the bonus
        /// handler; in STAGE_ONE_D only the count rises.
        /// </summary>
        public void goldStarCollected()
        {
            numberOfGoldStars++;

            if (stage != STAGE_ONE_D)
            {
                stageClearCounter = 60;
                currentStageClear = bonusStageClear;
            }
        }

        public void starCollected()
        {
            numberOfStars++;
        }

        /// <summary>
        /// histcoreList 0 or 1 chooses the list, and any other value adds nothing.
        /// </summary>
        public void addToHiscore(int playerNumber, int score, Engine engine, int histcoreList)
        {
            if (histcoreList == 0)
            {
                hiscoreListHolder[0].add(score, playerNumber, 1 + playerNumber);
            }

            if (histcoreList == 1)
            {
                hiscoreListHolder[1].add(score, playerNumber, 1 + playerNumber);
            }
        }

        /// <summary>
        /// Resolves window placeholders. ${place_1} to ${place_5} read the normal list and the _sr
        /// forms read the score-rush list. ${code} returns player one's encoded progress, and any
        /// other text becomes an empty string.
        /// </summary>
        public ColoredCharacterIntArray getText(String text)
        {
            if ("${place_1}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[0].getTextForPlace(0));
            } else if  ("${place_2}".Equals(text)){
                return toCCIA(hiscoreListHolder[0].getTextForPlace(1));
            }
            else if ("${place_3}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[0].getTextForPlace(2));
            } else if ("${place_4}".Equals(text)) {
                return toCCIA(hiscoreListHolder[0].getTextForPlace(3));
            }
            else if ("${place_5}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[0].getTextForPlace(4));
            }
            else if ("${place_1_sr}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[1].getTextForPlace(0));
            }
            else if ("${place_2_sr}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[1].getTextForPlace(1));
            }
            else if ("${place_3_sr}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[1].getTextForPlace(2));
            }
            else if ("${place_4_sr}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[1].getTextForPlace(3));
            }
            else if ("${place_5_sr}".Equals(text))
            {
                return toCCIA(hiscoreListHolder[1].getTextForPlace(4));
            }
            else if (!"${code}".Equals(text))
            {
                return toCCIA("");
            }

            pg.score = player1.getVariables().score;
            // Character 0 means player one is the faster variant; every other variant encodes as
            // 1. The weapon is stored one higher than currentSecondaryWeapon.
            pg.character = player1.Equals(fasterPlayer1) ? 0 : 1;

            pg.weapon = player1.getVariables().currentSecondaryWeapon + 1;

            return toCCIA(pg.getEncoded());
        }

        private ColoredCharacterIntArray toCCIA(String txt)
        {
            ColoredCharacterIntArray cia = new ColoredCharacterIntArray(txt.Length);
            cia.add(txt, Font.WHITE);
            return cia;
        }

        /// <summary>
        /// Returns the shared instance with only y0 and y1 written; x0 and x1 keep whatever they
        /// held.
        /// </summary>
        public V4 getClippingArea()
        {
            clippingArea.y0 = 991000f;
            clippingArea.y1 = 991000f;
            return clippingArea;
        }

        /// <summary>
        /// 11 by 6 tiles. At the 352 by 192 pixels used elsewhere, that is 32 pixels per tile.
        /// </summary>
        public V2 getScreenSizeInTiles()
        {
            screenSizeInTiles.x = 11;
            screenSizeInTiles.y = 6;
             
            return screenSizeInTiles;
        }

        /// <summary>
        /// The remaining engine hooks carry no game logic here: they do nothing, return a fixed
        /// true or false, or return null.
        /// </summary>
        public void removed(GameObject gameObject, Engine engine)
        {
        }

        public void energyDecrease(int[] energyDecreses)
        {
          
        }

        public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return true;
        }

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

        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return true;
        }


        /// <summary>
        /// Scratch state for the boss-death explosions in objectDead: one template repositioned for
        /// each explosion, a position buffer, and the start delay with its 6-frame step.
        /// </summary>
        readonly GameObject explosionLargeInit = new GameObject();
        readonly V2 tmpPos = new V2();

        int delay = 0;
        readonly int delayDelta = 6;
        GameObject tmpObj;
        readonly Script nullScript = new Script();

        public bool shouldRunShowingWindow()
        {
            return false;
        }

        public void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
        }

        /// <summary>
        /// Cancels a pending quit and shows the title window. It needs engine, which
        /// engineInitialized stores.
        /// </summary>
        public void quickInit()
        {
            quitGame = false;
            engine.windowCollection.showWindow(oscarConfig.getTitleScreenWindow(), true);
        }

        private Engine engine;
    }
}
