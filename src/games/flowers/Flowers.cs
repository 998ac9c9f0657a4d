/*
 * Runs the Flowers game: the engine calls these callbacks, and most of them are forwarded to the
 * current state of an AppStateManager. engineInitialized must run before the callbacks that use
 * the manager, the states, florist or controls. It loads the hiscore, builds the shared image,
 * transitions and result table, then registers seven named states and initializes the first one.
 * createWindows loads a window layout chosen by platform, and window actions come back through
 * actionFired. On Xbox, frameUpdate holds everything at a Press Start screen until button 6 is
 * pressed.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.transitions;

using com.alrania.games.flowers.appstates;
using com.alrania.games.flowers.appstates.game;

namespace com.alrania.games.flowers
{
    public class Flowers : EngineCallback, WindowActionListener, AppStateExitListener
    {
        private AppStateManager stateManager;
        private AppStateGame appStateGame;
        private FadeBlackTransition fadeBlackTransition;
        private AppStateIntro appStateIntro;
        private Florist florist;
        public WindowsFocusGroupCollection windowsFocusGroupCollection;
        private AppStateLogos appStateLogos;
        private AppStateDemo appStateDemo;
        private AppStateGamePlaying playing;
        private AppStateTitle appStateTitle;
        /// <summary>
        /// Returned by getScreenSizeInTiles as the same instance on every call, so a change by any
        /// caller is seen by all.
        /// </summary>
        private V2 screenSizeInTiles = new V2(22, 12);
        private AppStateEnding0 appStateEnding0;
        private AppStateEnding1 appStateEnding1;
        private V2 playerPositionInScreenSpace = new V2();
        private CurtainTransition curtainBlackTransition;

        /// <summary>
        /// True only when platform equals GameStart.XBOX; it selects the Xbox window file and turns
        /// on the Press Start gating.
        /// </summary>
        private bool xboxVersion;
        private int platform;
        private ControlConfigScreen controls;
        private Engine engine;
        /// <summary>
        /// Holds GAME_PRO_SEED or GAME_DARK_SEED; engineInitialized uses it to choose the first
        /// state and the startState name.
        /// </summary>
        private int game;
        /// <summary>
        /// Variant codes that GameStart passes as the game argument.
        /// </summary>
        public static int GAME_PRO_SEED = 0;
        public static int GAME_DARK_SEED = 1;
        private FadedSquare fadedSquare;
        private V4 clippingArea = new V4();

        /// <summary>
        /// Only stores settings; nothing uses the engine until engineInitialized.
        /// </summary>
        public Flowers(int platform, int game)
        {
            this.game = game;
            this.platform = platform;
            if (platform == GameStart.XBOX)
            {
                xboxVersion = true;
            }
        }

        public virtual void createWindows(WindowCollection windowCollection, Engine engine)
        {
            // Has room for 30 entries; this instance is passed in so that window actions reach
            // actionFired.
            windowsFocusGroupCollection = new WindowsFocusGroupCollection(30, this, windowCollection);

            BackgroundCollection windowBackgrounds = new BackgroundCollection(10);
            // The Xbox layout takes priority, then the PC layout, and every other platform gets
            // the default file.
            if (xboxVersion)
            {
                engine.windowLoader.load("windows/diverse_xbox.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, windowBackgrounds, engine.soundEffectCollection);
            }
            else if (platform == GameStart.PC)
            {
                engine.windowLoader.load("windows/diverse_pc.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, windowBackgrounds, engine.soundEffectCollection);
            }
            else
            {
                engine.windowLoader.load("windows/diverse.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, windowBackgrounds, engine.soundEffectCollection);
            }
            // Gives one component focus once the layout has loaded, so input has a target.
            windowsFocusGroupCollection.focusFirst();
        }

        public virtual void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            this.engine = engine;
            // Sets the resource volume to 0.45 before any state is built.
            adapterCollection.getResources().setVolume(true, 0.45f);

            HiscoreEntry hiscoreEntry;
            HiscoreEntry[] hiscoreEntryTab = new HiscoreEntry[1];
            hiscoreEntryTab[0] = new HiscoreEntry();
            // Fills a one-element array from the "flowers" key. If loading fails, a default entry
            // with score 50000, time 9000 and tag "Default" is used. The same entry object goes to
            // both the gameplay and title states.
            if (StaticHolder.resources.loadHiscores(hiscoreEntryTab, "flowers"))
            {
                hiscoreEntry = hiscoreEntryTab[0];
            }
            else
            {
                hiscoreEntry = new HiscoreEntry();
                hiscoreEntry.score = 50000;
                hiscoreEntry.time = 9000;
                hiscoreEntry.tag = "Default";
            }

            // Capacity 7 matches the seven states added below.
            stateManager = new AppStateManager(7, engine, this);

            // This one image is shared by the faded square and both transitions.
            Image2D blackImage = adapterCollection.getImage2DFactory().create("images/unsourced/white32x32.png");
            // The square covers 352 by 192, the same size given to both transitions.
            fadedSquare = new FadedSquare(blackImage, new V4(0, 0, 352, 192), 0.95f, 5f);
            fadeBlackTransition = new FadeBlackTransition(blackImage, 352, 192);
            curtainBlackTransition = new CurtainTransition(blackImage, 352, 192, Font.BLACK, engine.interpolationCollection.interpolation(5));

            SoundAdapter selectSoundAdapter = engine.soundEffectCollection.get("sounds/metallic_3.wav");
            // A result table with three keys, each starting at 0, shared by florist and the
            // playing state; two of the keys match state names registered below.
            AppStateResult appStateGameResult = new AppStateResult(3);
            appStateGameResult.put("game_over", 0);
            appStateGameResult.put("bad_ending", 0);
            appStateGameResult.put("good_ending_1", 0);

            florist = new Florist(engine, selectSoundAdapter, blackImage, appStateGameResult);

            controls = new ControlConfigScreen(engine.getFontCollection().getFont("font.png"), engine.getFontCollection().getFont("font.png"), engine.getFontCollection().getFont("font_special_xbox.png"), florist);

            playing = new AppStateGamePlaying(engine, florist, selectSoundAdapter, appStateGameResult);

            // The Pro Seed variant starts at "intro" and Dark Seed at "title"; this name is handed
            // to the demo, gameplay and logos states.
            String startState = "intro";
            if (game == GAME_DARK_SEED)
            {
                startState = "title";
            }

            appStateDemo = new AppStateDemo(engine, curtainBlackTransition, florist, false, playing, startState);
            appStateGame = new AppStateGame(engine, curtainBlackTransition, florist, playing, hiscoreEntry, startState);
            appStateIntro = new AppStateIntro(engine);
            appStateTitle = new AppStateTitle(engine, florist, hiscoreEntry, blackImage);
            appStateEnding0 = new AppStateEnding0(engine);
            appStateEnding1 = new AppStateEnding1(engine);
            appStateLogos = new AppStateLogos(engine, platform, startState);

            // These names are the keys that setState and the state transitions use.
            stateManager.add("logos", appStateLogos);
            stateManager.add("title", appStateTitle);
            stateManager.add("demo", appStateDemo);
            stateManager.add("gameplay", appStateGame);
            stateManager.add("intro", appStateIntro);
            stateManager.add("bad_ending", appStateEnding0);
            stateManager.add("good_ending_1", appStateEnding1);
            // The fade transition is used for state changes; the curtain transition is handed
            // separately to the demo and gameplay states.
            stateManager.setTransition(fadeBlackTransition);

            // For example, with game == GAME_DARK_SEED the first state is "demo" and startState is
            // "title"; otherwise the first state is "logos".
            if (game == GAME_DARK_SEED)
            {
                stateManager.setState("demo");
            }
            else
            {
                stateManager.setState("logos");
            }
            // Initializes the first state directly with null as the second argument; on Xbox the
            // first Start press calls init again.
            stateManager.getCurrentState().init(engine, null, stateManager);
        }

        public virtual bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            // Forwards to the current state and returns its answer unchanged.
            return stateManager.getCurrentState().emmiterCreated(objectType, gameObject, script, gameObjectManager, engine, createdBy);
        }

        /// <summary>
        /// Always returns null and always allows bullet patterns, so all object creation is left to
        /// the engine and the states.
        /// </summary>
        public virtual GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            return null;
        }

        public virtual bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return true;
        }

        public virtual void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
            stateManager.getCurrentState().objectCreated(gameObject, createdBy, engine);
        }

        public virtual bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            return stateManager.getCurrentState().collisionOccured(gameObject1, gameObject2, engine);
        }

        public virtual void objectDead(GameObject go, Engine e)
        {
            stateManager.getCurrentState().objectDead(go, e);
        }

        /// <summary>
        /// The state draws first, so the controls screen appears on top when active.
        /// </summary>
        public virtual void draw(Engine engine)
        {
            stateManager.getCurrentState().draw();
            if (controls.active)
            {
                controls.draw();
            }
        }

        /// <summary>
        /// Draws only on Xbox and only until Start is pressed: a faded square with "Press Start" at
        /// 143,96.
        /// </summary>
        public virtual void drawPressStartScreen(Engine engine)
        {
            if (!xboxVersion)
            {
                return;
            }
            if (!startPressed)
            {
                fadedSquare.draw();
                engine.getFontCollection().getFont("font.png").drawText(143, 96, "Press Start", 0);
            }
        }

        /// <summary>
        /// Set by the "exit" action and cleared by quickInit; the engine reads it through
        /// shouldQuit.
        /// </summary>
        private bool exit;
        public virtual bool shouldQuit()
        {
            return exit;
        }

        /// <summary>
        /// Increases by 4 on each draw of layer 5 during stage 7 and is never reset here.
        /// </summary>
        private int stage7waterMovement;
        public virtual bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {
            // Layer 5 is drawn at 0.75 alpha and every other layer at full alpha; the method
            // always returns true, so all layers are drawn.
            if (backgroundLayerData.layerIndex == 5)
            {
                backgroundLayerData.alpha = 0.75f;
                if (playing.stage == 7)
                {
                    stage7waterMovement += 4;
                    // The x offset wraps at 224; for example, after 60 calls the counter is 240
                    // and x is 240 % 224 = 16. The y offset sways around the background y and is
                    // truncated to an int.
                    backgroundLayerData.pos[0] = stage7waterMovement % 224;
                    backgroundLayerData.pos[1] = (int)(getBackgroundPosition().y - 8 - StaticHolder.math.sin(stage7waterMovement) * 8);
                }
            }
            else
            {
                backgroundLayerData.alpha = 1f;
            }
            return true;
        }

        public virtual ColoredCharacterIntArray getText(String text)
        {
            return stateManager.getCurrentState().getTextFor(text);
        }

        public virtual V2 getScreenSizeInTiles()
        {
            return screenSizeInTiles;
        }

        public virtual void removed(GameObject gameObject, Engine engine)
        {
        }

        public virtual V2 getPlayerPosInScreenSpace()
        {
            return playerPositionInScreenSpace;
        }

        public virtual Script getBulletPatternScript(int type)
        {
            return null;
        }

        public virtual GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            return null;
        }

        /// <summary>
        /// Every aimed shot targets florist.mainObject, whichever object is asking.
        /// </summary>
        public virtual GameObject getPlayerObjectForAim(GameObject gameObject)
        {
            return florist.mainObject;
        }

        public virtual V2 getBackgroundPosition()
        {
            return stateManager.getCurrentState().getBackgroundPosition();
        }

        public virtual V4 getClippingArea()
        {
            return clippingArea;
        }

        /// <summary>
        /// Polls the demo state's input while a window is showing and returns false.
        /// </summary>
        public virtual bool shouldRunShowingWindow()
        {
            appStateDemo.updateInput();
            return false;
        }

        /// <summary>
        /// Only player 0 is handled. The controls screen updates first, and the title window is
        /// shown again when it reports true. The current state is updated whether or not controls
        /// are active.
        /// </summary>
        public virtual void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
            if (player == 0)
            {
                if (controls.active)
                {
                    if (controls.update(inputAdapter))
                    {
                        engine.windowCollection.showWindow("title", true);
                    }
                }
                stateManager.getCurrentState().mainCharacterUpdate(stateManager, player, inputAdapter, engine);
            }
        }

        private bool startPressed = false;
        public virtual bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            if (xboxVersion)
            {
                // While button 6 is held, the update returns false and states are not updated; the
                // first press also re-initializes the current state once. Until that first press,
                // every frame returns false. After it, frames without button 6 fall through to the
                // normal update.
                if (InputAdapters[0].isPressed(6))
                {
                    if (!startPressed)
                    {
                        stateManager.getCurrentState().init(engine, null, stateManager);
                    }
                    startPressed = true;
                    return false;
                }
                else
                {
                    if (!startPressed)
                    {
                        return false;
                    }
                }
            }
            // The manager updates before the current state's frameUpdate, and the state's result
            // becomes the return value.
            stateManager.update(engine);
            return stateManager.getCurrentState().frameUpdate(stateManager, engine, InputAdapters);
        }

        public virtual bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return true;
        }

        public virtual void energyDecrease(int[] energyDecreses)
        {
        }

        public virtual void gotFocused(WindowComponent component)
        {
        }

        public virtual void gotPressed(WindowButton component, int button, int controllerIndex)
        {
        }

        public virtual void actionFired(String action, String parameter, int controllerIndex)
        {
            // The comparisons use the parameter, not the action. "controls" from a controller
            // other than 0 falls through to the title state.
            if ("controls".Equals(parameter) && controllerIndex == 0)
            {
                // Passes an empty window name to showWindow before the controls screen is
                // activated.
                this.engine.windowCollection.showWindow("", true);
                controls.activate();
            }
            else if ("exit_game".Equals(parameter))
            {
                appStateGame.exitGame();
            }
            else if ("exit".Equals(parameter))
            {
                exit = true;
            }
            else
            {
                appStateTitle.actionFired(action, parameter);
            }
        }

        public virtual void finished(AppStateResult result)
        {
        }

        public virtual void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
        }

        /// <summary>
        /// Uses the engine field, so it depends on engineInitialized having run.
        /// </summary>
        public virtual void quickInit()
        {
            exit = false;
            this.engine.windowCollection.showWindow("title", true);
        }
    }
}
