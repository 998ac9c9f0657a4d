/*
 * Builds and owns the engine's subsystems and runs it one frame at a time: update advances a frame
 * and draw renders it. The constructor first sets shared static values, then creates collections
 * that depend on one another in a fixed order, and only then hands the finished engine to the
 * callback. Scenes are loaded once per filename into a fixed array and selected by slot index,
 * with index -1 selecting an empty placeholder scene. During update, the callback and the
 * transition manager decide which stages run. One obstacle handler is cleared each frame and then
 * passed to both the background and game object updates.
 */
namespace com.alrania.engine
{
	using com.alrania.engine.adapters;
	using com.alrania.engine.audio;
	using com.alrania.engine.background;
	using com.alrania.engine.font;
	using com.alrania.engine.gameadapters;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.gameobject.animation;
	using com.alrania.engine.gameobject.animation.interpolations;
	using com.alrania.engine.gameobject.bulletscript;
	using com.alrania.engine.gameobject.obstacles;
	using com.alrania.engine.gameobject.particles;
	using com.alrania.engine.input;
	using com.alrania.engine.obstacles;
	using com.alrania.engine.scene;
	using com.alrania.engine.script;
	using com.alrania.engine.util;
	using com.alrania.engine.windowsystem;
	using ScriptCollection = com.alrania.engine.script.ScriptCollection;
	using GlobalEvents = com.alrania.engine.script.util.GlobalEvents;
	using Transition = com.alrania.engine.transitions.Transition;
	using TransitionManager = com.alrania.engine.transitions.TransitionManager;

	public class Engine
	{

		/// <summary>
		/// Sizes for the window table and its back-stack, passed to WindowCollection, whose arrays
		/// are created once at these sizes.
		/// </summary>
		private const int MAX_NUMBER_OF_WINDOWS_IN_STACK = 50;
		private const int MAX_NUMBER_OF_WINDOWS = 50;
		/// <summary>
		/// The scene arrays and the obstacle collection are sized once to this; preloadScene fills
		/// scene slots in order and never reuses one.
		/// </summary>
		private const int MAX_NUMBER_OF_SCENES = 100;

		public BackgroundMapCollection background;
		public GameObjectManager gameObjectManager;
		public ParticleEffectManager particleEffectManager;
		public AnimatedObjectCollection animatedObjects;
		public InterpolationCollection interpolationCollection;
		public ImageCollection imageCollection;
		public WindowCollection windowCollection;
		public SoundEffectCollection soundEffectCollection;
		public WindowLoaderBinary windowLoader;
		
		public MusicCollection musicCollection;
		public TransitionManager transitionManager;
		public WindowInputHelper windowInputHelper0;
		public WindowInputHelper windowInputHelper1;
		public WindowInputHelper[] inputHelpers;

		private AdapterCollection adapterCollection;
		private GameObjectPropertiesCollection gameObjectPropertiesCollection;
		private ScriptCollection scriptCollection;
		/// <summary>
		/// -1 selects nullScene in getCurrentScene; any other value is a slot index returned by
		/// preloadScene.
		/// </summary>
		private int currentScene = -1;
		private BulletPatternSequenceCollection bulletPatternSequenceCollection;
		private EngineCallback engineCallback;

		private Scene[] scenes;
		private string[] sceneNames;
		/// <summary>
		/// Count of filled slots in scenes and sceneNames; findSceneByName searches only below it.
		/// </summary>
		private int sceneIndex;
		private int sceneTime;
		private FontCollection fontCollection;

		public AnimatedImageCollection animatedImageCollection;
		private GlobalEvents globalEvents;
		private ObstacleHandler obstacleHandler;
		private com.alrania.engine.obstacles.ObstacleCollection obstacleCollection;

		/// <summary>
		/// Placeholder used whenever currentScene is -1, so update and draw always have a scene to
		/// work on; its mapIndex is set to -1.
		/// </summary>
		private Scene nullScene;

