using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
	/// <summary>
	/// Holds an array of integers, each value represents a character.<br>This array can be used to display texts with one single method call (Font.drawText()).</br>
	/// </summary>
	public class CharacterIntArray
	{
		// the main array, holding all character values
		private int[] textCharacters;
		
		// a temporary array, used to split numbers in their single digits in CharacterIntArray.add(int).
		private int[] tmpCharacters;
		
		/// <summary>
		/// The current size of the array. <br>
		/// This is the index to insert the next character<br>
		/// You may use this to shrink the array to a certain size.
		/// </summary>
		public int index;
		
		/// <summary>
		/// Must this create thousand separations (like 500,000) when calling add(number)?
		/// </summary>
		private bool thousandSeparation;
		
		/// <param name='capacity'>
		/// The number of characters that should be the maximum size for this array
		/// </param>
		public CharacterIntArray (int capacity)
		{
			textCharacters = new int[capacity];

			tmpCharacters = new int[capacity];
		}
		
		/// <param name='capacity'>
		/// The number of characters that should be the maximum size for this array
		/// </param>
		public CharacterIntArray (int capacity, bool thousandSeparation)
		{
			textCharacters = new int[capacity];

			tmpCharacters = new int[capacity];
			
			this.thousandSeparation = thousandSeparation;
		}
		
		/// <param name='text'>
		/// A text to copy.<br/>
		/// The maximum size will be set to the length of the given source character string.
		/// </param>
		public CharacterIntArray (string text)
		{
			textCharacters = new int[text.Length];
			tmpCharacters = new int[text.Length];
			
			add(text);
		}
		
		public CharacterIntArray (string text, int extraCapacity)
		{
			textCharacters = new int[text.Length + extraCapacity];
			tmpCharacters = new int[text.Length + extraCapacity];
			
			add(text);
		}
		
		/// <summary>
		/// Adds the characters of another array to the end of this array.
		/// </summary>
		/// <param name='text'>
		/// The array whose characters are added.
		/// </param>
		public void add (CharacterIntArray text)
		{
			// The capacity is not checked here. The caller must make sure the combined size fits.
			for(int i = 0; i < text.size (); i++)
			{
				textCharacters[index++] = text.textCharacters[i];
			}
		}
		
		/// <summary>
		/// Adds a character to the end if this array.
		/// </summary>
		/// <param name='characterNumber'>
		/// A number representing a character value.<br>In most of the cases this is the unicode number of the character.</br>
		/// </param>
		public void addUnicodeCharacter (int characterNumber)
		{
			textCharacters[index++] = characterNumber;
		}
		
		/// <summary>
		/// Add a text to the array.
		/// </summary>
		/// <param name='text'>
		/// The text to add at the end of this array.
		/// </param>
		public void add (string text)
		{
			for(int i = 0; i < text.Length; i++)
			{
				textCharacters[index++] = StaticHolder.stringFunctions.characterAt (text, i);
			}
		}
		
		/// <summary>
		/// Sets whether add(number) creates thousand separations.
		/// </summary>
		/// <param name='thousandSeparation'>
		/// true to separate thousands with a comma.
		/// </param>
		public void setThousandSeparation (bool thousandSeparation)
		{
			this.thousandSeparation = thousandSeparation;
		}
		
		/// <summary>
		/// Appends the decimal digits of number as character codes, where 48 is '0'. Digits are
		/// collected least significant first in tmpCharacters and then written in reverse.
		/// </summary>
		public void add (int number)
		{
			int tmpIndex = 0;
			int tmpNumber = number;
			int tmp;
			
			// The body always runs at least once, so 0 is written as "0".
			while((tmp = tmpNumber / 10) >= 0)
			{
				int val = (tmpNumber - tmp * 10) % 10;
				
				tmpCharacters[tmpIndex] = val;
				
				tmpIndex++;
				
				tmpNumber = tmp;
				
				if (tmpNumber == 0)
				{
					break;
				}
			}
			
			for (int i = 0; i < tmpIndex; i++)
			{
				// A comma goes before a digit when the number of digits still to write is a
				// multiple of 3, except before the first digit. For example, 1234567 becomes
				// "1,234,567".
				if (thousandSeparation && (tmpIndex - i) % 3 == 0 && i != 0)
				{
					textCharacters[index++] = 44; // ,
				}
				textCharacters[index++] = tmpCharacters[tmpIndex-i-1] + 48;
			}
		}
		
		/// <summary>
		/// Resets the index to 0. So the next character added will replace the first one.
		/// </summary>
		public void reset ()
		{
			index = 0;
		}
		
		/// <summary>
		/// The size of this arry (filled characters)
		/// </summary>
		public int size ()
		{
			return index;
		}
		
		public int get (int i)
		{
			return textCharacters[i];
		}
		
		/// <summary>
		/// Produces the raw codes separated by commas, for example "72,105,".
		/// </summary>
		public string asText ()
		{
			string txt = "";
			
			for (int i = 0; i < index; i++)
			{
				txt += textCharacters[i] + ",";
			}
			return txt;
		}
		
		/// <summary>
		/// Pads with maxWidth - cia.size() copies of character. No padding is added when cia is
		/// already that wide. For example, "0", "42" and 5 give "00042".
		/// </summary>
		public void addAndPadBefore (string character, CharacterIntArray cia, int maxWidth)
		{
			for (int i = maxWidth - cia.size(); i >0; i--)
			{
				add(character);
			}
			add (cia);
		}
		
		/// <summary>
		/// The pad count is taken before adding, so padding follows the text. For example, "AB"
		/// with width 4 gives "AB" followed by two pad characters.
		/// </summary>
		public void addAndPadAfter (string character, CharacterIntArray cia, int maxWidth)
		{
			int num = maxWidth - cia.size();
			add (cia);
			for (int i = 0; i < num; i++)
			{
				add (character);
			}
		}
		
		public void addSeveral (int num, string character)
		{
			for (int i = 0; i < num; i++)
			{
				add (character);
			}
		}
		
		/// <returns>
		/// The size of the underlying character array
		/// </returns>
		public int maxSize ()
		{
			return textCharacters.Length;
		}
	}
}
