/*
 * Keeps a CharacterIntArray of characters next to a parallel EngineColor array, so that each
 * stored entry has its own color. Each add appends to the inner array first and then writes one
 * color for each appended entry at the shared index. The colors array never grows, so adding more
 * entries than the capacity ends in an IndexOutOfRangeException, at the latest when a color is
 * written.
 */
namespace com.alrania.engine.util
{
    public class ColoredCharacterIntArray
    {
        private CharacterIntArray cia;
        private EngineColor[] colors;
        /// <summary>
        /// Counts the colored entries and is the next color slot to fill. size() returns this
        /// count, not the inner array's count.
        /// </summary>
        public int index;
        public ColoredCharacterIntArray(int capacity)
        {
            cia = new CharacterIntArray(capacity);
            colors = new EngineColor[capacity];
        }

        public ColoredCharacterIntArray(string text)
        {
            cia = new CharacterIntArray(text.Length);
            colors = new EngineColor[text.Length];
            cia.add(text);
            for (int i = 0; i < text.Length; i++)
            {
                // Text given at construction is colored white throughout.
                colors[index++] = font.Font.WHITE;
            }
        }

        public void add(string text, EngineColor color)
        {
            cia.add(text);
            for (int i = 0; i < text.Length; i++)
            {
                colors[index++] = color;
            }
        }

        public void add(int number, EngineColor color)
        {
            // The number of colors to write comes from how far the inner index moved, because
            // CharacterIntArray decides how many entries a number produces. For example, if it
            // moves from 5 to 9, four entries get the color.
            int old = cia.index;
            cia.add(number);
            int newIndex = cia.index;
            for (int i = 0, j = newIndex - old; i < j; i++)
            {
                colors[index++] = color;
            }
        }

        public void add(CharacterIntArray cia, EngineColor color)
        {
            this.cia.add(cia);
            for (int i = 0; i < cia.size(); i++)
            {
                colors[index++] = color;
            }
        }

        /// <summary>
        /// Copies the characters, then copies the source's colors position by position, so each
        /// entry keeps its original color.
        /// </summary>
        public void add(ColoredCharacterIntArray cia)
        {
            this.cia.add(cia.getCharacterIntArray());
            for (int i = 0; i < cia.size(); i++)
            {
                colors[index++] = cia.getColor(i);
            }
        }

        public void reset()
        {
            cia.reset();
            index = 0;
            // Resets every slot up to capacity to white, not only the used ones, so getColor on an
            // unused slot returns white afterwards.
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = font.Font.WHITE;
            }
        }

        public int size()
        {
            return index;
        }

        public int maxSize()
        {
            return cia.maxSize();
        }

        public int get(int pos)
        {
            return cia.get(pos);
        }

        public EngineColor getColor(int pos)
        {
            return colors[pos];
        }

        public void addUnicodeCharacter(int i, EngineColor color)
        {
            cia.addUnicodeCharacter(i);
            colors[index++] = color;
        }

        public CharacterIntArray getCharacterIntArray()
        {
            return cia;
        }
    }
}
