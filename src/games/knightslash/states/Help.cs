/*
 * A modal help popup. Once show() activates it, draw() dims the screen with the faded square and
 * draws a panel with a title and two lines of hints. update() closes it on a fresh press of input
 * 14. While it is inactive, draw returns at once.
 */
using com.alrania.engine;
using com.alrania.engine.windowsystem;
using com.alrania.engine.util;
using com.alrania.engine.font;
using com.alrania.engine.input;
namespace com.alrania.games.knightslash.states
{
    public class Help
    {
        private NinePatchBackground bkg;
        int width;
        bool active = false;
        private FadedSquare fadedSquare;
        private Font font, titleFont;
        private int height;
        /// <summary>
        /// The &lt;r,g,b&gt; tags color the text that follows them, so each hint starts with a
        /// highlighted phrase and continues in white.
        /// </summary>
        private ColorFormatedText row1 = new ColorFormatedText("<255,255,0>Long Press<255,255,255> to Jump High!");
        private ColorFormatedText row2 = new ColorFormatedText("<255,255,0>Double Tap<255,255,255> to Sword Slash!");
        public Help(Engine engine, FadedSquare fadedSquare, Font titleFont, Font font)
        {
            this.titleFont = titleFont;
            this.font = font;
            this.fadedSquare = fadedSquare;
            bkg = new NinePatchBackground(engine.imageCollection.getImage("popup_9p.png"), "", 1);
            width = 500;
            height = 200;            
        }

        public void draw()
        {
            if (!active)
            {
                return;
            }
            // The faded square is drawn first so that the panel appears on top of it.
            fadedSquare.draw();
            // With x = 400 and a width of 500, the panel runs from 150 to 650, centered on x.
            int x = 400;
            int y = 60;
            bkg.draw(x - width / 2, y, 4, width, height, 0.75f);
            titleFont.drawAnchoredText(x, y + 20, "Help", 1, Font.BLACK, Font.WHITE, 1, 2);
            // The two hint lines are drawn at y+100 and y+130, under the title at y+20.
            font.drawAnchoredText(x, y + 80 + 20, row1.getColoredText(), 1, Font.BLACK, 1, 2);
            font.drawAnchoredText(x, y + 80 + 30 + 20, row2.getColoredText(), 1, Font.BLACK, 1, 2);
        }

        public bool isActive()
        {
            return active;
        }
        public void setActive(bool b)
        {
            active = b;
        }

        public void show()
        {
            setActive(true);
        }
        public void update(WindowInputHelper inputAdapter)
        {
            // isPressedUnrepeated makes a held button close the popup only once. update does not
            // check active itself.
            if (inputAdapter.isPressedUnrepeated(14))
            {
                setActive(false);
            }
        }
    }
}
