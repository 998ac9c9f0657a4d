/*
 * StateManager keeps a fixed-capacity list of states keyed by integer names and switches between
 * them either at once with set or through a transition with change. change stores the target state
 * and its StateResult, then starts the transition with this manager as listener. When
 * transitionInDone arrives, the stored state becomes current and is initialised with that result.
 * update skips the current state while a transition runs, but draw still runs.
 */
namespace com.alrania.engine.statehandling
{
	using com.alrania.engine;
	using com.alrania.engine.input;
	using com.alrania.engine.transitions;
	
	/// <summary>
	/// A small fixed-capacity list of key/value pairs handed to a state's init.
	/// </summary>
	public class StateResult
	{
		private int[] resultKeys;
		private int[] resultValues;
		private int index;
		
		public StateResult(int capacity)
		{
			resultKeys = new int[capacity];
			resultValues = new int[capacity];
		}
		
		/// <summary>
		/// Callers must keep the number of adds since the last reset within the constructor's
		/// capacity.
		/// </summary>
		public void  add(int key, int value)
		{
			resultKeys[index] = key;
			resultValues[index++] = value;
		}
		
		public void  reset()
		{
			index = 0;
		}
		
		/// <summary>
		/// Linear search that returns the first match, or -1 when the key is absent, so an absent
		/// key cannot be told apart from a stored -1.
		/// </summary>
		public int get(int key)
		{
			for (int a = 0; a < index; a++)
			{
				if (key == resultKeys[a])
				{
					return resultValues[a];
				}
			}
			return - 1;
		}
		
		public void  set(int key, int newValue)
		{
			for (int a = 0; a < index; a++)
			{
				if (key == resultKeys[a])
				{
					resultValues[a] = newValue;
					break;
				}
			}
		}
		
		public void  set(StateResult result)
		{
			reset();
			for (int a = 0; a < result.index; a++)
			{
				add(result.resultKeys[a], result.resultValues[a]);
			}
		}
	}

	public class StateManager:TransitionListener
	{
		public static StateResult NULL_RESULT;

		private int[] stateNames;
		private State[] states;
		private int index;

		private State currentState;

		private Engine engine;
		private Transition transition;
		private TransitionManager transitionManager;

		private State nextState;
		private StateResult nextStateResult;
		private int transitionTime = 30;

		public StateManager(int capacity, Engine engine, Transition transition)
		{
			// NULL_RESULT is static and shared; set(int) passes it as an empty result.
			NULL_RESULT = new StateResult(1);
			states = new State[capacity];
			stateNames = new int[capacity];
			this.engine = engine;
			this.transition = transition;
			transitionManager = engine.transitionManager;
		}

		// set transition-state
		public void change(int nextStateName, StateResult result)
		{
			// An unknown name does nothing. If several entries share a name, each match restarts
			// the transition and the last one is kept.
			for (int a = 0; a < index; a++)
			{
				if (stateNames[a] == nextStateName)
				{
					nextState = states[a];
					nextStateResult = result;
					transitionManager.startTransition(transition, transitionTime, this);
				}
			}
		}

		// update current state
		public void update(Engine engine, WindowInputHelper[] InputAdapters)
		{
			// set must have chosen a current state before the first update or draw.
			if (!transitionManager.isInTransit())
			{
				currentState.update(this, engine, InputAdapters);
			}
		}

		// draw current state
		public void draw(Engine engine)
		{
			currentState.draw(engine);
		}

		public void add(int stateName, State state)
		{
			states[index] = state;
			stateNames[index++] = stateName;
		}

		// From TransitionListener
		public void transitionInDone(Transition transition, Engine engine)
		{
			currentState = nextState;
			currentState.init(engine, nextStateResult);
		}

		// Set state direct
		public void set(int nextStateName, StateResult result)
		{
			for (int a = 0; a < index; a++)
			{
				if (stateNames[a] == nextStateName)
				{
					currentState = states[a];
					currentState.init(this.engine, result);
				}
			}
		}

		// Set state direct
		public void set(int nextStateName)
		{
			set(nextStateName, NULL_RESULT);
		}

		// test if in state
		public bool isState(int stateName)
		{
			for (int a = 0; a < index; a++)
			{
				if (stateNames[a] == stateName)
				{
					return currentState == states[a];
				}
			}
			return false;
		}

		public State getState()
		{
			return currentState;
		}
	}
}
