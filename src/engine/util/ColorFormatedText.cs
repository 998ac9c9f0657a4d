 /*
  * Turns text with inline color tags such as <255,0,0> into a ColoredCharacterIntArray, where each
  * visible character carries the color most recently set. setText walks the string: at a start
  * character it jumps past the matching end character and switches the current color, and
  * otherwise it adds one character in that color. Square brackets replace angle brackets when
  * requested. The color is a field, so it carries over between setText calls.
  */
 using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.font;
namespace com.alrania.engine.util
{
	public class ColorFormatedText
	{
		private ColoredCharacterIntArray cia;
		private CharacterIntArray txt;
		private EngineColor color = Font.WHITE;
		private int START_CHARACTER = '<';
		private int END_CHARACTER = '>';
		
		public ColorFormatedText(string text, int size)
		{
			START_CHARACTER = '<';
			END_CHARACTER = '>';
			create(text, size);
		}
		
		public ColorFormatedText(string text)
		{
			START_CHARACTER = '<';
			END_CHARACTER = '>';
			create(text, text.Length);
		}
		
		public ColorFormatedText(string text, bool useBracketsForColor)
		{
			if (useBracketsForColor)
			{
				START_CHARACTER = '[';
				END_CHARACTER = ']';
			}
			create(text, text.Length);
		}
		
		public ColorFormatedText(ColoredCharacterIntArray cia)
		{
			this.cia = cia;
			txt = new CharacterIntArray(cia.maxSize());
		}
		
		public virtual void setText(string text)
		{
			cia.reset();
			int prev = 0;
			int i = 0;
			while (i < text.Length)
			{
				txt.reset();
				
				// For "<0,255,0>ab", the tag ends at index 8, so prev becomes 9, the color becomes
				// green, and then a and b are added in green.
				if ((prev = isFormatChange(text, i)) > i)
				{
					color = getColorFor(text, i);
					i = prev;
				}
				else
				{
					// prev equals i in this branch.
					txt.addUnicodeCharacter(StaticHolder.stringFunctions.characterAt(text, prev));
					cia.add(txt, color);
					prev++;
					i = prev;
				}
			}
		}
		
		public virtual void create(string text, int size)
		{
			cia = new ColoredCharacterIntArray(size);
			txt = new CharacterIntArray(cia.maxSize());
			setText(text);
		}
		
		private EngineColor getColorFor(string text, int index)
		{
			int end = getNextEnd(text, index + 1);
			string s = StaticHolder.stringFunctions.getSubstring(index + 1, end, text);
			string[] ss = StaticHolder.stringFunctions.split(s, ",");
			// A tag with fewer than three comma-separated parts, such as "<red>", is still
			// skipped, but the color stays unchanged.
			if (ss == null || ss.Length < 3)
			{
				return color;
			}
			
			int r = StaticHolder.resources.parseIntFromString(StaticHolder.stringFunctions.removeWhitespaces(ss[0]));
			int g = StaticHolder.resources.parseIntFromString(StaticHolder.stringFunctions.removeWhitespaces(ss[1]));
			int b = StaticHolder.resources.parseIntFromString(StaticHolder.stringFunctions.removeWhitespaces(ss[2]));
			
			// Each component is divided by 255, so 255,128,0 becomes 1, about 0.502, and 0.
			EngineColor c = new EngineColor(r / 255f, g / 255f, b / 255f);
			return c;
		}
		
		private int isFormatChange(string text, int index)
		{
			if (StaticHolder.stringFunctions.characterAt(text, index) == START_CHARACTER)
			{
				int next = getNextEnd(text, index + 1);
				return next + 1;
			}
			return index;
		}
		
		private int getNextEnd(string text, int index)
		{
			for (int i = index; i < text.Length; i++)
			{
				if (StaticHolder.stringFunctions.characterAt(text, i) == END_CHARACTER)
				{
					return i;
				}
			}
			// When there is no end character, 99999 is returned, which is beyond the end of
			// ordinary text.
			return 99999;
		}
		
		public virtual ColoredCharacterIntArray getColoredText()
		{
			return cia;
		}
	}
}
