/*
 * Notified with the transition and engine once a transition's in phase is done.
 */
using System.Runtime;
namespace com.alrania.engine.transitions
{
	public interface TransitionListener
	{
		void transitionInDone(Transition transition, Engine engine);
	}
}
