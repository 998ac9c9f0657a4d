/*
 * Platform string helpers: searching, substrings, splitting, character codes, fixed-digit number
 * strings, base-36 conversion of longs and whitespace removal.
 */
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface StringFunctionAdapter
	{
		int getLastIndexOf(string character, string row);
		/// <summary>
		/// Both getSubstring overloads take the text as the last argument; this one takes only a
		/// start index.
		/// </summary>
		string getSubstring(int startIndex, string row);
		bool contains(string text, string contain);
		string[] split(string text, string splitter);
		int characterAt(string text, int index);
		string numberToXDigitString(int number, int digits);
		string longToBase36(long value);
		long longFromBase36(string value);
		string getSubstring(int startIndex, int endIndex, string text);
		string removeWhitespaces(string l);
	}
}
