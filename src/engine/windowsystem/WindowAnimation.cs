/*
 * A window component that plays one animation of an AnimatedObject after a delay counted in update
 * calls. update counts the delay down and then advances the animation. draw shows nothing until
 * the delay has run out. reset restarts both the animation and the delay. It has no input, no
 * children and no background, and most of its setters do nothing, so only setPosition changes
 * where it draws.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.input;
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem
{

	public class WindowAnimation : WindowComponent
	{
		private V2 position;
		public string objectName;
		private AnimatedObject animatedObject;
		private FrameInterpolator frameInterpolator;
		public int delay;
		public int animationNumber;
		private V2 mirrored;
		private AnimationRunnerVariables animationRunnerVariables;
		private V2 scale;
		private V2 size;
		/// <summary>
		/// Counts down from delay to zero. Both update and draw treat zero as "playing".
		/// </summary>
		private int delayCounter;
		
		public WindowAnimation (AnimatedObject animatedObject, InterpolationCollection interpolationCollection, string objectName, int delay, int animationNumber)
		{
			this.delay = delay;
			this.objectName = objectName;
			this.animatedObject = animatedObject;
			this.animationNumber = animationNumber;
			this.mirrored = new V2 (1, 1);
			this.scale = new V2 (1, 1);
			this.position = new V2 ();
			this.size = new V2 ();
			this.frameInterpolator = new FrameInterpolator (interpolationCollection);
			this.animationRunnerVariables = new AnimationRunnerVariables ();
			// The runner state is cleared before the animation number is chosen, and reset uses
			// the same order.
			animationRunnerVariables.clear ();
			animationRunnerVariables.setAnimation (this.animationNumber);
			// With delay 0 the component plays from the first update.
			this.delayCounter = delay;
		}

		public bool checkForInputAction (WindowInputHelper input, WindowInputHelper input1)
		{
			return false;
		}

		public void draw (int x, int y, float alpha, EngineCallback engineCallback, GameObjectManager gameObjectManager)
		{
			// The stored position is an offset added to the parent's x and y.
			if (delayCounter == 0) {
				this.animatedObject.draw (x + position.x, y + position.y, 0, scale, animationRunnerVariables, mirrored, frameInterpolator, 1, 1, 1, alpha, false, 5, gameObjectManager);
			}
		}

		public void update ()
		{
			// The counter is decremented before it is tested, so with delay = 2 the first update
			// leaves 1 and the second reaches 0 and already advances the animation.
			if (delayCounter > 0) {
				delayCounter--;
			}
			if (delayCounter == 0) {
				animatedObject.update (animationRunnerVariables);
			}
		}

		public WindowComponent[] getChildren ()
		{
			// Returns null rather than an empty array, so callers must check for null before
			// walking children.
			return null;
		}

		public V2 getPosition ()
		{
			return position;
		}

		public V2 getSize ()
		{
			return size;
		}

		public bool isCenteredX ()
		{
			return false;
		}

		public bool isCenteredY ()
		{
			return false;
		}

		public void setBackground (WindowBackground background)
		{
			
		}

		public void setCenteredX (bool c)
		{
			
		}

		public void setCenteredY (bool c)
		{
			
		}

		public void setFocus (bool focus)
		{
			
		}

		public void setPosition (int x, int y)
		{
			// Only the offset used by draw changes. getSize keeps returning the zero-sized V2 from
			// the constructor.
			this.position.x = x;
			this.position.y = y;
		}

		public void setSize (int w, int h)
		{

		}

		public void setVisible (bool visible)
		{
			
		}

		public void reset (EngineCallback engineCallback)
		{
			// The counter is reset to the full delay, so the animation disappears again until the
			// delay has counted down.
			animationRunnerVariables.clear ();
			animationRunnerVariables.setAnimation (animationNumber);
			delayCounter = delay;
		}

		public bool isVisible ()
		{
			return true;
		}
	}
}
