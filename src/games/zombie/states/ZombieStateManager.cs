/*
 * Runs the game's screens as a small state machine over two parallel arrays that map int names to
 * ZombieState instances. change looks a name up and starts a fade-to-black transition with this
 * object as listener; when the fade-in finishes, transitionInDone swaps currentState and calls
 * init with the stored result. set swaps at once without a transition. update skips the current
 * state while a transition is running, but draw keeps drawing it, so set must be called once
 * before update or draw.
 */
using com.alrania.engine.input;
using com.alrania.engine.gameobject;
using com.alrania.engine.transitions;
using com.alrania.engine;
using com.alrania.engine.adapters;

namespace com.alrania.games.zombie.states
{
	/// <summary>
	/// The state manager keeps track of the current state and also handles transitions between different states in the Zombie game.
	/// </summary>
	public class ZombieStateManager : TransitionListener
	{
		/// <summary>
		/// Static but reassigned by every constructor call; set passes it to init when there is no
		/// real result.
		/// </summary>
		public static ZombieStateResult NULL_RESULT;
		
		private int[] 				stateNames;
		private ZombieState[] 		states;
		private int       			index;
		private ZombieState	   	    currentState;
		
		private Engine				engine;
		private FadeBlackTransition fadeBlackTransition;
		
		private TransitionManager 	transitionManager;
		
		private int transitionTime = 30;
		
		private ZombieState 	nextState;
		private ZombieStateResult 	nextStateResult;
		
		public ZombieStateManager(int capacity, Engine engine) {
			NULL_RESULT = new ZombieStateResult(1);
			
			states = new ZombieState[capacity];
			stateNames = new int[capacity];
			this.engine = engine;
			
			// The white image and the 480 by 292 size are handed to the fade; the sprite name has
			// to exist in the image collection.
			Image2D white = engine.imageCollection.getImage("unsourced/white32x32.png");
			fadeBlackTransition = new FadeBlackTransition(white, 480, 292);
			transitionManager = engine.transitionManager;
		}
		
		// transitions with fade to black
		public void change(int nextStateName, ZombieStateResult result) {
			// The loop does not stop at a match, so if the same name was added twice, the last
			// matching entry becomes nextState.
			for(int a=0; a<index; a++) {
				if(stateNames[a] == nextStateName) {
					nextState = states[a];
					nextStateResult = result;
					
					transitionManager.startTransition(fadeBlackTransition, transitionTime, this);
				}
			}
		}
		
		public void update(Engine engine, WindowInputHelper[] InputAdapters) {
			// Input is ignored for the whole transition, so a state cannot react or change again
			// mid-fade.
			if(!transitionManager.isInTransit()) {
				currentState.update(this, engine, InputAdapters);
			}
		}
		
		public void draw(Engine engine) {
			currentState.draw(engine);
		}
		
		public void add(int stateName, ZombieState state) {
			// index is post-incremented after both arrays are written, so slot index holds the
			// pair and index becomes the count; capacity from the constructor is the limit.
			states[index] = state;
			stateNames[index++] = stateName;
		}
		
		public void transitionInDone(Transition transition, Engine engine) {
			// nextState and nextStateResult are the values last stored by change; init runs when
			// the fade-in finishes.
			currentState = nextState;
			currentState.init(engine, nextStateResult);
		}
		
		public void set(int nextStateName) {
			// Immediate switch used without a fade; each matching entry is inited with
			// NULL_RESULT.
			for(int a=0; a<index; a++) {
				if(stateNames[a] == nextStateName) {
					currentState = states[a];
					currentState.init(this.engine, NULL_RESULT);
				}
			}
		}
		
		public bool isState(int stateName) {
			// Returns on the first entry with that name, comparing its instance with currentState;
			// an unknown name gives false.
			for(int a=0; a<index; a++) {
				if(stateNames[a] == stateName) {
					return currentState == states[a];
				}
			}
			return false;
		}
		public ZombieState getState() {
			return currentState;
		}
	}
}
