/*
 * A timing-only transition that draws nothing: it counts down the given number of updates, tells
 * the listener, counts the same number again and then reports that it is finished.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.transitions
{
    public class SimpleTransition : Transition
    {
        private int time, initTime;
        private int mode; // 0 = in, 1 = out
        private TransitionListener listener;
        private int presetTime = -1;

        public SimpleTransition() {}

        public void transitionIn(int time, TransitionListener listener)
        {
            if (presetTime != -1)
                time = presetTime;
            this.listener = listener;
            this.time = time;
            this.initTime = time;
            mode = 0;
        }

        public void transitionOut()
        {
            time = initTime;
            mode = 1;

        }

        public bool update(Engine engine) 
        {
            // Each phase lasts exactly time updates. With time 5, the listener is called on the
            // fifth update and update returns true on the tenth.
            time--;
            if (time == 0)
            {
                if (mode == 0)
                {
                    listener.transitionInDone(this, engine);
                    transitionOut();
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public void draw()
        {
            
        }
    }
}
