/*
 * Covers the screen with horizontal strips of one image that grow to full height, tell the
 * listener, then shrink away. transitionIn must run first to set the listener and time; update is
 * called once per frame and returns true when the outgoing phase ends.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.transitions;

namespace com.alrania.engine.transitions
{
	public class CurtainTransition : Transition
	{
		private int mode;
		Image2D image;
		float scaleX, scaleY, alpha, alphaAdder;
		TransitionListener listener;
		int initTime;
		int time;
		int numCurtains;
		EngineColor color;
		InterpolationType interpolation;
		public CurtainTransition(Image2D image, int screenWidth, int screenHeight, EngineColor color, InterpolationType interpolation)
		{
			this.image = image;
			this.color = color;
			// Float division: a 640 wide screen over a 300 wide image gives scaleX 2.13.
			scaleX = (float)screenWidth / image.getWidth();
			scaleY = 1;
			// Strips are counted rounding up, so a leftover band at the bottom is covered too.
			numCurtains = (screenHeight + image.getHeight() - 1) / image.getHeight();
			this.interpolation = interpolation;
		}
		public void transitionIn(int time, TransitionListener listener)
		{
			alpha = 0;
			this.listener = listener;
			this.time = time;
			initTime = time;
			
			// With time 11, the ten updates before the count reaches zero each add 0.1, so alpha
			// arrives at 1.
			alphaAdder = (1.0f /  (time-1));
			scaleY = 0;
			
			mode = 0;
		}
		public void transitionOut()
		{
			time = initTime;
			alphaAdder = -(1.0f / initTime);
			scaleY = 1;
			mode = 1;
		}
		public bool update(Engine engine)
		{
			time--;
			if (time == 0)
			{
				if (mode == 0)
				{
					listener.transitionInDone(this, engine);
					transitionOut();
				}else
				{
					return true;
				}
			}else
			{
				alpha += alphaAdder;
				// Alpha serves as progress from 0 to 1, and the strip height follows the
				// interpolation curve at that point.
				scaleY = interpolation.getMultiplier(alpha);
			}
			return false;
		}
		public void draw()
		{
			for (int i=0; i<numCurtains; i++)
			{
				// Strips sit one image height apart, starting half a height down; integer division
				// makes a 33-pixel image start at 16.
				image.draw(0, i  * image.getHeight() + image.getHeight() / 2, image.getWidth()/2*-1, 0, 0, 1, 1, 1, scaleX, scaleY, 6, color.r, color.g, color.b, false);	
			}
		}
	}
}
