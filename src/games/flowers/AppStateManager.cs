/*
 * Keeps named application states in fixed-size arrays and switches between them through a
 * transition. next records the target state, its result and a transition time, and the following
 * update starts the stored transition with this manager as the listener. When the transition
 * reports transitionInDone, the outgoing state's done runs, the target becomes current and its
 * init receives the saved result. Before the first switch, and whenever a name is not found, the
 * null state stands in, so calls on the current state have a target.
 */
using com.alrania.engine;
using com.alrania.engine.transitions;
using com.alrania.games.flowers.appstates;

namespace com.alrania.games.flowers
{
	public class AppStateManager : TransitionListener
	{
		private AppState currentState;
		private AppState nextState, nullState = new AppStateNull();

		private int transitionTime, stateIndex;

		private AppState[] states;
		private AppStateResult nextResult, nullResult = new AppStateResult(1);
		private string[] stateNames;
		private Transition transition;
		private TransitionManager transitionManager;
		private AppStateExitListener exitListener;

		public AppStateManager(int capacity, Engine engine, AppStateExitListener exitListener)
		{
			states = new AppState[capacity];
			stateNames = new string[capacity];
			currentState = nullState;
			nextResult = nullResult;
			transitionManager = engine.transitionManager;
			this.exitListener = exitListener;
		}

		public void add(string name, AppState state) {
			stateNames[stateIndex] = name;
			// Entries fill in registration order, up to the capacity given to the constructor.
			states[stateIndex++] = state;
		}

		public void next(string stateName, int transitionTime, AppStateResult result) {
			// transitionTime is nonzero only between a next call and the next update, so a second
			// next in that window is ignored.
			if (this.transitionTime != 0) { // cant change state if in a transition
				return;
			}
			this.transitionTime = transitionTime;
			this.nextResult = result;
			this.nextState = getState(stateName);
		}

		private AppState getState(string stateName) {
			for (int j=0;j<states.Length;j++) {
				// Slots that were never filled hold null names, and Equals against null returns
				// false, so those slots never match.
				if (stateName.Equals(stateNames[j])) {
					return states[j];
				}
			}
			return nullState;
		}

		public void update(Engine engine) {
			if (transitionTime > 0) {
				// Starts the transition set by setTransition and resets the time, so the
				// transition starts only once per next call.
				transitionManager.startTransition(transition, transitionTime, this);
				transitionTime = 0;
			}
		}

		public AppState getCurrentState() {
			return currentState;
		}

		public void setState(string appState) {
			this.currentState = getState(appState);
		}

		public bool isInTransition() {
			return transitionManager.isInTransit();
		}

		public void setTransition(Transition transition) {
			this.transition = transition;
		}

		public void exit(AppStateResult result) {
			exitListener.finished(result);
		}

		public void transitionInDone(Transition transition, Engine engine) {
			// done runs on the outgoing state before the swap, and init then gets the result
			// stored by next.
			currentState.done(engine);
			currentState = nextState;
			currentState.init(engine, nextResult, this);
		}
	}
}
