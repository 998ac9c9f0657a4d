/*
 * Runs a three-row menu for sound effects volume, music volume and Back, with each volume on a 0
 * to 5 scale. The constructor reads saved levels and applies them as fractions of 5. activate
 * stores the window to return to and resets the cursor. Each frame, update moves the cursor,
 * changes and applies volumes, and on leaving saves both levels, shows the return window and
 * returns true. draw renders the labels, flashing the selected row, and a five-cell bar for each
 * volume.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;

namespace com.alrania.games.beaststg
{
    public class VolumeConfigScreen
    {
        private Font font;
        /// <summary>
        /// The cursor row is kept between 0 and 2: 0 is sound effects, 1 is music and 2 is Back.
        /// </summary>
        private int currentRow;
        public bool active;
        private SoundAdapter testSound;
        /// <summary>
        /// A level of 3 is used when nothing has been saved yet.
        /// </summary>
        private int sfxVol = 3;
        private int musicVol = 3;
        private Flash selectColor = new Flash(1f, 0f, 1f);
        /// <summary>
        /// This buffer is reused for both five-cell bars and is reset before each one.
        /// </summary>
        private CharacterIntArray cia = new CharacterIntArray(10);
        private WindowComponent returnWindow;

        public VolumeConfigScreen(Font font, SoundAdapter testSound)
        {
            this.font = font;
            this.testSound = testSound;
            String testsfxVol = StaticHolder.resources.loadString("sfxVolume");
            String testmusicVol = StaticHolder.resources.loadString("musicVolume");
            // A null or empty saved string keeps the default of 3. Otherwise the stored number is
            // parsed.
            if (testsfxVol != null && !"".Equals(testsfxVol))
                sfxVol = StaticHolder.resources.parseIntFromString(testsfxVol);
            if (testmusicVol != null && !"".Equals(testmusicVol))
                musicVol = StaticHolder.resources.parseIntFromString(testmusicVol);
            // The first argument picks sound effects when true and music when false. A level of 3
            // is applied as 0.6.
            StaticHolder.resources.setVolume(true, (float)sfxVol / 5f);
            StaticHolder.resources.setVolume(false, (float)musicVol / 5f);
        }

        public bool update(WindowInputHelper input, Engine engine)
        {
            // Input 1 moves the cursor down and input 0 moves it up, clamped at the ends rather
            // than wrapping.
            if (input.isPressedUnrepeated(1))
            {
                currentRow++;
                if (currentRow > 2)
                    currentRow = 2;
            }
            if (input.isPressedUnrepeated(0))
            {
                currentRow--;
                if (currentRow < 0)
                    currentRow = 0;
            }

            // Input 2 lowers and input 3 raises the volume on the current row, clamped to 0 to 5,
            // and the new value is applied at once. Only the sound effects row plays the test
            // sound, so the new level can be heard. On row 2 these inputs do nothing.
            if (input.isPressedUnrepeated(2))
            {
                if (currentRow == 0)
                {
                    sfxVol--;
                    if (sfxVol < 0)
                        sfxVol = 0;
                    StaticHolder.resources.setVolume(true, (float)sfxVol / 5f);
                    testSound.play(1, false);
                }
                else if (currentRow == 1)
                {
                    musicVol--;
                    if (musicVol < 0)
                        musicVol = 0;
                    StaticHolder.resources.setVolume(false, (float)musicVol / 5f);
                }
            }
            if (input.isPressedUnrepeated(3))
            {
                if (currentRow == 0)
                {
                    sfxVol++;
                    if (sfxVol > 5)
                        sfxVol = 5;
                    StaticHolder.resources.setVolume(true, (float)sfxVol / 5f);
                    testSound.play(1, false);
                }
                else if (currentRow == 1)
                {
                    musicVol++;
                    if (musicVol > 5)
                        musicVol = 5;
                    StaticHolder.resources.setVolume(false, (float)musicVol / 5f);
                }
            }

            // Input 4 only leaves the menu when Back is selected, while input 5 leaves from any
            // row. Both paths save the levels first, as strings such as "4" that the constructor
            // parses back.
            if (input.isPressedUnrepeated(4))
            {
                if (currentRow == 2)
                {
                    active = false;
                    StaticHolder.resources.saveString("" + sfxVol, "sfxVolume");
                    StaticHolder.resources.saveString("" + musicVol, "musicVolume");
                    engine.windowCollection.showWindow(returnWindow);
                    return true;
                }
            }
            if (input.isPressedUnrepeated(5))
            {
                active = false;
                StaticHolder.resources.saveString("" + sfxVol, "sfxVolume");
                StaticHolder.resources.saveString("" + musicVol, "musicVolume");
                engine.windowCollection.showWindow(returnWindow);
                return true;
            }
            // The flash only advances on frames where the menu stays open.
            selectColor.update();
            return false;
        }

        public void draw()
        {
            EngineColor color = Font.BLACK;
            if (currentRow == 0)
            {
                color = selectColor.getColor();
            }
            font.drawText(70, 280, "Sfx: ", 3, color, Font.WHITE);
            cia.reset();
            // The first glyph is used for each cell below the level and the second for the rest. A
            // level of 3 gives three of the first followed by two of the second.
            for (int i = 0; i < 5; i++)
            {
                if (sfxVol > i)
                    cia.addUnicodeCharacter('\u0081');
                else
                    cia.addUnicodeCharacter('\u0082');
            }
            font.drawText(110, 280, cia, 0, Font.BLACK, Font.WHITE, 1f);
            color = Font.BLACK;
            if (currentRow == 1)
            {
                color = selectColor.getColor();
            }
            font.drawText(70, 290, "Music: ", 3, color, Font.WHITE);
            cia.reset();
            for (int i = 0; i < 5; i++)
            {
                if (musicVol > i)
                    cia.addUnicodeCharacter('\u0081');
                else
                    cia.addUnicodeCharacter('\u0082');
            }
            font.drawText(110, 290, cia, 0, Font.BLACK, Font.WHITE, 1f);

            color = Font.BLACK;
            if (currentRow == 2)
            {
                color = selectColor.getColor();
            }
            font.drawText(80, 300, "Back", 3, color, Font.WHITE);
        }

        /// <summary>
        /// returnWindow is set only here, so activate must run before update can show it.
        /// </summary>
        public void activate(WindowComponent returnWindow)
        {
            this.returnWindow = returnWindow;
            this.currentRow = 0;
            this.active = true;
        }
    }
}
