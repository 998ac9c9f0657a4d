/*
 * Game-level engine callback. engineInitialized loads images, font, music and object templates,
 * builds Platforms and MainPig, then enters the title state. changeState moves between the title,
 * play and share screens: it spawns title and button objects from shared templates, toggles ads,
 * pauses or resumes the platforms and swaps music. frameUpdate handles input for the current
 * state, collisionOccured reacts to rockets and stars, and draw renders the background, a halo,
 * floating scores and the score line. Most other callback methods return fixed defaults.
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
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;

namespace com.alrania.games.pig
{
	public class Pig : EngineCallback
	{
		private V2 backgroundPosition = new V2();
		private V4 clippingArea = new V4();
		private V2 screenSizeInTiles = new V2();
		/// <summary>
		/// Template objects are reconfigured before each addObject call, so their fields keep
		/// whatever the last spawn set.
		/// </summary>
		private GameObject starExplosionInit = new GameObject();
		private GameObject titleInit = new GameObject();
		private GameObject buttonsInit = new GameObject();
		private Script nullScript = new Script();
		/// <summary>
		/// A reusable text buffer for the score line, cleared and refilled on every draw call.
		/// </summary>
		private ColoredCharacterIntArray score = new ColoredCharacterIntArray(20);
		public const int STATE_TITLE = 0;
		public const int STATE_PLAY = 1;
		public const int STATE_GAMEOVER = 2;
		public const int STATE_FACEBOOK = 3;
		private const float TITLE_Y = 260f;
		private const float PLAY_BUTTON_Y = 560f;
		/// <summary>
		/// Holds one of the STATE_ constants; frameUpdate branches on it.
		/// </summary>
		private int state;
		private Image2D bkg;
		private MainPig mainPig;
		private Platforms platforms;
		private Script script;
		private bool shouldQuitB = false;
		private bool paused;
		private Font font;
		private GameObject facebookButton;
		private GameObject playButton;
		private GameObject soundButton;
		private Engine engine;
		private Image2D glow;
		private FloatingScoreHandler floatingScoreHandler;
		private com.alrania.engine.adapters.SoundAdapter ingameMusic;
		private com.alrania.engine.adapters.SoundAdapter hiscoreMusic;
		private GameObject pauseObject;


		public void createWindows(WindowCollection windowCollection, Engine engine)
		{
		}

		public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			this.engine = engine;
			floatingScoreHandler = new FloatingScoreHandler();
			bkg = engine.imageCollection.getImage("bkg.png");
			glow = engine.imageCollection.getImage("star_halo.png");
			// The scene is 480 wide, so the x of 240 used for titles, buttons and text is its
			// horizontal centre.
			engine.setNullScene(480, 800);
			buttonsInit.setProperties(engine.getGameObjectPropertiesCollection().get("buttons.g2d"));
			titleInit.setProperties(engine.getGameObjectPropertiesCollection().get("title.g2d"));
			platforms = new Platforms(engine, this);
			// Platforms stay paused until changeState switches to play.
			platforms.pause(true);
			mainPig = new MainPig(engine, platforms);
			font = engine.getFontCollection().getFont("cutie_font.png");
			starExplosionInit.setProperties(engine.getGameObjectPropertiesCollection().get("star.g2d"));
			starExplosionInit.autoClipPadding = 8;
			starExplosionInit.gravityRunner.active = true;
			script = engine.getScriptCollection().get("starexpl.txt");
			ingameMusic = engine.musicCollection.get("music/PigletInGame.mp3");
			hiscoreMusic = engine.musicCollection.get("music/PigHiscore.mp3");
			// Must come last, because changeState uses platforms, the templates and both music
			// tracks set up above.
			changeState(STATE_TITLE);
		}

		public void changeState(int newState)
		{
			// Title screen: shows the ad, explodes and pauses platforms, then adds title frame 0
			// and the play button.
			if(newState == STATE_TITLE)
			{
				StaticHolder.resources.showAd(true);
				platforms.explodeAll();
				platforms.pause(true);
				titleInit.position.x = 240f;
				titleInit.position.y = TITLE_Y;
				titleInit.animationRunnerVariables.animation = 0;
				engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, titleInit, nullScript);
				buttonsInit.animationRunnerVariables.animation = 0;
				buttonsInit.position.x = 240f;
				buttonsInit.position.y = PLAY_BUTTON_Y;
				// The button is kept so touchButtonPressed can hit-test it in frameUpdate.
				playButton = engine.gameObjectManager.addObject(0, GameObjectManager.NON_INTERACITVE, buttonsInit, nullScript, null);
				engine.musicCollection.stopAll();
				hiscoreMusic.play(1, true);
			}
			if(newState == STATE_PLAY)
			{
				StaticHolder.resources.showAd(false);
				// clearAll removes the title and button objects before mainPig and the platforms
				// are re-initialised for a new round.
				engine.gameObjectManager.clearAll();
				mainPig.init();
				platforms.init();
				platforms.pause(false);
				engine.musicCollection.stopAll();
				ingameMusic.play(1, true);
			}
			// Share screen: title frame 1 sits higher, at y 200, leaving room for the share button
			// at TITLE_Y.
			if(newState == STATE_FACEBOOK)
			{
				StaticHolder.resources.showAd(true);
				platforms.explodeAll();
				platforms.pause(true);
				titleInit.position.x = 240f;
				titleInit.position.y = 200f;
				titleInit.animationRunnerVariables.animation = 1;
				engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, titleInit, nullScript);
				// When sharing is unavailable, no share button is spawned here.
				if(StaticHolder.resources.canShareToFacebook())
				{
					buttonsInit.animationRunnerVariables.animation = 1;
					buttonsInit.position.x = 240f;
					buttonsInit.position.y = TITLE_Y;
					facebookButton = engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, buttonsInit, nullScript);
				}
				buttonsInit.animationRunnerVariables.animation = 0;
				buttonsInit.position.x = 240f;
				buttonsInit.position.y = PLAY_BUTTON_Y;
				playButton = engine.gameObjectManager.addObject(0, GameObjectManager.NON_INTERACITVE, buttonsInit, nullScript, null);
				engine.musicCollection.stopAll();
				hiscoreMusic.play(1, true);
			}
			// The state is stored only after the objects for it exist.
			state = newState;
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
			// Only gameObject2's properties name is checked. A rocket kills the pig and a star is
			// collected, and the method returns false in every case.
			if("rocket.g2d".Equals(gameObject2.propertiesName))
				mainPig.dead(this);
			if("star.g2d".Equals(gameObject2.propertiesName))
				collisionWithStar(gameObject2);
			return false;
		}

		public void collisionWithStar(GameObject gameObject2)
		{
			// The star is deactivated before the burst and scoring, so it cannot be collected
			// twice.
			gameObject2.active = false;
			createStarExplosions(engine, gameObject2);
			mainPig.starPickedup(gameObject2, floatingScoreHandler);
		}

		private void createStarExplosions(Engine engine, GameObject gameObject)
		{
			// Sixteen particles per star, each given a fresh random offset, direction, speed and
			// size.
			for(int a = 0; a < 16; ++a)
			{
				initStarExplosion(gameObject.position);
				engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, starExplosionInit, script);
			}
		}

		private void initStarExplosion(V2 position)
		{
			starExplosionInit.position.init(position);
			// The offset spans -32 to -32 + 64; a random value of 0.25 gives -32 + 16 = -16. y is
			// first lifted by 16.
			starExplosionInit.position.x += -32 + (float)StaticHolder.math.random() * 64;
			starExplosionInit.position.y -= 16;
			starExplosionInit.position.y += -32 + (float)StaticHolder.math.random() * 64;
			starExplosionInit.movement.angle = (float)StaticHolder.math.random() * 360;
			starExplosionInit.movement.speed = (float)StaticHolder.math.random() * 5;
			// A random value of 0.5 gives a scale of 0.25 + 0.2 = 0.45, applied equally to x and
			// y.
			float scale = 0.25f + (float)StaticHolder.math.random() * 0.4f;
			starExplosionInit.scale.x = scale;
			starExplosionInit.scale.y = scale;
		}

		public void objectDead(GameObject go, Engine e)
		{
		}

		public void draw(Engine engine)
		{
			bkg.draw(0, 0, -bkg.getWidth()/2, -bkg.getHeight()/2, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, false);
			glow.draw(240, 64, 0, 0, 0, 1, 1, 1, 1, 0.55f, 3, 0, 0, 0, false);
			floatingScoreHandler.draw(font);
			// Rebuilt every frame: score in white, then a slash and the hiscore in light grey,
			// centred at (240, 44).
			score.reset();
			score.add(mainPig.getScore(), Font.WHITE);
			score.add("/", Font.LIGHT_GRAY);
			score.add(mainPig.getHiscore(), Font.LIGHT_GRAY);
			font.drawAnchoredText(240, 44, score, Font.CENTERED, Font.BLACK, 1, 2);
		}

		public void drawPressStartScreen(Engine engine)
		{
		}

		public bool shouldQuit()
		{
			return shouldQuitB;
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

		public void removed(GameObject gameObject, Engine engine)
		{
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
			// Floating scores advance in every state, not only during play.
			floatingScoreHandler.update();
			// Each non-play branch returns early, so the play logic below never runs on these
			// screens.
			if(state == STATE_FACEBOOK)
			{
				if(touchButtonPressed(inputAdapters[0], facebookButton))
				{
					if(StaticHolder.resources.canShareToFacebook())
					{
						StaticHolder.resources.shareToFacebook("New Pig Plummet hiscore: "+mainPig.getHiscore()+"!", "I got a new hiscore on Pig Plummet! My new record is "+mainPig.getHiscore()+"!", "");
					}
				}

				if(touchButtonPressed(inputAdapters[0], playButton))
				{
					changeState(STATE_PLAY);
				}

				// BACK on the title or share screen sets the flag that shouldQuit reports.
				if(inputAdapters[0].isPressedUnrepeated(WindowInputHelper.BACK))
				{
					shouldQuitB = true;
				}
				return true;
			}
			if(state == STATE_TITLE)
			{
				if(touchButtonPressed(inputAdapters[0], playButton))
				{
					changeState(STATE_PLAY);
				}

				if(inputAdapters[0].isPressedUnrepeated(WindowInputHelper.BACK))
				{
					shouldQuitB = true;
				}
				return true;
			}
			if(state == STATE_PLAY)
			{
				// START toggles pause, while BACK can only unpause.
				if(inputAdapters[0].isPressedUnrepeated(WindowInputHelper.START))
				{
					pauseOrUnpauseGame();
				}

				if(inputAdapters[0].isPressedUnrepeated(WindowInputHelper.BACK))
				{
					if(paused)
						pauseOrUnpauseGame();
				}

				// Platforms are updated even while paused, because their own pause flag is set by
				// pauseOrUnpauseGame; the pig is updated only while unpaused.
				platforms.update(inputAdapters[0]);
				if(!paused)
					mainPig.update(inputAdapters[0], this);
			}
			return true;
		}

		public bool touchButtonPressed(WindowInputHelper input, GameObject buttonObject)
		{
			// A missing, inactive or still-delayed button never counts as pressed.
			if(buttonObject == null ||
				!buttonObject.active ||
				buttonObject.delay > 0)
				return false;
			if(input.isPressedUnrepeated(WindowInputHelper.SCREEN_TOUCH))
			{
				V2 pos = input.getLastTouch();
				// The hit test uses the collision area at the current animation index, so each
				// button frame needs a matching collision area.
				int a = buttonObject.animationRunnerVariables.animation;
				if(buttonObject.collisionAreas[a].checkIfPointInsideUnrotated(buttonObject, pos))
					return true;
			}

			return false;
		}
		
		private void pauseOrUnpauseGame()
		{
			// Pausing shows title frame 2 at TITLE_Y, and unpausing deactivates that same object.
			paused = !paused;
			platforms.pause(paused);
			if(paused)
			{
				titleInit.position.x = 240f;
				titleInit.position.y = TITLE_Y;
				titleInit.animationRunnerVariables.animation = 2;
				pauseObject = engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, titleInit, nullScript);
			}
			else
			{
				if(pauseObject != null)
					pauseObject.active = false;
			}
		}

		public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
		{
			// While paused, only the pause object's animation is advanced here; the return value
			// is the inverse of paused.
			if(paused)
				pauseObject.animatedObject.update(pauseObject.animationRunnerVariables);
			return !paused;
		}

		public void energyDecrease(int[] energyDecreses)
		{
		}

		public void fireBulletPattern(int bulletPattern, GameObject gameObject)
		{
		}

		public float getPositionX()
		{
			// Delegates to the pig, so this must not be called before engineInitialized has
			// created mainPig.
			return mainPig.getPositionX();
		}

		public void quickInit()
		{
		}
	}
}
