/*
 * Shows a logo for 180 updates, then switches to state 2 with a new one-slot StateResult; init and
 * actionFired do nothing.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.input;
using com.alrania.engine.statehandling;
namespace com.alrania.games.knightslash.states
{
	public class Splash : State
	{
		private Image2D backgroundImage;
		
		private int time = 0;
		
		public Splash(Engine engine)
		{
			backgroundImage = engine.imageCollection.getImage("wpg_logo.png");
		}
		
		public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
		{
			time++;
			// An equality test fires the change once, on the 180th update.
			if (time == 180)
			{
				stateManager.change(2, new StateResult(1));
			}
		}
		
		public void init(Engine engine, StateResult result)
		{
		}
		
		public void draw(Engine engine)
		{
			backgroundImage.draw(0, 0, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0.01f, 1, 1, 1, false);
		}
		
		public void actionFired (StateManager stateManager, Engine engine, String action, String parameter, int controllerIndex)
		{
		}
	}
}
