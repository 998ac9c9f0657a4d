/*
 * Converts chars and strings to UTF-8 byte arrays and back, as extension methods. The class is
 * itself named Encoding, so each call spells out System.Text.Encoding in full to reach the
 * framework encoder.
 */
using System.Text;

namespace IxnoLin.Base.ExtensionMethods
{
    public static class Encoding
    {
        public static byte[] ToUTF8(this char c)
        {
            return System.Text.Encoding.UTF8.GetBytes(new char[] { c });
        }

        public static byte[] ToUTF8(this char[] c)
        {
            return System.Text.Encoding.UTF8.GetBytes(c);
        }

        public static byte[] ToUTF8(this char[] c, int index, int count)
        {
            // index and count are char positions in the array, not byte positions in the output.
            return System.Text.Encoding.UTF8.GetBytes(c, index, count);
        }

        public static byte[] ToUTF8(this string s)
        {
            return System.Text.Encoding.UTF8.GetBytes(s);
        }

        public static byte[] ToUTF8(this string s, int index, int count)
        {
            // Substring counts in chars and throws ArgumentOutOfRangeException when index plus
            // count runs past the end of the string.
            return System.Text.Encoding.UTF8.GetBytes(s.Substring(index, count));
        }

        public static string FromUTF8(this byte[] b)
        {
            // Decodes the whole array. Invalid byte sequences are decoded by the framework's UTF8
            // replacement behaviour.
            return System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
        }

        public static string FromUTF8(this byte[] b, int index, int count)
        {
            return System.Text.Encoding.UTF8.GetString(b, index, count);
        }
    }
}
