/*
 * Shows one line of intro text during the window from startTime to startTime plus time, fading in
 * and out at both ends. getAlpha works out the opacity, and draw or drawUncentered renders the
 * text at that opacity.
 */
using com.alrania.engine.font;
using com.alrania.engine.util;
namespace com.alrania.games.flowers
{
    public class IntroText
    {
        private string text;
        private EngineColor color;
        private int time;
        private int startTime;
        public IntroText(int startTime, int time, EngineColor color, string text)
        {
            this.text = text;          
            this.color = color;            
            this.startTime = startTime;
            this.time = time;            
        }

        public void draw(int x, int y, Font font, float alpha)
        {
            // Centers the text on x by moving it left by half the font's width of the text.
            font.drawText(x - font.getWidth(text) / 2, y, text, 0, Font.BLACK, color, alpha);
        }

        public float getAlpha(int currentTime, int fadeTime)
        {
            // Example: with startTime 100, time 300 and fadeTime 50, the alpha at 125 is 0.5.
            // Before startTime this branch returns a negative value.
            if ((currentTime - startTime) < fadeTime)
            {
                return (float)(currentTime - startTime) / fadeTime;
            }

            // The fade-out starts at startTime + time - fadeTime, which is 350 in the example. At
            // 375 the alpha is 0.5, and at 400 it reaches 0.
            if (currentTime - (startTime + time - fadeTime) <= fadeTime && currentTime - (startTime + time - fadeTime) > 0)
            {
                return  1 - (float)(currentTime - (startTime + time - fadeTime)) / fadeTime;
            }

            return 1;
        }

        public bool isWithinTime(int currentTime)
        {
            // The end of the window is exclusive, so in the example 400 is already outside it.
            return currentTime >= startTime && currentTime < startTime + time;
        }

        public void drawUncentered(int x, int y, Font font, float alpha)
        {
            font.drawText(x, y, text, 0, Font.BLACK, color, alpha);
        }
    }
}
