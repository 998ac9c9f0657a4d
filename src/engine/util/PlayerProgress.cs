/*
 * Packs score, character and weapon into a digit string with a two-digit checksum and encodes it
 * in base 36. Decoding reverses this and zeroes all three when the checksum does not match.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
	public class PlayerProgress
	{
		public int score;
		public int character;
		public int weapon;
		
		/// <summary>
		/// Example: score 1234, character 2, weapon 3 gives "1"+"2"+"3"+"00001234", and checksum
		/// (1234+2+3)%100 = 39 gives "1230000123439". The leading "1" keeps a character of 0 from
		/// being dropped when the string is parsed as a long. decode's fixed positions assume
		/// one-digit character and weapon values and an eight-digit score.
		/// </summary>
		private string getCode()
		{
			string scoreString = StaticHolder.stringFunctions.numberToXDigitString(score, 8);
			string characterString = "" + character;
			string weaponString = "" + weapon;
			
			string code = "1" + characterString +  weaponString + scoreString;
			
			string checksum = StaticHolder.stringFunctions.numberToXDigitString(checkSum(),2);
			return code + checksum;
		}
		
		private int checkSum()
		{
			return (score + character + weapon) % 100;
		}
		
		private bool isSameChecksum(int checksum)
		{
			return checkSum() == checksum;
		}
		
		/// <summary>
		/// The digit string is parsed as a long before base-36 conversion, so it has to fit in a
		/// long.
		/// </summary>
		public string getEncoded()
		{
			string pin = getCode();
			
			long encrypted = StaticHolder.resources.parseLongFromString(pin);
			
			return StaticHolder.stringFunctions.longToBase36(encrypted);
		}
		

		/// <summary>
		/// Positions follow getCode: index 0 holds the leading 1, index 1 the character, index 2
		/// the weapon, indices 3 to 10 the score, and the last two characters the checksum.
		/// </summary>
		public void decode(string code)
		{
			string decrypted = "" + StaticHolder.stringFunctions.longFromBase36(code);
			

			string characterString = StaticHolder.stringFunctions.getSubstring(1, 2, decrypted);
			string weaponString = StaticHolder.stringFunctions.getSubstring(2, 3, decrypted);
			string scoreString = StaticHolder.stringFunctions.getSubstring(3, 11, decrypted);
			string checkSumString = StaticHolder.stringFunctions.getSubstring(decrypted.Length-2, decrypted);
			
			score = StaticHolder.resources.parseIntFromString(scoreString);
			weapon = StaticHolder.resources.parseIntFromString(weaponString);
			character = StaticHolder.resources.parseIntFromString(characterString);
			
			// On a mismatch all three fields are reset to 0, not left at their parsed values.
			if(!isSameChecksum(StaticHolder.resources.parseIntFromString(checkSumString))) {
				score = 0;
				weapon = 0;
				character = 0;
			}
		}
	}
}
