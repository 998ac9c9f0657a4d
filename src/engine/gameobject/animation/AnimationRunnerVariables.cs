/*
 * Tracks one object's animation playback: animation id, frame index, tick counter, end mode and an
 * optional follow-up. update runs once per tick; entry k+1's time is the tick after which frame k
 * ends, and the last entry marks the end. At the end the runner loops, holds, reports removal or
 * switches to the follow-up. Setters restart at frame 0 with time -1, so frame 0's sound plays on
 * the second update.
 */
namespace com.alrania.engine.gameobject.animation
{
	public class AnimationRunnerVariables
	{
		public const int LOOP = 0;
		public const int ONCE_STAND = 1;
		public const int ONCE_REMOVE = 2;

		public const int FRAME_START = 0;
		public const int FRAME_MAX = 9999;
        public const int NO_AFTER = -1;

		public int animation = 0;
		public int frame = 0;
		public int time = 0;
		public int type = -1;
	    public int after = NO_AFTER;
		bool overrideGravityAnimations;
		// True while a ONCE_STAND animation holds at its end, so its end sound plays only once.
		bool holdingAtEnd;


		public void clear(){
			animation = 0;
			frame = 0;
			time = -1;
			type = -1;
		    after = NO_AFTER;
		}

		/// <summary>
		/// Returns true only when a ONCE_REMOVE animation ends; the type argument applies only
		/// while the runner's own type is -1.
		/// </summary>
		public bool update(AnimationFrame[] frames, int type){

			if(frames.Length == 1){
				return false;
			}

			// With 5 entries this sets frame 3 and time to entry 4's time, so this same call
			// reaches the end.
			if(this.frame == FRAME_MAX){
				this.frame = frames.Length - 2;
				this.time = frames[this.frame +1].time ;
				holdingAtEnd = false;
			}

			if(this.time == 0){
				frames[this.frame].playSound();
				holdingAtEnd = false;
			}

			this.time++;
			// If entry 1's time is 3, frame 0 shows for ticks 0 to 3 and frame 1 begins when time
			// reaches 4.
			if(this.time == frames[this.frame + 1].time+1){
				this.frame++;
				// Keeps the reached index, so the sound below is that entry's even after the end
				// handling rewinds frame.
				int nextVarEit = this.frame;
				if(this.frame == frames.Length - 1){

				    if (after != NO_AFTER)
				    {
				        // setAnimation clears after, so the follow-up runs once; time 0 plays its
				        // first sound on the next update.
				        setAfterAnimation();
                        frame = 0;
                        time = 0;
				    }
				    else
				    {
                        int animationType = this.type;
				        if (animationType == -1)
				        {
				            animationType = type;
				        }
                        if (animationType == AnimationRunnerVariables.LOOP)
				        {
				            this.frame = 0;
				            this.time = 0;
				        }
				        else if (animationType == AnimationRunnerVariables.ONCE_STAND)
				        {
				            // Steps back to the last shown frame and one tick earlier, so the next
				            // update reaches the end again and the runner holds there, silently.
				            this.frame--;
				            this.time--;
				            if (holdingAtEnd)
				            {
				                return false;
				            }
				            holdingAtEnd = true;
				        }
				        else if (animationType == AnimationRunnerVariables.ONCE_REMOVE)
				        {
				            return true;
				        }
				    }
				}
				frames[nextVarEit].playSound();
			}
			return false;
		}

		/// <summary>
		/// Asking for the current animation only clears the follow-up; coming from ifAnimation
		/// switches the id but keeps frame and time.
		/// </summary>
		public void setAnimationKeepFrame(int i, int type, int ifAnimation){
		    after = NO_AFTER;
			if(this.animation == i){
				return;
			}
			this.type = type;

			if(this.animation == ifAnimation){
				this.animation = i;
				return;
			}

				this.animation = i;

			this.frame = 0;
			this.time = -1;
		}

		/// <summary>
		/// Coming from atEndIfAnimation, the new animation starts at its last frame through
		/// FRAME_MAX.
		/// </summary>
		public void setAnimationStartOrAtEnd(int i, int type, int atEndIfAnimation){
            after = NO_AFTER;
            if (this.animation == i)
            {
				return;
			}
			this.type = type;

			if(this.animation == atEndIfAnimation){
				this.animation = i;
				this.frame = AnimationRunnerVariables.FRAME_MAX;
				this.time = AnimationRunnerVariables.FRAME_MAX;
				return;
			}

			this.animation = i;

			this.frame = 0;
			this.time = -1;
		}

		public void setAnimation(int i, int type){
            after = NO_AFTER;
            if (this.animation == i)
            {
				return;
			}
			this.type = type;
			this.animation = i;

			this.frame = 0;
			this.time = -1;
		}

		public void setAnimation(int i){
            after = NO_AFTER;
            if (this.animation == i)
            {
				return;
			}
			this.animation = i;

			this.frame = 0;
			this.time = -1;
		}

	    public void setAfterAnimation()
	    {
	        setAnimation(after);
	    }

	    /// <summary>
	    /// after is set last because setAnimation clears it.
	    /// </summary>
	    public void setAnimationAndAfterAnimation(int i, int after)
	    {
	        setAnimation(i);
	        this.after = after;
	    }

		/// <summary>
		/// Does nothing while either animation is playing, and unlike the other typed setters keeps
		/// the current type.
		/// </summary>
		public void setAnimation(int animation, int type, int unlessAnimation){
            after = NO_AFTER;
            if (this.animation == animation || this.animation == unlessAnimation)
            {
				return;
			}
			this.animation = animation;
			
			this.frame = 0;
			this.time = -1;
		}

	}
}