		public Engine(AdapterCollection adapterCollection, EngineCallback engineCallback)
		{
			// These colors are static fields on Font, so constructing another Engine overwrites
			// them for every user of Font.
			Font.ORANGE = new EngineColor(1f, 0.5f, 0f);
			Font.BLACK = new EngineColor(0f, 0f, 0f);
			Font.GREEN = new EngineColor(0f, 1f, 0f);
			Font.WHITE = new EngineColor(1f, 1f, 1f);
			Font.YELLOW = new EngineColor(1f, 1f, 0f);
			Font.RED = new EngineColor(1f, 0f, 0f);
			Font.LIGHT_RED = new EngineColor(1f, 0.5f, 0.5f);
			Font.BLUE = new EngineColor(0f, 0f, 1f);
			Font.LIGHT_BLUE = new EngineColor(0.5f, 0.5f, 1f);
			Font.LIGHT_GRAY = new EngineColor(0.8f, 0.8f, 0.8f);
			Font.DARK_GRAY = new EngineColor(0.2f, 0.2f, 0.2f);
			Font.DARK_RED = new EngineColor(0.5f, 0f, 0f);
			Font.DARK_BLUE = new EngineColor(0f, 0f, 0.5f);

			// The static scratch areas and the sentinel hiscore entry are set before any other
			// subsystem is created.
			CollisionArea.tmp1 = new CollisionAreaPoints();
			CollisionArea.tmp2 = new CollisionAreaPoints();
			HiscoreList.NULL_ENTRY = new HiscoreEntry("_view_", 0);

			scenes = new Scene[MAX_NUMBER_OF_SCENES];
			sceneNames = new string[MAX_NUMBER_OF_SCENES];
			obstacleHandler = new ObstacleHandler(500);

			this.engineCallback = engineCallback;
			this.adapterCollection = adapterCollection;
			
			// The new instance is not kept; only the effects of its constructor remain.
			new StaticHolder(adapterCollection);
			
			// The shared empty script holder gets a runner whose events use NullEngineCallback
			// rather than this engine's callback.
			ScriptHolder.emptyScritpRunner = new ScriptRunner(new GlobalEvents(new NullEngineCallback()));
			ScriptHolder.empty = new GameObject(new ScriptHolder());
			
			transitionManager = new TransitionManager();
			
			windowLoader = new WindowLoaderBinary();
			// One helper for each of player inputs 0 and 1; WindowCollection and the per-character
			// updates both use these same instances.
			windowInputHelper0 = new WindowInputHelper(adapterCollection.getInput(0));
			windowInputHelper1 = new WindowInputHelper(adapterCollection.getInput(1));
			
			windowCollection = new WindowCollection(MAX_NUMBER_OF_WINDOWS, MAX_NUMBER_OF_WINDOWS_IN_STACK, engineCallback, windowInputHelper0, windowInputHelper1);
			inputHelpers = new WindowInputHelper[2];
			inputHelpers[0] = windowInputHelper0;
			inputHelpers[1] = windowInputHelper1;
			fontCollection = new FontCollection(adapterCollection.getImage2DFactory());

			interpolationCollection = new InterpolationCollection();
			globalEvents = new GlobalEvents(engineCallback);
			gameObjectManager = new GameObjectManager(globalEvents, engineCallback, interpolationCollection, this);
			soundEffectCollection = new SoundEffectCollection(50, adapterCollection.getResources());
			musicCollection = new MusicCollection(10, adapterCollection.getResources());
			
			// scriptCollection needs soundEffectCollection, windowCollection and
			// gameObjectManager, so those must already exist.
			scriptCollection = new ScriptCollection(adapterCollection, soundEffectCollection, windowCollection, gameObjectManager);
			
			imageCollection = new ImageCollection(adapterCollection.getImage2DFactory());
			animatedImageCollection = new AnimatedImageCollection(imageCollection);
			
			background = new BackgroundMapCollection(engineCallback, adapterCollection, engineCallback.getScreenSizeInTiles());
			animatedObjects = new AnimatedObjectCollection(adapterCollection.getResources(), animatedImageCollection, soundEffectCollection);
			
			// animatedObjects and gameObjectPropertiesCollection need each other: the properties
			// are built from animatedObjects and then handed back to it two lines below.
			gameObjectPropertiesCollection = new GameObjectPropertiesCollection(adapterCollection.getResources(), animatedObjects, animatedImageCollection, scriptCollection);
			bulletPatternSequenceCollection = new BulletPatternSequenceCollection(adapterCollection.getResources());
			animatedObjects.setGameObjectPropertiesCollection(gameObjectPropertiesCollection, bulletPatternSequenceCollection);

			particleEffectManager = new ParticleEffectManager(30, engineCallback);

			obstacleCollection = new com.alrania.engine.obstacles.ObstacleCollection(MAX_NUMBER_OF_SCENES);

			// The placeholder scene gets a null GameObjectInitsToKeepTrackOf and is never loaded
			// from a file.
			nullScene = new Scene(adapterCollection, background, animatedObjects, gameObjectPropertiesCollection, scriptCollection, globalEvents, engineCallback, null);
			nullScene.mapIndex = -1;

			// The callbacks run last, once every field is set, so the callback can use any part of
			// the engine.
			engineCallback.createWindows(windowCollection, this);
			engineCallback.engineInitialized(this, adapterCollection, gameObjectPropertiesCollection);
		}
		
