/*
 * A transition that does nothing: it draws nothing, ignores transition requests, and update always
 * returns false.
 */
namespace com.alrania.engine.transitions
{

	public class NullTransition : Transition
	{

		public void draw()
		{
		}

		public void transitionIn(int time, TransitionListener listener)
		{
		}

		public void transitionOut(int time)
		{
		}

		public bool update(com.alrania.engine.Engine engine)
		{
			return false;
		}
	}

}
