/*
 * Draws monospaced bitmap text by copying character cells out of one font image. convertCharacter
 * maps each character code to a source cell. It uses a fixed two-row strip of 58 cells, or, after
 * setBitmapCharacterAttributes, a grid numbered from code 32. The cell is then drawn through draw,
 * which applies the rotation set by setRotation. The drawText overloads draw shadows by repeating
 * the text at growing diagonal offsets before the main pass, and the drawLineBreakText overloads
 * wrap words through getWord and drawWord. Calls on one instance must not overlap, since chrn and
 * pos are reused scratch state.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.engine.font
{
	public class Font
	{

		/// <summary>
		/// Old layout: the image holds two rows of 58 cells, so the constructor sets the cell width
		/// to image width / 58 and the cell height to image height / 2.
		/// </summary>
		private const int NUMBER_OF_CHARACTERS_PER_ROW = 58;
		private const int NUMBER_OF_CHARACTERS = 116;
		/// <summary>
		/// Anchor values for drawAnchoredText; any other value makes it draw nothing.
		/// </summary>
		public const int LEFT = 0;
		public const int RIGHT = 1;
		public const int CENTERED = 2;
		public string fontName;
		/// <summary>
		/// characterWidth and characterHeight size the source cell in the image. drawWidth and
		/// drawHeight are the screen advance per character and per row. The two pairs are equal
		/// until setBitmapCharacterAttributes sets them apart.
		/// </summary>
		public int characterWidth;
		public int characterHeight;
		private Image2D fontImage;
		/// <summary>
		/// Rotation code read by draw: 0 draws upright, 1 and 3 turn each glyph by 90 and -90
		/// degrees, and any other value draws nothing.
		/// </summary>
		private int rotation;
		private int screenWidth;
		private int screenHeight;
		public int drawWidth;
		public int drawHeight;
		/// <summary>
		/// Scratch output of convertCharacter, overwritten for every character.
		/// </summary>
		private CharacterSourcePos chrn = new CharacterSourcePos();
		/// <summary>
		/// Scratch output of drawWord (end x, y, text index and column), read back right away by
		/// drawLineBreakText.
		/// </summary>
		private FontWriteProperties pos = new FontWriteProperties();
		private int charactersPerRow;
		private int charactersPerCol;
		/// <summary>
		/// When true, convertCharacter uses the grid given to setBitmapCharacterAttributes instead
		/// of the two-row strip.
		/// </summary>
		private bool newTypeOfFont;

		public static EngineColor ORANGE = new EngineColor(248f / 256.0f, 160f / 256.0f, 40f / 256.0f);
		public static EngineColor BLACK = new EngineColor(0, 0, 0);
		public static EngineColor GREEN = new EngineColor(0, 80f / 256.0f, 0);
		public static EngineColor WHITE = new EngineColor(1, 1, 1);
		public static EngineColor YELLOW = new EngineColor(0x40f / 256.0f, 1, 0);
		public static EngineColor RED = new EngineColor(1, 0, 0);
		public static EngineColor LIGHT_RED = new EngineColor(0.8f, 0f, 0f);
		public static EngineColor BLUE = new EngineColor(0, 0, 0x80f / 256.0f);
		public static EngineColor LIGHT_BLUE = new EngineColor(0.8f, 0.8f, 1);
		public static EngineColor LIGHT_GRAY = new EngineColor(0.8f, 0.8f, 0.8f);
		public static EngineColor DARK_GRAY = new EngineColor(0.2f, 0.2f, 0.2f);
		public static EngineColor DARK_RED = new EngineColor(0.5f, 0, 0);
		public static EngineColor DARK_BLUE = new EngineColor(0, 0, 0.5f);


		public Font(Image2D fontImage, string fontName)
		{
			this.fontImage = fontImage;
			// Integer division drops leftover pixels; for example, a 928 by 32 image gives 16 by
			// 16 cells.
			this.characterWidth = fontImage.getWidth() / Font.NUMBER_OF_CHARACTERS_PER_ROW;
			this.characterHeight = fontImage.getHeight() / 2;
			this.drawWidth = this.characterWidth;
			this.drawHeight = this.characterHeight;
			this.fontName = fontName;
		}

		/// <summary>
		/// Switches to a grid layout with charactersPerRow columns and charactersPerCol rows. Cell
		/// size is recomputed from the image, while drawWidth and drawHeight set the on-screen
		/// spacing on their own. A zero count would divide by zero.
		/// </summary>
		public void setBitmapCharacterAttributes(int charactersPerRow, int charactersPerCol, int drawWidth, int drawHeight)
		{
			this.charactersPerRow = charactersPerRow;
			this.charactersPerCol = charactersPerCol;
			this.drawWidth = drawWidth;
			this.drawHeight = drawHeight;
			this.newTypeOfFont = true;
			this.characterWidth = fontImage.getWidth() / charactersPerRow;
			this.characterHeight = fontImage.getHeight() / charactersPerCol;
		}
		/// <summary>
		/// screenWidth and screenHeight are read only for rotations 1 and 3, where they mirror
		/// coordinates.
		/// </summary>
		public void setRotation(int rotation, int screenWidth, int screenHeight)
		{
			this.rotation = rotation;
			this.screenWidth = screenWidth;
			this.screenHeight = screenHeight;
		}


		public void drawCharacter(int x, int y, int characterNumber, int shadowOffset)
		{
			this.drawCharacter(x, y, characterNumber, shadowOffset, Font.BLACK, Font.WHITE, 1F);
		}

		public void drawCharacter(int x, int y, int characterNumber, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha)
		{
			// Space (32) is converted but then skipped, so it draws nothing; callers still advance
			// x for it.
			this.convertCharacter(characterNumber, this.chrn);
			if (characterNumber == 32)
			{
				return;
			}
			// Shadow copies are stacked at offsets 1 to shadowOffset, then the text goes on top at
			// (x, y). For example, offset 2 draws shadows at (x+1, y+1) and (x+2, y+2). An offset
			// of 0 or less draws no shadow, and 5.0 is the z passed for every glyph.
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.draw(x + a, y + a, 5.0F, this.chrn.x, this.chrn.y, this.characterWidth, this.characterHeight, shadowColor.r, shadowColor.g, shadowColor.b, alpha);
			}
			this.draw(x, y, 5.0F, this.chrn.x, this.chrn.y, this.characterWidth, this.characterHeight, textColor.r, textColor.g, textColor.b, alpha);
		}

		public void drawText(int x, int y, string text, int shadowOffset)
		{
			// Each shadow layer is a full wrapping pass; a width of 10000 columns leaves in
			// practice only explicit newlines to break lines.
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.drawLineBreakText(x + a, y + a, text, Font.BLACK, 10000, 1f);
			}
			this.drawLineBreakText(x, y, text, Font.WHITE, 10000, 1f);
		}

		public void drawText(int x, int y, string text, int shadowOffset, float alpha)
		{
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.drawLineBreakText(x + a, y + a, text, Font.BLACK, 10000, alpha);
			}
			this.drawLineBreakText(x, y, text, Font.WHITE, 10000, alpha);
		}

		/// <summary>
		/// Shadow passes use the plain codes in the single shadowColor; the last pass uses each
		/// character's own color.
		/// </summary>
		public void drawText(int x, int y, ColoredCharacterIntArray text, int shadowOffset, int width, bool bold, float a, EngineColor shadowColor)
		{
			for (int b = 1; b <= shadowOffset; b++)
			{
				this.drawLineBreakText(x + b, y + b, text.getCharacterIntArray(), shadowColor, width, a);
			}
			this.drawLineBreakText(x, y, text, width, a);
		}

		public void drawText(int x, int y, CharacterIntArray text, int shadowOffset, int width, bool bold, float a, EngineColor color, EngineColor shadowColor)
		{
			for (int b = 1; b <= shadowOffset; b++)
			{
				this.drawLineBreakText(x + b, y + b, text, shadowColor, width, a);
				// Bold draws each layer a second time, one pixel to the right.
				if (bold)
				{
					this.drawLineBreakText(x + b + 1, y + b, text, shadowColor, width, a);
				}
			}
			this.drawLineBreakText(x, y, text, color, width, a);
			if (bold)
			{
				this.drawLineBreakText(x + 1, y, text, color, width, a);
			}
		}


		public void drawText(int x, int y, string text, int shadowOffset, int width, bool bold, float a, EngineColor color, EngineColor shadowColor)
		{
			for (int b = 1; b <= shadowOffset; b++)
			{
				this.drawLineBreakText(x + b, y + b, text, shadowColor, width, a);
				if (bold)
				{
					this.drawLineBreakText(x + b + 1, y + b, text, shadowColor, width, a);
				}
			}
			this.drawLineBreakText(x, y, text, color, width, a);
			if (bold)
			{
				this.drawLineBreakText(x + 1, y, text, color, width, a);
			}
		}

		public void drawText(int x, int y, string text, int shadowOffset, EngineColor shadowColor, EngineColor textColor)
		{
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.drawLineBreakText(x + a, y + a, text, shadowColor, 10000, 1f);
			}
			this.drawLineBreakText(x, y, text, textColor, 10000, 1f);
		}

		public void drawText(int x, int y, string text, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha)
		{
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.drawLineBreakText(x + a, y + a, text, shadowColor, 10000, alpha);
			}
			this.drawLineBreakText(x, y, text, textColor, 10000, alpha);
		}

		public void drawText(int x, int y, ColoredCharacterIntArray text, int shadowOffset, int width, float alpha, EngineColor shadowColor)
		{
			for (int a = 1; a <= shadowOffset; a++)
			{
				this.drawLineBreakText(x + a, y + a, text.getCharacterIntArray(), shadowColor, width, alpha);
			}
			this.drawLineBreakText(x, y, text, width, alpha);
		}

		/// <summary>
		/// Greedy word wrap where width counts characters, not pixels, and d is the current column.
		/// Each word from getWord, with its trailing space or newline, stays on this row if d plus
		/// its length fits; otherwise drawing moves to x = a one drawHeight lower and d resets to
		/// 0. Example "ab cd" with width 4: "ab " fits (d=3), "cd" needs 5 &gt; 4 so it wraps, then
		/// getWord returns -1 and the loop ends. Words longer than width are never split.
		/// </summary>
		public void drawLineBreakText(int x, int y, string text, EngineColor color, int width, float alpha)
		{
			int a = x;
			bool b = false;
			int c = 0;
			int d = 0;
			while (!b)
			{
				int e = this.getWord(text, c);
				if (e != -1)
				{
					if (d + e <= width)
					{
						// drawWord reports where it stopped through pos; copying that back keeps
						// x, y, c and d in step, including any newline met inside the word.
						this.drawWord(x, y, text, c, c + e, color.r, color.g, color.b, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
					else
					{
						x = a;
						y += this.drawHeight;
						d = 0;
						this.drawWord(x, y, text, c, c + e, color.r, color.g, color.b, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
				}
				else
				{
					b = true;
				}
			}
		}

		/// <summary>
		/// Same wrapping as the string overload, with each glyph taking its own color from text.
		/// </summary>
		public void drawLineBreakText(int x, int y, ColoredCharacterIntArray text, int width, float alpha)
		{
			int a = x;
			bool b = false;
			int c = 0;
			int d = 0;
			while (!b)
			{
				int e = this.getWord(text, c);
				if (e != -1)
				{
					if (d + e <= width)
					{
						this.drawWord(x, y, text, c, c + e, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
					else
					{
						x = a;
						y += this.drawHeight;
						d = 0;
						this.drawWord(x, y, text, c, c + e, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
				}
				else
				{
					b = true;
				}
			}
		}

		/// <summary>
		/// Same wrapping as the string overload, over an array of character codes.
		/// </summary>
		public void drawLineBreakText(int x, int y, CharacterIntArray text, EngineColor color, int width, float alpha)
		{
			int a = x;
			bool b = false;
			int c = 0;
			int d = 0;
			while (!b)
			{
				int e = this.getWord(text, c);
				if (e != -1)
				{
					if (d + e <= width)
					{
						this.drawWord(x, y, text, c, c + e, color.r, color.g, color.b, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
					else
					{
						x = a;
						y += this.drawHeight;
						d = 0;
						this.drawWord(x, y, text, c, c + e, color.r, color.g, color.b, this.pos, a, d, alpha);
						c = this.pos.textIndex;
						d = this.pos.rowPosition;
						x = this.pos.x;
						y = this.pos.y;
					}
				}
				else
				{
					b = true;
				}
			}
		}

		/// <summary>
		/// Offsets assume one line of drawWidth-wide characters. With drawWidth 8 and 5 characters,
		/// RIGHT starts at x-40 so the text ends at x, and CENTERED starts at x-20. The product is
		/// taken before halving, so an odd product rounds toward zero.
		/// </summary>
		public void drawAnchoredText(int x, int y, string text, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha, int anchor)
		{
			if (anchor == Font.RIGHT)
			{
				this.drawText(x - this.drawWidth * text.Length, y, text, shadowOffset, shadowColor, textColor, alpha);
			}
			else if (anchor == Font.LEFT)
			{
				this.drawText(x, y, text, shadowOffset, shadowColor, textColor, alpha);
			}
			else if (anchor == Font.CENTERED)
			{
				this.drawText(x - this.drawWidth * text.Length / 2, y, text, shadowOffset, shadowColor, textColor, alpha);
			}
		}

		public void drawAnchoredText(int x, int y, CharacterIntArray characterIntArray, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha, int anchor)
		{
			if (anchor == Font.RIGHT)
			{
				this.drawText(x - this.drawWidth * characterIntArray.size(), y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
			}
			else if (anchor == Font.LEFT)
			{
				this.drawText(x, y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
			}
			else if (anchor == Font.CENTERED)
			{
				this.drawText(x - this.drawWidth * characterIntArray.size() / 2, y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
			}
		}

		public void drawAnchoredText(int x, int y, ColoredCharacterIntArray characterIntArray, int shadowOffset, EngineColor shadowColor, float alpha, int anchor)
		{
			if (anchor == Font.RIGHT)
			{
				this.drawText(x - this.drawWidth * characterIntArray.size(), y, characterIntArray, shadowOffset, shadowColor, alpha);
			}
			else if (anchor == Font.LEFT)
			{
				this.drawText(x, y, characterIntArray, shadowOffset, shadowColor, alpha);
			}
			else if (anchor == Font.CENTERED)
			{
				this.drawText(x - this.drawWidth * characterIntArray.size() / 2, y, characterIntArray, shadowOffset, shadowColor, alpha);
			}
		}

		/// <summary>
		/// Draws without wrapping: code 10 returns to column a one drawHeight lower, and every
		/// other code advances one drawWidth.
		/// </summary>
		public void drawText(int x, int y, CharacterIntArray characterIntArray, int shadofOffset, EngineColor shadowColor, EngineColor textColor, float alpha)
		{
			int a = x;
			int b = y;
			// The first pass draws shadows with their text. The second redraws all text with no
			// shadow, so a later character's shadow never covers an earlier glyph.
			if (shadofOffset > 0)
			{
				for (int c = 0; c < characterIntArray.size(); c++)
				{
					if (characterIntArray.get(c) == 10)
					{
						y += this.drawHeight;
						x = a;
					}
					else
					{
						this.drawCharacter(x, y, characterIntArray.get(c), shadofOffset, shadowColor, textColor, alpha);
						x += this.drawWidth;
					}
				}
			}
			x = a;
			y = b;
			for (int d = 0; d < characterIntArray.size(); d++)
			{
				if (characterIntArray.get(d) == 10)
				{
					y += this.drawHeight;
					x = a;
				}
				else
				{
					this.drawCharacter(x, y, characterIntArray.get(d), 0, shadowColor, textColor, alpha);
					x += this.drawWidth;
				}
			}
		}

		/// <summary>
		/// Same two passes as the CharacterIntArray overload, each glyph in its own color from
		/// getColor.
		/// </summary>
		public void drawText(int x, int y, ColoredCharacterIntArray characterIntArray, int shadofOffset, EngineColor shadowColor, float alpha)
		{
			int a = x;
			int b = y;
			if (shadofOffset > 0)
			{
				for (int c = 0; c < characterIntArray.size(); c++)
				{
					if (characterIntArray.get(c) == 10)
					{
						y += this.drawHeight;
						x = a;
					}
					else
					{
						this.drawCharacter(x, y, characterIntArray.get(c), shadofOffset, shadowColor, characterIntArray.getColor(c), alpha);
						x += this.drawWidth;
					}
				}
			}
			x = a;
			y = b;
			for (int d = 0; d < characterIntArray.size(); d++)
			{
				if (characterIntArray.get(d) == 10)
				{
					y += this.drawHeight;
					x = a;
				}
				else
				{
					this.drawCharacter(x, y, characterIntArray.get(d), 0, shadowColor, characterIntArray.getColor(d), alpha);
					x += this.drawWidth;
				}
			}
		}

		/// <summary>
		/// Defaults are a black shadow and white text; the next overload also uses alpha 1F for
		/// full opacity.
		/// </summary>
		public void drawText(int x, int y, CharacterIntArray characterIntArray, int shadofOffset, float alpha)
		{
			this.drawText(x, y, characterIntArray, shadofOffset, Font.BLACK, Font.WHITE, alpha);
		}

		public void drawText(int x, int y, CharacterIntArray characterIntArray, int shadofOffset)
		{
			this.drawText(x, y, characterIntArray, shadofOffset, Font.BLACK, Font.WHITE, 1F);
		}

		public void drawText(int x, int y, ColoredCharacterIntArray characterIntArray, int shadofOffset)
		{
			this.drawText(x, y, characterIntArray, shadofOffset, Font.BLACK, 1F);
		}

		/// <summary>
		/// Draws text from start up to but not including end, beginning at (x, y), with ii as the
		/// column count. A space advances one cell, a newline goes back to origX one row lower with
		/// ii at 0, and any other code draws its cell. The end state goes out through pos rather
		/// than a return value.
		/// </summary>
		private void drawWord(int x, int y, string text, int start, int end, float r, float g, float b, FontWriteProperties pos, int origX, int ii, float alpha)
		{
			int a = start;
			for (; a < end; a++)
			{
				int c = StaticHolder.stringFunctions.characterAt(text, a);
				this.convertCharacter(c, this.chrn);
				if (c == 32)
				{
					x += this.drawWidth;
					ii++;
				}
				else if (c == 10)
				{
					y += this.drawHeight;
					x = origX;
					ii = 0;
				}
				else
				{
					this.draw(x, y, 5.0F, this.chrn.x, this.chrn.y, this.characterWidth, this.characterHeight, r, g, b, alpha);
					x += this.drawWidth;
					ii++;
				}
			}
			pos.x = x;
			pos.y = y;
			pos.textIndex = a;
			pos.rowPosition = ii;
		}

		private void drawWord(int x, int y, ColoredCharacterIntArray text, int start, int end, FontWriteProperties pos, int origX, int ii, float alpha)
		{
			int a = start;
			for (; a < end; a++)
			{
				int b = text.get(a);
				this.convertCharacter(b, this.chrn);
				if (b == 32)
				{
					x += this.drawWidth;
					ii++;
				}
				else if (b == 10)
				{
					y += this.drawHeight;
					x = origX;
					ii = 0;
				}
				else
				{
					this.draw(x, y, 5.0F, this.chrn.x, this.chrn.y, this.characterWidth, this.characterHeight, text.getColor(a).r, text.getColor(a).g, text.getColor(a).b, alpha);
					x += this.drawWidth;
					ii++;
				}
			}
			pos.x = x;
			pos.y = y;
			pos.textIndex = a;
			pos.rowPosition = ii;
		}

		private void drawWord(int x, int y, CharacterIntArray text, int start, int end, float r, float g, float b, FontWriteProperties pos, int origX, int ii, float alpha)
		{
			int a = start;
			for (; a < end; a++)
			{
				int c = text.get(a);
				this.convertCharacter(c, this.chrn);
				if (c == 32)
				{
					x += this.drawWidth;
					ii++;
				}
				else if (c == 10)
				{
					y += this.drawHeight;
					x = origX;
					ii = 0;
				}
				else
				{
					this.draw(x, y, 5.0F, this.chrn.x, this.chrn.y, this.characterWidth, this.characterHeight, r, g, b, alpha);
					x += this.drawWidth;
					ii++;
				}
			}
			pos.x = x;
			pos.y = y;
			pos.textIndex = a;
			pos.rowPosition = ii;
		}

		/// <summary>
		/// Returns the length of the next word from start, counting the space or newline that ends
		/// it. So "ab cd" from 0 gives 3, and a space at start gives 1. A word running to the end
		/// has no terminator and is counted alone, and -1 (start at or past the end) stops
		/// drawLineBreakText.
		/// </summary>
		private int getWord(string text, int start)
		{
			if (start >= text.Length)
			{
				return -1;
			}
			int a = 0;
			for (int b = start; b < text.Length; b++)
			{
				int c = StaticHolder.stringFunctions.characterAt(text, b);
				if (c != 32 && c != 10)
				{
					a++;
				}
				else
				{
					return a + 1;
				}
			}
			if (a == 0)
			{
				return -1;
			}
			return a;
		}

		private int getWord(ColoredCharacterIntArray text, int start)
		{
			if (start >= text.size())
			{
				return -1;
			}
			int a = 0;
			for (int b = start; b < text.size(); b++)
			{
				int c = text.get(b);
				if (c != 32 && c != 10)
				{
					a++;
				}
				else
				{
					return a + 1;
				}
			}
			if (a == 0)
			{
				return -1;
			}
			return a;
		}

		private int getWord(CharacterIntArray text, int start)
		{
			if (start >= text.size())
			{
				return -1;
			}
			int a = 0;
			for (int b = start; b < text.size(); b++)
			{
				int c = text.get(b);
				if (c != 32 && c != 10)
				{
					a++;
				}
				else
				{
					return a + 1;
				}
			}
			if (a == 0)
			{
				return -1;
			}
			return a;
		}

		/// <summary>
		/// Grid example with 16 columns: 'A' (65) is index 33, so row 2, column 1, and the cell is
		/// at (characterWidth, 2*characterHeight).
		/// </summary>
		private void convertCharacter(int characterX, CharacterSourcePos characterSourcePos)
		{
			if (this.newTypeOfFont == true)
			{
				int y = (characterX - 32) / this.charactersPerRow;
				int x = (characterX - 32) % this.charactersPerRow;
				characterSourcePos.x = x * this.characterWidth;
				characterSourcePos.y = y * this.characterHeight;
				return;
			}
			// Old layout: codes 91 to 148 fill the second row from column 0 and codes 33 to 90 the
			// first row, 58 codes each.
			if (characterX >= 91 && characterX <= 148)
			{
				characterX -= 91;
				characterX *= this.characterWidth;
				characterSourcePos.x = characterX;
				characterSourcePos.y = this.characterHeight;
				return;
			}
			characterSourcePos.y = 0;
			if (characterX > 32 && characterX < 149)
			{
				characterX -= 33;
				characterX *= this.characterWidth;
				characterSourcePos.x = characterX;
				return;
			}
			// Codes 32 and below and 149 and above fall back to column 31 of the first row.
			characterSourcePos.x = 31 * this.characterWidth;
		}

		/// <summary>
		/// Monospaced width: every character, newlines included, counts as one drawWidth.
		/// </summary>
		public int getWidth(string label)
		{
			return drawWidth * label.Length;
		}
		/// <summary>
		/// Always one row high, whatever the label holds.
		/// </summary>
		public int getHeight(string label)
		{
			return drawHeight;
		}
		public int getWidth(CharacterIntArray characterIntArray)
		{
			return drawWidth * characterIntArray.size();
		}

		/// <summary>
		/// Rotation 1 maps (x, y) to (screenWidth - y, x) at 90 degrees; for example, (10, 20) on a
		/// 480-wide screen becomes (460, 10). Rotation 3 maps it to (y, screenHeight - x) at -90
		/// degrees.
		/// </summary>
		private void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a)
		{
			if (this.rotation == 0)
			{
				this.fontImage.draw(x, y, z, sourceX, sourceY, sourceWidth, sourceHeight, r, g, b, a);
			}
			else if (this.rotation == 1)
			{
				this.fontImage.draw((float)this.screenWidth - y, x, z, sourceX, sourceY, sourceWidth, sourceHeight, r, g, b, a, 90f);
			}
			else if (this.rotation == 3)
			{
				this.fontImage.draw(y, (float)this.screenHeight - x, z, sourceX, sourceY, sourceWidth, sourceHeight, r, g, b, a, -90f);
			}
		}

	}

}
