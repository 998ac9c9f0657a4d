/*
 * Plays the intro cutscene: timed dialogue lines drawn under an animated object while music plays.
 * The constructor builds the text sequence, the animation template and a result holding "start".
 * `init` clears the scene, spawns the animation, zeroes the timer, rewinds the texts and starts
 * the music. Each frame, a fresh FIRE_1 press on the first input skips straight to "title" with
 * "start" set to 1. Otherwise the timer switches the animation at frames 720 and 1740, and at
 * frame 1900 hands over to "title" with "start" set to 0. `done` stops only the intro music.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.font;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.games.flowers;

namespace com.alrania.games.flowers.appstates {
	public class AppStateIntro : AppState {
        private V2 bkgPos = new V2();
        private GameObject introAnimation = new GameObject();
        private GameObject introAnimationObject;
        private Script script = new Script();
        private int introTimer;
        private AppStateResult res = new AppStateResult(1);
        private int x = 176, y = 112;
        private Font font;
        private IntroTexts introTexts;
        private SoundAdapter introMusic;
		
		public AppStateIntro(Engine engine) {
            // Room for 20 entries while thirteen are added; each entry gives a frame count, a
            // colour and a line of text.
            introTexts = new IntroTexts(20);
            

            introTexts.add(180, Font.YELLOW, "S.E.E.D managed to contact us, sir.");
            introTexts.add(100, Font.WHITE, "Is it contained?");
            introTexts.add(140, Font.YELLOW, "They're not sure.");
            introTexts.add(100, Font.WHITE, "Worst case?");
            introTexts.add(120, Font.YELLOW, "The sea...");
            introTexts.add(180, Font.WHITE, "Is the island sealed off?");
            introTexts.add(120, Font.YELLOW, "The subs are in position.");
            introTexts.add(180, Font.WHITE, "Is he on board?");
            introTexts.add(120, Font.YELLOW, "Yes.");
            introTexts.add(120, Font.WHITE, "Good.");
            introTexts.add(160, Font.WHITE, "We might stand a chance...");
            introTexts.add(190, Font.WHITE, "...a small chance.");
            introTexts.add(80, Font.WHITE, "Maybe.");
            

            introAnimation.position.x = 176;
            introAnimation.position.y = 60;
            introAnimation.setProperties(engine.getGameObjectPropertiesCollection().get("intro.g2d"));

			font = engine.getFontCollection().getFont("font.png");
            introMusic = engine.musicCollection.get("music/the_complex_kevin_macleod.mp3");

            // The key is added once here and only changed with `set` afterwards, so the same
            // result object is reused every time the intro plays.
            res.put("start", 0);
		}

		public void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager) {
			engine.setNullScene();
			engine.gameObjectManager.clearAll();
            introAnimationObject = engine.gameObjectManager.addObject(4, introAnimation, script);
            introTimer = 0;
            introTexts.reset();
            introMusic.play(1, true);
		}

		public bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] inputAdapters) {
			// The skip check comes first and returns, so on a skipping frame neither the timer nor
			// the texts advance.
			if (inputAdapters[0].isPressedUnrepeated(WindowInputHelper.FIRE_1)) {
				engine.soundEffectCollection.get("sounds/ping.wav").play(1, false);
                res.set("start", 1);
                parentStateManager.next("title", 30, res);
                return true;
            }

            introTimer++;
            // Timer values are frame counts since `init`: animation 1 starts at 720, animation 2
            // at 1740, and the handover happens at 1900.
            if (introTimer == 720) {
                introAnimationObject.animationRunnerVariables.setAnimation(1);
            }
            if (introTimer == 1740) {
                introAnimationObject.animationRunnerVariables.setAnimation(2);
            }
            // Unlike the skip path this does not return, so the texts still update on the handover
            // frame. The exact match means the handover is requested only once per run.
            if (introTimer == 1900) {
                res.set("start", 0);
                parentStateManager.next("title", 30, res);
            }

            introTexts.update();
            return true;
		}

		public void draw() {
            // x 176 lines the text up with the animation's x; y is 112.
            introTexts.draw(x, y, font);
		}

		/// <summary>
		/// No game objects are handled in this state, so the hooks return false or do nothing.
		/// </summary>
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

		public V2 getBackgroundPosition() {
			return bkgPos;
		}

		public void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
			
		}

		public void done(Engine engine) {
            // Stops only the intro track, whereas the ending state stops all music.
            introMusic.stop();
		}

        /// <summary>
        /// No window placeholders are resolved here.
        /// </summary>
        public ColoredCharacterIntArray getTextFor(String text) {
            return null;
        }
	}
}
