/*
 * Backs the engine's string and math adapter interfaces with .NET calls. The string adapter mostly
 * forwards to System.String members and adds base-36 encoding through a digit table. The math
 * adapter takes and returns angles in degrees and converts them to radians around System.Math
 * calls.
 */
namespace GameEngine2D.AdapterImpls
{
	internal class StringFunctionAdapterImpl : com.alrania.engine.adapters.StringFunctionAdapter
	{
		/// <summary>
		/// The table index equals the digit value, so ConvertToBase can only produce digits for
		/// bases up to 36.
		/// </summary>
		private char[] chars = {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
				'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'};

		public int getLastIndexOf(string character, string row)
		{
			return row.LastIndexOf(character);
		}

		public string getSubstring(int startIndex, string row)
		{
			return row.Substring(startIndex);
		}

		public bool contains(string text, string contain)
		{
			return text.Contains(contain);
		}

		public string[] split(string text, string splitter)
		{
			// Only the first character of splitter is used, so the splitter ", " splits on ','
			// alone.
			return text.Split(splitter[0]);
		}

		public int characterAt(string text, int index)
		{	
			// The char is widened to its UTF-16 code, so 'A' yields 65.
			return text[index];
		}
		
		public string numberToXDigitString(int number, int digits)
		{
			// Only widths 2 and 8 are handled, and any other width throws. The custom format pads
			// with zeros but never truncates: 7 with width 2 gives "07", and 123 gives "123".
			if(digits == 2)
			{			
				return number.ToString("00");
			}
			else if(digits == 8)
			{
				return number.ToString("00000000");
			}
			throw new System.ArgumentOutOfRangeException("digits");
		}
		
		public string longToBase36(long value)
		{
			return ConvertToBase(value, 36);
		}
		
		public long longFromBase36(string value)
		{
			throw new System.NotSupportedException();
		}
		
		public string getSubstring(int startIndex, int endIndex, string text)
		{
			// endIndex is exclusive, so (2, 5, "abcdef") gives "cde".
			return text.Substring(startIndex, endIndex - startIndex);
		}
		
		/// <summary>
		/// Builds the digits by repeated division and prepends each remainder. For 100 in base 36,
		/// the remainder 28 gives 'S' and 100/36 leaves 2, so the result is "2S".
		/// </summary>
		public string ConvertToBase(long num, long nbase) 
		{
			long r;
			string newnumber = "";

			while (num >= nbase) 
			{
				r = num % nbase;
				newnumber = chars[(int)r] + newnumber;
				num = num / nbase;
			}

			newnumber = chars[(int)num] + newnumber;

			return newnumber;
		}

		public string removeWhitespaces(string l)
		{
			// Trim removes only leading and trailing whitespace; spaces inside the string stay.
			return l.Trim();
		}
	}

	internal class MathAdapterImpl : com.alrania.engine.adapters.Math
	{
		private System.Random rand = new System.Random();
		
		public float e(float v) 
		{
			return (float)System.Math.Exp(v);
		}
		
		private double getDegreesOfRadians(double radians)
		{
			return 57.29577951308232 * radians;
		}
		
		public float getDegreesOfRadians(float radians)
		{
			return 57.29578f * radians;
		}
		
		private double convertDegreesToRadians(double degrees)
		{
			return degrees * 3.1415926535897931 / 180.0;
		}
		
		public float atan2(float x, float y)
		{
			// The arguments are swapped for System.Math.Atan2(y, x), and the result is in degrees,
			// so atan2(0, 1) gives 90.
			return (float)getDegreesOfRadians(System.Math.Atan2(y, x));
		}
		
		public double getPI()
		{
			return 3.1415926535897931;
		}
		
		public double random()
		{
			return rand.NextDouble();
		}
		
		public float sin(float v)
		{
			// The input is in degrees, so sin(90) gives 1.
			return (float)System.Math.Sin(convertDegreesToRadians(v));
		}
		
		public float cos(float v)
		{
			return (float)System.Math.Cos(convertDegreesToRadians(v));
		}
		
		public float squareRootOf(float v)
		{
			return (float)System.Math.Sqrt(v);
		}
	}
}
