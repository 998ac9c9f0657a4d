/*
 * TransitionManager runs at most one transition at a time. A shared NullTransition stands for
 * idle, so isInTransit just compares against it. startTransition installs the transition and calls
 * transitionIn with the time and listener. update advances it and returns to idle as soon as its
 * update returns true. The flag for updating during a transition is only stored and reported here.
 */
namespace com.alrania.engine.transitions
{
	using com.alrania.engine;
	
	public class TransitionManager
	{
		public const int IN = 0;
		
		public const int OUT = 1;
		
		private Transition currentTransition;
		
		private Transition nullTransition;
		
		private bool isOkToUpdateDuringTransit;
		
		public TransitionManager()
		{
			this.nullTransition = new NullTransition();
			this.currentTransition = this.nullTransition;
		}
		
		public bool isInTransit()
		{
			return !(this.currentTransition == this.nullTransition);
		}
		
		public void  update(Engine engine)
		{
			if (this.currentTransition.update(engine))
			{
				this.currentTransition = this.nullTransition;
			}
		}
		
		public void  draw()
		{
			this.currentTransition.draw();
		}
		
		public void  startTransition(Transition transition, int time, TransitionListener listener)
		{
			this.currentTransition = transition;
			transition.transitionIn(time, listener);
		}
		
		public void  startTransition(Transition transition, int time, TransitionListener listener, bool isOkToUpdateDuringTransit)
		{
			setIsOkToUpdateDuringTransit(isOkToUpdateDuringTransit);
			this.currentTransition = transition;
			transition.transitionIn(time, listener);
		}
		
		public virtual bool okToUpdateDuringTransit()
		{
			return this.isOkToUpdateDuringTransit;
		}
		
		/*
		* Should <code>StateManager<code> update the current state during transitions?
		*
		* param isOkToUpdateDuringTransit
		* 		Ok flag.
		*/
		
		public virtual void  setIsOkToUpdateDuringTransit(bool isOkToUpdateDuringTransit)
		{
			this.isOkToUpdateDuringTransit = isOkToUpdateDuringTransit;
		}
	
	
	}
}
