/*
 * Fades a full-screen image in, one step per update, tells the listener at the midpoint, then
 * fades the image out again. transitionIn must run before update, since it sets the listener, the
 * step count and the alpha step.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.transitions
{
    public class FadeBlackTransition : Transition
    {
        private Image2D image;
        private float scaleX, scaleY;
        private float alpha, alphaAdder;
        private int mode; // 0 = in, 1 = out
        private TransitionListener listener;
        private int time, initTime;
        /// <summary>
        /// When not -1, this replaces the time passed to transitionIn. Only the four-argument
        /// constructor sets it.
        /// </summary>
        private int presetTime = -1;

        public FadeBlackTransition(Image2D image, int screenWidth, int screenHeight)
        {
            this.image = image;
            // Float division, so the scaled image covers the whole screen.
            scaleX = (float)screenWidth / image.getWidth();
            scaleY = (float)screenHeight / image.getHeight();
        }

        public FadeBlackTransition(Image2D image, int screenWidth, int screenHeight, int halfTime)
        {
            this.image = image;
            scaleX = (float)screenWidth / image.getWidth();
            scaleY = (float)screenHeight / image.getHeight();
            this.presetTime = halfTime;
        }

        public void transitionIn(int time, TransitionListener listener)
        {
            if (presetTime != -1)
                time = presetTime;
            alpha = 0;
            this.listener = listener;
            this.time = time;
            this.initTime = time;
            // The fade-in step is 1/(time - 1). With time 10, alpha rises by 1/9 per update and
            // reaches 1 after nine updates.
            alphaAdder = 1f / (time - 1);
            mode = 0;
        }

        public void transitionOut()
        {
            time = initTime;
            // The fade-out lasts the same number of updates, with alpha dropping by 1/initTime on
            // each one.
            alphaAdder = -1f / (initTime);
            mode = 1;

        }

        public bool update(Engine engine) 
        {
            alpha += alphaAdder;
            time--;
            // After transitionIn, time reaches 0 once in each phase. In the in phase the listener
            // is told and the out phase begins; in the out phase true reports that the transition
            // is finished.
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
            image.draw(0, 0, -image.getWidth() / 2, -image.getHeight() / 2, 0, 1, 1, alpha, scaleX, scaleY, 6, 0, 0, 0, false);
        }
    }
}
