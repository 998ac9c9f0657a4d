/*
 * Shows a timed pop-up box with a title and one text line on a nine-patch background. The set
 * method sizes the box from the wider text and restarts the timer, update counts frames, and draw
 * animates from the timer. Over the first WOBBLE_TIME frames the box grows and the text fades in;
 * over the last WOBBLE_TIME frames everything fades out. Nothing is drawn while time is 0, so the
 * pop-up appears only after the first update following set, and clear hides it.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.gameobject.animation;

namespace com.alrania.games.knightslash.popup
{
    public class SimplePopup
    {
        private const int WOBBLE_TIME = 30;

        private NinePatchBackground bkg;
        private Font titleFont;
        private Font textFont;
        private int height;
        private ColoredCharacterIntArray title;
        private ColoredCharacterIntArray text;
        private int x;
        private int y;
        private int width;
        private int time;

        private InterpolationType interpolation;
        private int maxTime;

        private float alpha;
        private float textAlpha;
        private int textX;
        private int textY;

        public SimplePopup(NinePatchBackground bkg, Font titleFont, Font textFont, InterpolationCollection interpolations)
        {
            this.bkg = bkg;
            this.titleFont = titleFont;
            this.textFont = textFont;
            // Fits two text lines plus one title line; with text height 8 and title height 10 that
            // gives 26.
            height = (textFont.characterHeight * 2) + titleFont.characterHeight;
            interpolation = interpolations.interpolation(2);
        }

        public virtual void clear()
        {
            time = 0;
            maxTime = 0;
        }

        public virtual void set(ColoredCharacterIntArray title, ColoredCharacterIntArray text, int x, int y, int timeToShow)
        {
            this.title = title;
            this.text = text;

            // The box top sits a third of a text line above the anchor, using integer division,
            // while the text is still anchored at the unshifted y.
            this.y = y - (textFont.characterHeight / 3);

            width = textFont.getWidth(text.getCharacterIntArray());
            int titleSize = titleFont.getWidth(title.getCharacterIntArray());
            // Takes the wider of title and text and pads it by one title character; text 100,
            // title 120 and character width 8 give 128.
            width = ((titleSize > width)) ? (titleSize) : (width);
            width += titleFont.characterWidth;

            textX = x;
            textY = y;

            time = 0;
            // The total frames cover the requested time plus 60 extra frames plus the grow-in;
            // timeToShow 120 gives maxTime 210.
            maxTime = timeToShow + 60 + WOBBLE_TIME;
            alpha = 1f;
        }

        public virtual void update()
        {
            time++;
        }

        public virtual void draw()
        {
            // Hides the pop-up before the first update and after it expires; clear sets both
            // values to 0, which also hides it.
            if (time > maxTime || time == 0)
            {
                return ;
            }
            int w = width;
            int h = height;
            textAlpha = alpha;
            if (time < WOBBLE_TIME)
            {
                // During the grow-in, both box dimensions scale by the interpolation multiplier
                // and text alpha ramps linearly; at time 15 the text alpha is 0.5.
                w = (int) (width * interpolation.getMultiplier(time, WOBBLE_TIME));
                h = (int) (height * interpolation.getMultiplier(time, WOBBLE_TIME));
                textAlpha = (float) time / (float) WOBBLE_TIME;
            }
            if (time > maxTime - WOBBLE_TIME)
            {
                // The fade writes into the alpha field, which only set resets to 1; at time ==
                // maxTime alpha reaches 0.
                alpha = (float)(maxTime - time) / (float) WOBBLE_TIME;
                textAlpha = alpha;
            }
            // Centers the box, at its current animated width, on textX.
            x = (int) (textX - (w / 2));
            bkg.draw(x, y, w, h, alpha);

            titleFont.drawAnchoredText(textX, textY, title, 1, Font.BLACK, textAlpha, 2);
            textFont.drawAnchoredText(textX, textY + titleFont.characterHeight, text, 1, Font.BLACK, textAlpha, 2);
        }
    }
}
