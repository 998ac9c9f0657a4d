/*
 * Scripted ending driven by a frame counter. The constructor queues the timed text lines, prepares
 * an animation template and loads the font and music once. init clears the scene, spawns the
 * animation from the template, resets the texts and starts the music. Each frameUpdate advances
 * the texts and the counter, switches the animation and text layout at 1900 and hands control to
 * the title state at 3000, and done stops the music. The collision and creation callbacks here do
 * nothing.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.statehandling;
using com.alrania.games.knightslash.shop;
using com.alrania.engine.util;

namespace com.alrania.games.flowers.appstates {
	public class AppStateEnding1:AppState {
		private V2 backgroundPosition = new V2();
		private GameObject ending1Animation = new GameObject();
		private Script script = new Script();
		private int x = 128;
		private int y = 112;

		private IntroTexts endingTexts;
		private GameObject ending1AnimationObject;
		private Font font;
		private SoundAdapter ending1Music;
		AppStateResult res = new AppStateResult(1);
		private int counter;
		private AppStateResult lastStateResult;
		
		public AppStateEnding1(Engine engine) {
			// There are 35 entries below; the first arguments of the green terminal lines sum to
			// 1520 and those of all entries to 2800, against the counter marks 1900 and 3000 used
			// in frameUpdate.
			endingTexts = new IntroTexts(50);
			endingTexts.add(30, Font.GREEN, ">_");
			endingTexts.add(30, Font.GREEN, ">");
			endingTexts.add(30, Font.GREEN, ">_");
			endingTexts.add(30, Font.GREEN, ">");
			endingTexts.add(30, Font.GREEN, ">_");
			endingTexts.add(30, Font.GREEN, ">");
			endingTexts.add(180, Font.GREEN, ">DNA reload");
			endingTexts.add(30, Font.GREEN, "_");
			endingTexts.add(30, Font.GREEN, "");
			endingTexts.add(30, Font.GREEN, "_");
			endingTexts.add(30, Font.GREEN, "");
			endingTexts.add(180, Font.GREEN, "[INSERT BLOOD SAMPLE]");
			endingTexts.add(30, Font.GREEN, "_");
			endingTexts.add(30, Font.GREEN, "");
			endingTexts.add(60, Font.GREEN, "[ANALYZING]");
			endingTexts.add(60, Font.GREEN, "[ANALYZING.]");
			endingTexts.add(60, Font.GREEN, "[ANALYZING..]");
			endingTexts.add(60, Font.GREEN, "[ANALYZING...]");
			endingTexts.add(30, Font.GREEN, "_");
			endingTexts.add(30, Font.GREEN, "");
			endingTexts.add(120, Font.GREEN, "[COMPLETE]");
			endingTexts.add(120, Font.GREEN, "[DNA RELOADED]");
			endingTexts.add(30, Font.GREEN, ">_");
			endingTexts.add(30, Font.GREEN, ">");
			endingTexts.add(30, Font.GREEN, ">_");
			endingTexts.add(30, Font.GREEN, ">");
			endingTexts.add(140, Font.GREEN, ">exit");
			endingTexts.add(440, Font.WHITE, "");
			endingTexts.add(180, Font.YELLOW, "It exploded sir.");
			endingTexts.add(120, Font.YELLOW, "The spores will cover...");
			endingTexts.add(120, Font.YELLOW, "...the entire planet.");
			endingTexts.add(120, Font.WHITE, "");
			endingTexts.add(180, Font.WHITE, "Only one thing left to do.");
			endingTexts.add(60, Font.WHITE, "Contact...");
			endingTexts.add(60, Font.WHITE, "Super S.E.E.D");

			// Ending
			ending1Animation.position.x = 176;
			ending1Animation.position.y = 60;
			// Only the template is set up here; init spawns from it the object whose animation is
			// later changed.
			ending1Animation.setProperties(engine.getGameObjectPropertiesCollection().get("intro.g2d"));
			
			font = engine.getFontCollection().getFont("font.png");
			ending1Music = engine.musicCollection.get("music/five_armies_kevin_macleod.mp3");
		}
		
		public void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager) {
			engine.setNullScene();
			engine.gameObjectManager.clearAll();

			// The returned object, not the template, receives the animation changes made here and
			// at counter 1900.
			ending1AnimationObject = engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACITVE, ending1Animation, script);
			ending1AnimationObject.animationRunnerVariables.setAnimation(3);
			
			endingTexts.reset();
			ending1Music.play(1, true);
			
			// Kept so the same result is handed on to the title state when the ending finishes.
			this.lastStateResult = lastStateResult;
			counter = 0;
		}
		
		public bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] InputAdapters) {
			endingTexts.update();
			counter++;
			// At exactly 1900 the animation switches to 4, and draw changes from drawUncentered at
			// (128, 112) to draw at x 176, the animation's horizontal position.
			if (counter == 1900) {
				ending1AnimationObject.animationRunnerVariables.setAnimation(4);
			}
			if (counter == 3000) {
				parentStateManager.next("title", 30, lastStateResult);
				return true;
			}
			return true;
		}
		
		public void draw() {
			if (counter < 1900) {
				endingTexts.drawUncentered(x, y, font);
			} else {
				endingTexts.draw(176, y, font);
			}
		}
		
		public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
			return false;
		}

		public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
			return false;
		}

		public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
		}

		public void objectDead(GameObject go, Engine e) {
		}

		/// <summary>
		/// Never moved by this class, so it stays at (0,0) unless a caller changes the returned
		/// instance.
		/// </summary>
		public V2 getBackgroundPosition() {
			return backgroundPosition;
		}

		public void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
		}

		public void done(Engine engine) {
			ending1Music.stop();
		}

		public ColoredCharacterIntArray getTextFor(string text) {
			return null;
		}
	}
}
