/*
 * Plays an ending cutscene: timed lines of dialogue under an animation with music, then a handover
 * to the "title" state. The constructor builds the text sequence and the animation template once.
 * `init` clears the scene, spawns the animation, rewinds the texts, starts the music and stores
 * the incoming result. `frameUpdate` advances the texts and counts frames until 240 frames after
 * the sequence's total time, then moves to "title" with the result received in `init`. The
 * game-object hooks do nothing, and `done` stops all music.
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
    public class AppStateEnding0 : AppState {
        private V2 backgroundPosition = new V2();
        private GameObject ending1Animation = new GameObject();
        private GameObject ending1AnimationObject;
        private Script script = new Script();
        private int counter;
        private AppStateResult lastStateResult, res = new AppStateResult(1);
        private int x = 128, y = 112;
        private Font font;
        private IntroTexts endingTexts;
        private SoundAdapter ending1Music;

		public AppStateEnding0(Engine engine) {
            // Room for 50 entries while ten are added; each entry gives a frame count, a colour
            // and a line of text.
            endingTexts = new IntroTexts(50);


            endingTexts.add(180, Font.YELLOW, "It exploded sir.");
            endingTexts.add(120, Font.YELLOW, "The spores will cover...");
            endingTexts.add(120, Font.YELLOW, "...the entire planet.");
            endingTexts.add(120, Font.WHITE, "");
            endingTexts.add(180, Font.WHITE, "What about Pro S.E.E.D?");
            endingTexts.add(60, Font.WHITE, "");
            endingTexts.add(120, Font.YELLOW, "Nothing, sir.");
            endingTexts.add(60, Font.WHITE, "");
            endingTexts.add(120, Font.WHITE, "We're doomed.");
            endingTexts.add(180, Font.WHITE, "Return to your families.");


            ending1Animation.position.x = 176;
            ending1Animation.position.y = 60;
            // Reuses the intro's object properties; this state picks animation 4 from them in
            // `init`.
            ending1Animation.setProperties(engine.getGameObjectPropertiesCollection().get("intro.g2d"));

			font = engine.getFontCollection().getFont("font.png");
            ending1Music = engine.musicCollection.get("music/five_armies_kevin_macleod.mp3");
		}

		public void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager) {
			engine.setNullScene();
			engine.gameObjectManager.clearAll();
            // Object type 4 matches the type used for the intro animation and the player's egg.
            ending1AnimationObject = engine.gameObjectManager.addObject(4, ending1Animation, script);
            ending1AnimationObject.animationRunnerVariables.setAnimation(4);
            endingTexts.reset();
            ending1Music.play(1, true);
            // Kept only to be passed unchanged to the title state when the ending finishes.
            this.lastStateResult = lastStateResult;
            counter = 0;
		}

		public bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] InputAdapters) {
            endingTexts.update();
            counter++;
            // An exact match fires once; `counter` is zeroed in `init`, so each run of the ending
            // reaches this point once.
            if (counter == endingTexts.getTotalTime() + 240) {
                ending1AnimationObject.animationRunnerVariables.setAnimation(4);
                parentStateManager.next("title", 30, lastStateResult);
                return true;
            }
			return true;
		}

		public void draw() {
            // Text is placed at x 176, the same x as the animation, using the `y` field (112).
            endingTexts.draw(176, y, font);
		}

		/// <summary>
		/// This state reacts to no game objects, so these hooks return false or do nothing.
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
			return backgroundPosition;
		}

		public void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
			
		}

		public void done(Engine engine) {
            // Stops every music track, not just the ending tune.
            engine.musicCollection.stopAll();
		}

        /// <summary>
        /// No window placeholders are resolved here.
        /// </summary>
        public ColoredCharacterIntArray getTextFor(String text) {
            return null;
        }
	}
}