		public ObstacleHandler getObstacleHandler()
		{
			return obstacleHandler;
		}
		
		public GameObjectPropertiesCollection getGameObjectPropertiesCollection()
		{
			return gameObjectPropertiesCollection;
		}

		/// <summary>
		/// Returns true only when the callback asks to quit, after music has been stopped. Input
		/// helpers update first so every later stage sees this frame's input.
		/// </summary>
		public bool update()
		{
			
			windowInputHelper0.update();
			windowInputHelper1.update();
			
			// Stays true when a transition blocks frameUpdate, so the transition, music and
			// windows still advance during it; a false result from frameUpdate skips everything
			// except the quit check.
			bool engineCallbackAllowedToUpdate = true;
			
			if (!transitionManager.isInTransit() || transitionManager.okToUpdateDuringTransit())
			{
				engineCallbackAllowedToUpdate = engineCallback.frameUpdate(this, inputHelpers);
			}
			if (engineCallbackAllowedToUpdate)
			{
				transitionManager.update(this);
				
				// True when no window is visible or the callback asks to keep running while one
				// is; the non-short-circuit | evaluates both sides.
				bool windowIsShown = !windowCollection.isWindowShown() | engineCallback.shouldRunShowingWindow();
				musicCollection.update();
				if (windowIsShown)
				{
					// Re-evaluated rather than reused, so any change made by
					// transitionManager.update is seen this frame.
					if (!transitionManager.isInTransit() || transitionManager.okToUpdateDuringTransit())
					{
						engineCallback.mainCharacterUpdate(0, inputHelpers[0], this);
						engineCallback.mainCharacterUpdate(1, inputHelpers[1], this);
					}

					// Evaluated again so any transit change made by the character updates above
					// takes effect this frame.
					if (!transitionManager.isInTransit() || transitionManager.okToUpdateDuringTransit())
					{
						// Cleared every frame before the background and game objects are updated
						// with it.
						obstacleHandler.reset();
						getCurrentScene().setClippingArea(engineCallback.getClippingArea());
						if (engineCallback.shouldEngineControlledObjectAndBackgroundBeUpdated())
						{
							background.update(getCurrentScene().getMap(), engineCallback.getBackgroundPosition(), obstacleHandler, obstacleCollection);
						}
						// The scene itself updates even when the callback disables
						// engine-controlled objects and background.
						getCurrentScene().update(gameObjectManager, sceneTime);
						if (engineCallback.shouldEngineControlledObjectAndBackgroundBeUpdated())
						{
							gameObjectManager.update(obstacleHandler, engineCallback.getBackgroundPosition(), getCurrentScene().getCameraSize(), getCurrentScene().getClippingArea(), getCurrentScene().getMap());
							particleEffectManager.update();
						}
					}
				}
				
				// Windows update even when the visibility check above skipped the game stages, but
				// during a transition only after setShouldUpdateWindowDuringTransition(true).
				if (!transitionManager.isInTransit() || shouldUpdateWindowDuringTransition)
				{
					windowCollection.update();
				}
			}
			// Checked even when frameUpdate returned false.
			if (engineCallback.shouldQuit())
			{
				quit();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Maps -1 to nullScene; any other value indexes scenes directly.
		/// </summary>
		private Scene getCurrentScene()
		{
			if (currentScene == -1)
			{
				return nullScene;
			}
			return scenes[currentScene];
		}

		public void draw()
		{
			// One background position is read once and shared by the map and objects, so both are
			// drawn against the same offset; the transition is drawn after windows.
			V2 backgroundPosition = engineCallback.getBackgroundPosition();
			background.draw(getCurrentScene().getMap(), getCurrentScene().getTileSetIndex(), backgroundPosition);
			gameObjectManager.draw(backgroundPosition);
			particleEffectManager.draw();
			engineCallback.draw(this);
			
			windowCollection.draw(engineCallback, gameObjectManager);
			engineCallback.drawPressStartScreen(this);
			
			transitionManager.draw();
		}
	
		/// <summary>
		/// Linear search over loaded names using exact string equality; -1 when the name is not
		/// loaded.
		/// </summary>
		private int findSceneByName(string filename)
		{
			for (int i = 0; i < sceneIndex; i++)
			{
				if (filename.Equals(sceneNames[i]))
				{
					return i;
				}
			}
			return -1;
		}
	
		/// <summary>
		/// Returns a slot index. A name already loaded returns its slot without reloading, and the
		/// given GameObjectInitsToKeepTrackOf is then ignored. Otherwise the scene is loaded from
		/// "scenes/" plus the name, so "level1" reads "scenes/level1", and takes the next free
		/// slot.
		/// </summary>
		public int preloadScene(string filename, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf)
		{
			int mapIndex = findSceneByName(filename);
			if (mapIndex >= 0)
			{
				return mapIndex;
			}

			scenes[sceneIndex] = new Scene(adapterCollection, background, animatedObjects, gameObjectPropertiesCollection, scriptCollection, globalEvents, engineCallback, gameObjectInitsToKeepTrackOf);
			scenes[sceneIndex].load("scenes/" + filename);
			sceneNames[sceneIndex] = filename;

			sceneIndex++;

			return sceneIndex - 1;
		}
	
		/// <summary>
		/// Makes the scene current and resets it, so showing a cached scene again also starts it
		/// over.
		/// </summary>
		public int loadAndShowScene(string filename, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf)
		{
			currentScene = preloadScene(filename, gameObjectInitsToKeepTrackOf);
			resetCurrentScene();
			return currentScene;
		}
	
		private void resetCurrentScene()
		{
			getCurrentScene().reset();
		}
	
		public FontCollection getFontCollection()
		{
			return fontCollection;
		}
	
		public Scene getScene()
		{
			return getCurrentScene();
		}
	
		/// <summary>
		/// Indexes sceneNames with currentScene, so a loaded scene must be current, not the -1
		/// placeholder.
		/// </summary>
		public string getSceneName()
		{
			return sceneNames[currentScene];
		}

		/// <summary>
		/// Stops all music; update calls this before returning true.
		/// </summary>
		public void quit()
		{
			musicCollection.stopAll();
		}
	
		public ScriptCollection getScriptCollection()
		{
			return scriptCollection;
		}
	
		/// <summary>
		/// Takes a slot index as returned by preloadScene, not a name.
		/// </summary>
		public Map getSceneMap(int s)
		{
			return scenes[s].getMap();
		}
	
		public GlobalEvents getGlobalEvents()
		{
			return globalEvents;
		}
	
		/// <summary>
		/// True when lastHitBy is anything other than the manager's nullObject sentinel.
		/// </summary>
		public bool hasLastHitBy(GameObject go)
		{
			return go.lastHitBy != gameObjectManager.nullObject;
		}

		public com.alrania.engine.obstacles.ObstacleCollection getObstacleCollection()
		{
			return obstacleCollection;
		}

		/// <summary>
		/// Switches to the placeholder scene without unloading any loaded scene.
		/// </summary>
		public void setNullScene()
		{
			currentScene = -1;
		}
		
		/// <summary>
		/// Defaults to false, so windows do not update during transitions unless this is set.
		/// </summary>
		bool shouldUpdateWindowDuringTransition = false;

		public void setShouldUpdateWindowDuringTransition(bool value)
		{
			shouldUpdateWindowDuringTransition = value;
		}

		public BulletPatternSequenceCollection getBulletPatternSequenceCollection()
		{
			return bulletPatternSequenceCollection;
		}

		/// <summary>
		/// Also sets the placeholder's camera size, which update passes on through getCameraSize.
		/// </summary>
		public void setNullScene(int w, int h)
		{
			currentScene = -1;
			nullScene.setCameraSize(w, h);
		}
	}

}
