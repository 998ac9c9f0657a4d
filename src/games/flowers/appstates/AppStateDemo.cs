/*
 * Runs the game in demo mode by wrapping a given playing state in its own AppStateManager and
 * forwarding every callback and update to it. In playback mode, a recording loaded from
 * diverse/demo.txt feeds the game through a separate WindowInputHelper, which updateInput copies
 * over the engine's live input each frame. Before that copy, a press of button 4 on the live input
 * is turned into a return to the title state. In recording mode, live input passes through
 * unchanged and updateInput tracks input differences frame by frame. draw overlays a blinking
 * "Demonstration" label.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.games.flowers.appstates.game;
using com.alrania.games.flowers.appstates;

namespace com.alrania.games.flowers.appstates {
	public class AppStateDemo : AppState, AppStateExitListener {
		
		/// <summary>
		/// Always passed to the playing state's init in place of the incoming result, so the demo
		/// starts with stage 99.
		/// </summary>
		private AppStateResult  gameInitResult = new AppStateResult(1);
		private AppStateResult asr = new AppStateResult(1);

		private com.alrania.games.flowers.AppStateManager stateManager;
		private bool recording;
		private int recordingTime;
		private com.alrania.engine.input.InputState inputState;
		private com.alrania.engine.input.InputStateDifference isd;
		private com.alrania.engine.input.WindowInputHelper playbackInput;
		private com.alrania.engine.input.InputPlayBackAdapter inputPlayBackAdapter;
		private int lastIndex;
		private com.alrania.engine.input.WindowInputHelper originalInput;
		private bool running;
		private com.alrania.games.flowers.Florist florist;
		private bool timeToQuit;
		private com.alrania.engine.font.Font font;
		private int demoCounter;
		private int demoX;

		private bool quitting;
		private com.alrania.engine.Engine engine;
		private string nextState;

		public AppStateDemo(com.alrania.engine.Engine engine, com.alrania.engine.transitions.Transition fadeBlackTransition, com.alrania.games.flowers.Florist florist, bool recording, com.alrania.games.flowers.appstates.game.AppStateGamePlaying playing, string nextState) {
			this.nextState = nextState;
			this.engine = engine;
			this.font = engine.getFontCollection().getFont("font.png");
			// Centres the label on x 176.
			this.demoX = 176 - font.getWidth("Demonstration")/2;
			// Child manager with this object as its exit listener, holding only the demoing state.
			stateManager = new com.alrania.games.flowers.AppStateManager(1, engine, this);
			stateManager.setTransition(fadeBlackTransition);
			gameInitResult.put("stage", 99);
			stateManager.add("demoing", playing);
			stateManager.setState("demoing");
			inputState = new com.alrania.engine.input.InputState(engine.windowInputHelper0);
			this.recording = recording;
			if (!recording) {
				// Only playback mode needs the recorded input and its helper; in recording mode
				// both stay null.
				inputPlayBackAdapter = new com.alrania.engine.input.InputPlayBackAdapter(com.alrania.engine.adapters.StaticHolder.resources.loadTextFileAsString("diverse/demo.txt"));
				playbackInput = new com.alrania.engine.input.WindowInputHelper(inputPlayBackAdapter);
			}
			this.florist = florist;
			originalInput = engine.windowInputHelper0;
		}

		public void init(com.alrania.engine.Engine engine, com.alrania.games.flowers.appstates.AppStateResult result, com.alrania.games.flowers.AppStateManager parentStateManager) {
			// Starts the playing state, then rewinds playback to frame 0 and clears stale button
			// states before the first frame.
			stateManager.getCurrentState().init(engine, gameInitResult, stateManager);
			lastIndex = 0;
			recordingTime = 0;
			if (!recording) {
				inputPlayBackAdapter.clear();
				playbackInput.clearGamePlayButtons();
			}
			quitting = false;
			running = true;
			timeToQuit = false;
			florist.setDemoMode();
		}

		public void done(com.alrania.engine.Engine engine) {
			stateManager.getCurrentState().done(engine);
			running = false;
		}

		/// <summary>
		/// Advances the child manager, then runs the playing state's frame with the child manager
		/// as its parent.
		/// </summary>
		public bool frameUpdate(com.alrania.games.flowers.AppStateManager parentStateManager, com.alrania.engine.Engine engine, WindowInputHelper[] InputAdapters) {
			stateManager.update(engine);
			return stateManager.getCurrentState().frameUpdate(stateManager, engine, InputAdapters);
		}

		public void draw() {
			stateManager.getCurrentState().draw();
			demoCounter++;
			// The label is visible for 50 of every 100 draw calls.
			if (demoCounter % 100 < 50) {
				font.drawText(demoX, 96, "Demonstration", 2, Font.BLUE, Font.WHITE);
			}
		}

		public bool emmiterCreated(int objectType, com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.script.Script script, com.alrania.engine.gameobject.GameObjectManager gameObjectManager, com.alrania.engine.Engine engine, com.alrania.engine.gameobject.GameObject createdBy) {
			return stateManager.getCurrentState().emmiterCreated(objectType, gameObject, script, gameObjectManager, engine, createdBy);
		}

		public bool collisionOccured(com.alrania.engine.gameobject.GameObject gameObject1, com.alrania.engine.gameobject.GameObject gameObject2, com.alrania.engine.Engine engine) {
			return stateManager.getCurrentState().collisionOccured(gameObject1, gameObject2, engine);
		}

		public void objectCreated(com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.gameobject.GameObject createdBy, com.alrania.engine.Engine engine) {
			stateManager.getCurrentState().objectCreated(gameObject, createdBy, engine);
		}

		public void objectDead(com.alrania.engine.gameobject.GameObject go, com.alrania.engine.Engine e) {
			stateManager.getCurrentState().objectDead(go, e);
		}

		public com.alrania.engine.util.V2 getBackgroundPosition() {
			return stateManager.getCurrentState().getBackgroundPosition();
		}

		/// <summary>
		/// In playback mode the character is driven by the recorded input, and recorded button 9
		/// ends the demo by moving to nextState.
		/// </summary>
		public void mainCharacterUpdate(com.alrania.games.flowers.AppStateManager parentStateManager, int player, com.alrania.engine.input.WindowInputHelper inputAdapter, com.alrania.engine.Engine engine) {
			if (recording) {
				stateManager.getCurrentState().mainCharacterUpdate(stateManager, player, inputAdapter, engine);
			} else {
				stateManager.getCurrentState().mainCharacterUpdate(stateManager, player, playbackInput, engine);
				if (playbackInput.isPressed(9)) {
					parentStateManager.next(nextState, 10, asr);
				}
			}
			// timeToQuit is raised by updateInput. Setting quitting stops a second quit from being
			// triggered while the transition to the title runs.
			if (timeToQuit) {
				timeToQuit = false;
				quitting = true;
				asr.set("start", 1);
				parentStateManager.next("title", 10, asr);
			}
		}

		/// <summary>
		/// Does nothing after done clears running. In playback, recordingTime counts frames, and
		/// updatePlayback resumes from lastIndex and returns the new position in the recording.
		/// </summary>
		public void updateInput() {
			if (!running) {
				return;
			}
			if (!recording) {
				recordingTime++;
				lastIndex = inputPlayBackAdapter.updatePlayback(recordingTime, lastIndex);
				playbackInput.update();
				// The live input is read here for the quit button before the copy below overwrites
				// it with recorded input.
				if (!quitting && originalInput.getFirstPressedUnrepeatButton() == 4) {
					this.engine.soundEffectCollection.get("sounds/ping.wav").play(1, false);
					timeToQuit = true;
				}
				// From here on, anything reading the engine's windowInputHelper0 this frame sees
				// the recorded presses.
				originalInput.set(playbackInput);
				return;
			}
			recordingTime++;
			// The difference is taken before setState stores the new snapshot, so it compares this
			// frame with the previous one.
			isd = inputState.getDifference();
			inputState.setState();
		}

		public void finished(com.alrania.games.flowers.appstates.AppStateResult result) {
		}

		public ColoredCharacterIntArray getTextFor(string text) {
			return florist.getTextFor(text);
		}
	}
}
