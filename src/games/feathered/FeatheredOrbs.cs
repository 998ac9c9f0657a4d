/*
 * Drives the game through the engine's callbacks. engineInitialized loads music, sounds, bullet
 * templates and the fade transition, then builds the title state, the player and the playing
 * state. After that, each frame passes input, updating and drawing to whichever State is current.
 * Menu actions set nextState and a NextStageConfig (stage index and music); frameUpdate then
 * starts a 60-frame fade, and transitionInDone swaps in the pending state and calls its init.
 * Engine events about created and dead objects adjust spawned effects, switch to boss music, queue
 * the next stage after a boss, count lives and add score. Option counters are read modulo 2 for
 * control rotation, screen size and menu texts.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
namespace com.alrania.games.feathered
{
    public class FeatheredOrbs : EngineCallback, WindowActionListener, TransitionListener
    {
        public const int FPS = 60;

        /// <summary>
        /// These are the menu labels picked by getText. The index is the matching option counter
        /// modulo 2, so an even counter shows the first entry.
        /// </summary>
        private string[] rotateControlsText;
        private string[] screenSizeText;

        /// <summary>
        /// This scroll counter is not bounded. willDrawLayer divides it per layer to get parallax
        /// positions, and startStage resets it to 0.
        /// </summary>
        public int bkgPosFakeX;
        public WindowsFocusGroupCollection windowsFocusGroupCollection;

        public V2 backgroundPosition = new V2();
        public V2 screenSizeInTiles = new V2();
        public V4 clippingArea = new V4();

        /// <summary>
        /// Holds the stage index and music the playing state is to start with. actionFired fills it
        /// from the menu, and objectDead fills it after a boss of stages 1 to 3 dies.
        /// </summary>
        public NextStageConfig nextStageConfig = new NextStageConfig();

        /// <summary>
        /// Bullet templates handed out by getBulletPatternGameObject by type: types 0, 1 and 2 get
        /// their own template, and any other type gets bullet3.
        /// </summary>
        public GameObject bullet0 = new GameObject();
        public GameObject bullet1 = new GameObject();
        public GameObject bullet2 = new GameObject();
        public GameObject bullet3 = new GameObject();

        public PlayingState playingState;

        public TitleState titleState;

        /// <summary>
        /// state receives every frame update and draw. When nextState is not null, it is the state
        /// waiting for the fade transition to finish.
        /// </summary>
        public State state;
        public State nextState;

        public FadeBlackTransition fadeToBlackTransition;

        public Player player;
        public bool screenIsMoving;

        /// <summary>
        /// Set to 480 when a boss of stages 1 to 3 dies, which is eight seconds' worth of frames at
        /// the FPS constant of 60.
        /// </summary>
        public int bossDeadCounter;

        public Script script = new Script();

        public GameObject expl = new GameObject();

        public int stageIntro;
        /// <summary>
        /// startStage sets stageIntro to 240. gameOverCounter is set to 180 when the last life is
        /// lost; while it is above zero, player input is ignored and enemy aim is redirected.
        /// </summary>
        public int gameOverCounter;

        public bool quit;

        public int bossTimer;

        public bool secretDead;
        /// <summary>
        /// Dummy target that getPlayerObjectForAim returns during game over.
        /// </summary>
        public GameObject playerGone = new GameObject();
        /// <summary>
        /// medalSp counts collected medals, and num is the current spacing between medal sounds;
        /// objectDead uses both.
        /// </summary>
        private int medalSp;
        private int num = 2;
        private SoundAdapter bonusCount;
        private SoundAdapter pickupWeapon;
        private SoundAdapter medal;
        private SoundAdapter smartBombExplosion;
        private SoundAdapter mainFire;
        private SoundAdapter bulletPatternSound;

        /// <summary>
        /// Stage and boss tracks are looked up in engineInitialized and handed on through
        /// nextStageConfig.music.
        /// </summary>
        public SoundAdapter musicStage1;
        public SoundAdapter musicStage2;
        public SoundAdapter musicStage3;
        public SoundAdapter musicStage4;

        public SoundAdapter musicBoss;

        /// <summary>
        /// Created in engineInitialized, so getText, frameUpdate and actionFired depend on that
        /// call having run first.
        /// </summary>
        private OptionSettings optionSettings;

        /// <summary>
        /// Sets the screen to 11 by 6 tiles, fills the option labels and creates the title state.
        /// The other states and all assets wait for engineInitialized.
        /// </summary>
        public FeatheredOrbs(string showPressStartScreenText, bool showPressStartScreen)
        {
            screenSizeInTiles.x = 11;
            screenSizeInTiles.y = 6;

            rotateControlsText = new string[2];
            rotateControlsText[0] = "Control Rotation: None";
            rotateControlsText[1] = "Control Rotation: Right";

            screenSizeText = new string[2];
            screenSizeText[0] = "Screen Size: Framed";
            screenSizeText[1] = "Screen Size: Fullscreen";

            //initiers
            titleState = new TitleState(this);
        }

        /// <summary>
        /// Loads the window file into a new focus group collection. focusFirst runs after the load
        /// so that it sees the loaded windows.
        /// </summary>
        public void createWindows(WindowCollection windowCollection, Engine engine)
        {
            windowsFocusGroupCollection = new WindowsFocusGroupCollection(30, this, windowCollection);


            BackgroundCollection bkgc = new BackgroundCollection(10);
            engine.windowLoader.load("windows/diverse.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, bkgc, engine.soundEffectCollection);
            this.windowsFocusGroupCollection.focusFirst();
        }

        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            // Sets full volume for the channel chosen by true and half volume for the one chosen
            // by false.
            StaticHolder.resources.setVolume(true, 1);
            StaticHolder.resources.setVolume(false, 0.5f);
            optionSettings = new OptionSettings();
            this.musicStage1 = engine.musicCollection.get("music/cyrf_maneuver_warfare_tts1.mp3");
            this.musicStage2 = engine.musicCollection.get("music/cyrf_ancient_temple.mp3");
            this.musicStage3 = engine.musicCollection.get("music/cyrf_entrance_for_chaos.mp3");
            this.musicStage4 = engine.musicCollection.get("music/cyrf_cloudbase.mp3");
            this.musicBoss = engine.musicCollection.get("music/cyrf_the_disposal_point.mp3");


            this.bullet0.setProperties(gameObjectPropertiesCollection.get("enemybullet0.g2d"));
            this.bullet1.setProperties(gameObjectPropertiesCollection.get("enemybullet1.g2d"));
            this.bullet2.setProperties(gameObjectPropertiesCollection.get("enemybullet2.g2d"));
            this.bullet3.setProperties(gameObjectPropertiesCollection.get("enemybullet3.g2d"));
            expl.setProperties(gameObjectPropertiesCollection.get("expl1.g2d"));

            // The transition is sized 352 by 192, which is screenSizeInTiles (11 by 6) times 32.
            fadeToBlackTransition = new FadeBlackTransition(adapterCollection.getImage2DFactory().create("images/unsourced/white32x32.png"), 352, 192);

            engine.getFontCollection().getFont("font1616.png");

            // The title state's init runs here, while player and playingState are still null.
            this.state = titleState;
            this.state.init(engine);

            medal = engine.soundEffectCollection.get("sounds/medal.wav");
            bonusCount = engine.soundEffectCollection.get("sounds/bonus_count.wav");
            pickupWeapon = engine.soundEffectCollection.get("sounds/pickup_weapon.wav");
            smartBombExplosion = engine.soundEffectCollection.get("sounds/explosion_biggest.wav");

            mainFire = engine.soundEffectCollection.get("sounds/main_fire_1.wav");

            bulletPatternSound = engine.soundEffectCollection.get("sounds/enemy_fire_pattern.wav");

            // The player receives the explosion and fire sounds loaded just above, so those
            // lookups must stay before this line.
            player = new Player(engine, gameObjectPropertiesCollection, smartBombExplosion, mainFire);

            // playingState is created last, after the player.
            playingState = new PlayingState(this, bonusCount);
        }

        /// <summary>
        /// Only player 0's input is used, and only in the playing state. Input 6, checked without
        /// key repeat, shows pause_window before the player is updated for that frame.
        /// </summary>
        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
            if (gameOverCounter > 0)
            {
                return;
            }

            if (this.state == playingState && player == 0)
            {
                if (inputAdapter.isPressedUnrepeated(6))
                {
                    engine.windowCollection.showWindow("pause_window", true);
                }

                this.player.update(inputAdapter, engine);
            }
        }

        public V2 getBackgroundPosition()
        {
            return backgroundPosition;
        }

        public V4 getClippingArea()
        {
            return clippingArea;
        }

        /// <summary>
        /// Adjusts objects as an emitter spawns them. expl1b pieces get a random extra angle up to
        /// 360 and random()*2 + 1 more speed. Medals get a random angle, speed 2, a fixed z, and
        /// half scale until the player's power is at max.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            if ("expl1b.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.movement.angle += (float)(StaticHolder.math.random() * 360);
                gameObject.movement.speed += (float)(StaticHolder.math.random() * 2) + 1;
            }

            if ("medal.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.movement.angle += (float)(StaticHolder.math.random() * 360);
                gameObject.movement.speed = 2;
                gameObject.z = -0.15f;

                if (!player.powerAtMax())
                {
                    gameObject.scale.x = 0.5f;
                    gameObject.scale.y = 0.5f;
                }
                else
                {
                    gameObject.scale.x = 1;
                    gameObject.scale.y = 1;
                }
            }

            return false;
        }

        public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            return null;
        }

        /// <summary>
        /// When any of the four boss objects appears, all music stops, the boss track loops, and
        /// bossTimer starts.
        /// </summary>
        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
            if ("boss_1.g2d".Equals(gameObject.propertiesName) || "boss_2.g2d".Equals(gameObject.propertiesName) || "boss_3.g2d".Equals(gameObject.propertiesName) || "boss_4.g2d".Equals(gameObject.propertiesName))
            {
                engine.musicCollection.stopAll();
                musicBoss.play(1, true);

                bossTimer = 3600; //1 minute
            }
        }

        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            return false;
        }

        /// <summary>
        /// For bosses 1 to 3, a smart bomb is set off at the player, bullet patterns are removed,
        /// music stops, and the next stage index (1, 2 or 3) is queued with its track. Boss 4 only
        /// adds score. The player's own death returns early and adds no score; every other object
        /// falls through to addScore.
        /// </summary>
        public void objectDead(GameObject go, Engine e)
        {
            if ("boss_1.g2d".Equals(go.propertiesName))
            {
                bossDeadCounter = 480;
                e.gameObjectManager.smartBomb(150, 1, player.getPlayerObject(), false);
                e.gameObjectManager.clearBulletPatterns();
                nextStageConfig.stage = 1;
                nextStageConfig.music = this.musicStage2;
                e.musicCollection.stopAll();

                smartBombExplosion.play(0, false);
            }
            else if ("boss_2.g2d".Equals(go.propertiesName))
            {
                bossDeadCounter = 480;
                e.gameObjectManager.smartBomb(150, 1, player.getPlayerObject(), false);
                e.gameObjectManager.clearBulletPatterns();
                nextStageConfig.stage = 2;
                nextStageConfig.music = this.musicStage3;
                e.musicCollection.stopAll();

                smartBombExplosion.play(0, false);
            }
            else if ("boss_3.g2d".Equals(go.propertiesName))
            {
                bossDeadCounter = 480;
                e.gameObjectManager.smartBomb(150, 1, player.getPlayerObject(), false);
                e.gameObjectManager.clearBulletPatterns();
                nextStageConfig.stage = 3;
                nextStageConfig.music = this.musicStage4;
                e.musicCollection.stopAll();

                smartBombExplosion.play(0, false);
            }

            if ("main.g2d".Equals(go.propertiesName))
            {
                // On game over, music stops and the 180 counter starts; otherwise the player is
                // rebuilt at once.
                bool gameOver = player.lostLifeAndIsGameOver();
                if (gameOver)
                {
                    e.musicCollection.stopAll();
                    gameOverCounter = 180;
                }
                else
                {
                    player.recreate(e);
                }
                return;
            }

            if ("medal.g2d".Equals(go.propertiesName))
            {
                player.medalPickedUp();
                // A sound plays only when the medal count is a multiple of num, and num is then
                // rerolled to 1 plus the integer part of random()*5. Example: count 0 with num 2
                // plays and rerolls, say to 3. Counts 1 and 2 are then silent, and count 3 plays
                // again.
                if (medalSp % num == 0)
                {
                    num = 1 + (int)(StaticHolder.math.random() * 5);
                    medal.play(0, false);
                }
                medalSp++;
            }

            // A weapon pickup only counts when the engine has a last hit recorded for the object.
            // Its score is added below either way.
            if (e.hasLastHitBy(go))
            {
                if ("weapon_pickup.g2d".Equals(go.propertiesName))
                {
                    player.weaponPickedUp(e, go);
                    pickupWeapon.play(0, false);
                }
            }

            player.addScore(go.score);
        }

        /// <summary>
        /// Control rotation is applied to controller 0 every frame from the option counter. While a
        /// state change is pending, a 60-frame fade is started and the current state's update is
        /// skipped; transitionInDone completes the swap.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            InputAdapters[0].setControllerRotation(optionSettings.rotatedControls % 2);

            if (nextState != null)
            {
                engine.transitionManager.startTransition(fadeToBlackTransition, 60, this);
                return true;
            }

            state.frameUpdate(engine, InputAdapters);

            return true;
        }

        public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return true;
        }

        public void draw(Engine engine)
        {
            state.draw(engine);
        }

        public void drawPressStartScreen(Engine engine)
        {
        }

        public bool shouldQuit()
        {
            return quit;
        }

        /// <summary>
        /// Parallax: layers 2, 1 and 0 scroll at 1/4, 1/6 and 1/8 of bkgPosFakeX using integer
        /// division, wrapped at 256. Example: 1000 gives 250, 166 and 125. Other layers keep their
        /// position, and every layer is drawn.
        /// </summary>
        public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {
            if (backgroundLayerData.layerIndex == 2)
            {
                backgroundLayerData.pos[0] = bkgPosFakeX / 4 % 256;
            }
            else if (backgroundLayerData.layerIndex == 1)
            {
                backgroundLayerData.pos[0] = bkgPosFakeX / 6 % 256;
            }
            else if (backgroundLayerData.layerIndex == 0)
            {
                backgroundLayerData.pos[0] = bkgPosFakeX / 8 % 256;
            }

            return true;
        }

        //you can edit the text here.
        public ColoredCharacterIntArray getText(string text)
        {
            if ("${rotate_controls}".Equals(text))
            {
                return toCCIA(rotateControlsText[optionSettings.rotatedControls % 2]);
            }
            if ("${screen_size}".Equals(text))
            {
                return toCCIA(screenSizeText[optionSettings.screenSize % 2]);
            }

            return toCCIA("NOT FOUND");
        }

        /// <summary>
        /// Wraps the string in a white ColoredCharacterIntArray sized to its length.
        /// </summary>
        private ColoredCharacterIntArray toCCIA(String txt)
        {
            ColoredCharacterIntArray cciao = new ColoredCharacterIntArray(txt.Length);
            cciao.add(txt, Font.WHITE);
            return cciao;
        }

        public V2 getScreenSizeInTiles()
        {
            return screenSizeInTiles;
        }

        public void removed(GameObject gameObject, Engine engine)
        {
        }

        public V2 getPlayerPosInScreenSpace()
        {
            return player.getPos();
        }

        public Script getBulletPatternScript(int type)
        {
            return script;
        }

        /// <summary>
        /// Every call sets the first three templates to screen-relative before one of the four is
        /// picked by type.
        /// </summary>
        public GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            bullet0.relative.value = RelativeType.SCREEN;
            bullet1.relative.value = RelativeType.SCREEN;
            bullet2.relative.value = RelativeType.SCREEN;

            if (type == 0)
            {
                return bullet0;
            }
            else if (type == 1)
            {
                return bullet1;
            }
            else if (type == 2)
            {
                return bullet2;
            }

            return bullet3;
        }

        /// <summary>
        /// During game over, aiming enemies get a dummy object at x -200 instead of the player
        /// object.
        /// </summary>
        public GameObject getPlayerObjectForAim(GameObject gameObject)
        {
            if (gameOverCounter > 0)
            {
                playerGone.position.x = -200;
                return playerGone;
            }

            return player.getPlayerObject();
        }

        /// <summary>
        /// Resets for a stage: it clears all game objects, loads stage_&lt;n&gt;.s2d and sets the
        /// map's standing layer to 0. It then starts the 240 intro count, stops scrolling, rewinds
        /// both scroll positions, and passes keepPower to player.init.
        /// </summary>
        public void startStage(Engine engine, int stage, bool keepPower)
        {
            engine.gameObjectManager.clearAll();
            engine.loadAndShowScene("stage_" + stage + ".s2d", null);
            engine.getScene().getMap().standingLayer = 0;

            stageIntro = 240;

            screenIsMoving = false;

            backgroundPosition.x = 0;
            bkgPosFakeX = 0;

            player.init(engine, keepPower);
        }

        public void gotFocused(WindowComponent component)
        {
        }

        public void gotPressed(WindowButton component, int button, int controllerIndex)
        {
        }

        /// <summary>
        /// Matches on parameter, not on action. The start options pick stage index 0 to 3 with its
        /// track and queue the playing state, and quit_game queues the title state. The option
        /// counters only ever increase and are read modulo 2, so an odd screenSize asks for
        /// fullscreen.
        /// </summary>
        public void actionFired(string action, string parameter, int controllerIndex)
        {
            if ("start_game_1".Equals(parameter))
            {
                nextState = playingState;
                nextStageConfig.stage = 0;
                nextStageConfig.music = this.musicStage1;
            }
            else if ("start_game_2".Equals(parameter))
            {
                nextState = playingState;
                nextStageConfig.stage = 1;
                nextStageConfig.music = this.musicStage2;
            }
            else if ("start_game_3".Equals(parameter))
            {
                nextState = playingState;
                nextStageConfig.stage = 2;
                nextStageConfig.music = this.musicStage3;
            }
            else if ("start_game_4".Equals(parameter))
            {
                nextState = playingState;
                nextStageConfig.stage = 3;
                nextStageConfig.music = this.musicStage4;
            }
            else if ("quit".Equals(parameter))
            {
                quit = true;
            }
            else if ("screen_size".Equals(parameter))
            {
                optionSettings.screenSize++;
                StaticHolder.resources.changeScreenSize(optionSettings.screenSize % 2 == 1);
            }
            else if ("rotate_controls".Equals(parameter))
            {
                optionSettings.rotatedControls++;
            }
            else if ("quit_game".Equals(parameter))
            {
                nextState = titleState;
            }
        }

        /// <summary>
        /// Runs when the fade finishes: the pending state becomes current and is initialized.
        /// Clearing nextState stops frameUpdate from starting further fades.
        /// </summary>
        public void transitionInDone(Transition transition, Engine engine)
        {
            state = nextState;
            nextState = null;
            engine.windowCollection.showWindow("", true);

            state.init(engine);
        }

        /// <summary>
        /// Plays the pattern sound once for each bullet pattern an emitter is about to create.
        /// </summary>
        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            bulletPatternSound.play(0, false);
            return true;
        }

        public bool shouldRunShowingWindow()
        {
            return state.shouldRunShowingWindow();
        }

        public void energyDecrease(int[] energyDecreses)
        {
        }

        public void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
        }

        public void quickInit()
        {
        }
    }
}
