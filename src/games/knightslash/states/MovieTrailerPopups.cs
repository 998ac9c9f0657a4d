/*
 * Plays a sequence in which ten captions pop up one after another over a slowly scrolling castle
 * background whose tint drifts between random colours. update drives three timers: a caption
 * counter that fires every 300 frames, a fade clock that picks a new target tint every 60 frames,
 * and a background offset that grows by 1 per frame. draw reads the tint and the offset, tiles the
 * background, lays the fade image over it and draws the popup last so it stays on top. init fills
 * the captions, so it must run before the first caption is due.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.input;
using com.alrania.engine.statehandling;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.knightslash.popup;

namespace com.alrania.games.knightslash.states
{
    public class MovieTrailerPopups : State
    {
        /// <summary>
        /// Length of one tint fade in frames; newFade is called each time fadeTime reaches this
        /// value.
        /// </summary>
        private const int FADE_TIME = 60;

        private ColorFormatedText[] titleText = new ColorFormatedText[10];

        private SingelRowPopup popup;
        private int counter;
        private int index;

        private V2 pos = new V2();
        private V2 backgroundPosition = new V2();
        private Image2D backgroundImage;
        private Image2D backgroundFadeImage;
        private V3 rgb = new V3();
        private V3 fromRgb = new V3();
        private V3 deltaRgb = new V3();
        private InterpolationType interpolation;
        private int fadeTime;

        public MovieTrailerPopups(SlashGame slashGame, Engine engine, Font largeFont, Font smallFont,
            InterpolationType interpolation)
        {
            backgroundImage = engine.imageCollection.getImage("bkg_castle_half.png");
            backgroundFadeImage = engine.imageCollection.getImage("bkg_fade.png");

            Image2D nineImage = engine.imageCollection.getImage("singlerowpopup_9p.png");
            popup = new SingelRowPopup(new NinePatchBackground(nineImage, "", 1),
                    largeFont, engine.interpolationCollection);
            this.interpolation = interpolation;

            // Make sure we have plenty of keys, lives and coins
            slashGame.setLives(99);
            slashGame.setKeys(12);
            slashGame.setCoins(1370);
        }

        public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
        {
            counter++;
            // A new caption every 300 frames, until the tenth caption, "NOW!", has been shown.
            if (counter == 300 && index < titleText.Length)
            {
                popup.set(titleText[index].getColoredText(), 400, 100, 60);
                counter = 0;
                index++;
            }
            popup.update();
            fadeTime++;
            if (fadeTime == FADE_TIME)
            {
                newFade();
            }
            // Blends from the start tint toward the target by the interpolation's multiplier.
            // Until the first newFade at frame 60, fromRgb and deltaRgb are still zero, so rgb
            // stays at 0, 0, 0 for those frames.
            float a = interpolation.getMultiplier(fadeTime, FADE_TIME);
            rgb.x = deltaRgb.x * a + fromRgb.x;
            rgb.y = deltaRgb.y * a + fromRgb.y;
            rgb.z = deltaRgb.z * a + fromRgb.z;
            backgroundPosition.x += 1;
        }

        private void newFade()
        {
            fadeTime = 0;
            fromRgb.init(rgb);
            // Each channel's target is 0.3 plus a random share of 0.7, so with random() between 0
            // and 1 it lies between 0.3 and 1.0. The delta is stored relative to the current tint,
            // so each blend starts where the last one ended and colours never jump.
            deltaRgb.x = 0.3f + (float)StaticHolder.math.random() * 0.7f - fromRgb.x;
            deltaRgb.y = 0.3f + (float)StaticHolder.math.random() * 0.7f - fromRgb.y;
            deltaRgb.z = 0.3f + (float)StaticHolder.math.random() * 0.7f - fromRgb.z;
        }

        public void init(Engine engine, StateResult result)
        {
            titleText[0] = new ColorFormatedText("A FUTURE PRINCE");
            titleText[1] = new ColorFormatedText("A CUTE BUG");
            titleText[2] = new ColorFormatedText("A HAIRY SPIDER");
            titleText[3] = new ColorFormatedText("A HOLE");
            titleText[4] = new ColorFormatedText("THEY ARE ALL");
            titleText[5] = new ColorFormatedText("A THREAT");
            titleText[6] = new ColorFormatedText("TO YOUR QUEST");
            titleText[7] = new ColorFormatedText("SLAY THE DRAGON!");
            titleText[8] = new ColorFormatedText("CLAIM THE CROWN!");
            titleText[9] = new ColorFormatedText("NOW!");
        }

        public void draw(Engine engine)
        {
            // The offset wraps every 800 frames and is then halved, so the tiles move left at half
            // a unit per update. Example: x of 1000 gives 200, then 100, which puts the three
            // columns at -100, 300 and 700.
            pos.init(backgroundPosition);
            pos.x %= 800;
            pos.x /= 2;
            backgroundImage.draw(-pos.x, 0, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            backgroundImage.draw(-pos.x + 400, 0, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            backgroundImage.draw(-pos.x + 800, 0, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            backgroundImage.draw(-pos.x, 240, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            backgroundImage.draw(-pos.x + 400, 240, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            backgroundImage.draw(-pos.x + 800, 240, -backgroundImage.getWidth() / 2, -backgroundImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
            // Drawn after all six tiles so it lies over them, and before the popup so the caption
            // stays on top.
            backgroundFadeImage.draw(0, 0, -backgroundFadeImage.getWidth() / 2, -backgroundFadeImage.getHeight() / 2, 0, 1, 1,
                1, 1, 1, 0.01f, 1, 1, 1, false);
            popup.draw();
        }

        public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex)
        {
        }
    }
}
