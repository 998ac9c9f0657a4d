/*
 * A transition started with a time and a listener, then updated with a bool result and drawn.
 */
using System.Runtime;
namespace com.alrania.engine.transitions
{
	public interface Transition
	{
		void transitionIn(int time, TransitionListener listener);
		void draw();
		bool update(Engine engine);
	}
}
