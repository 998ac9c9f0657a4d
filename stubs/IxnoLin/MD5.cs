// Stand-in for the missing part of the IxnoLin library: MD5 hashing and the ToHex extension,
// handing on to System.Security.Cryptography.
namespace IxnoLin.Base.Security.Hashing
{
    public class MD5
    {
        /// <summary>The 16-byte RFC 1321 digest of data.</summary>
        public byte[] Hash(byte[] data)
        {
            return System.Security.Cryptography.MD5.HashData(data);
        }
    }
}

namespace IxnoLin.Base.ExtensionMethods
{
    public static class Hex
    {
        /// <summary>Two lowercase hex digits per byte.</summary>
        public static string ToHex(this byte[] b)
        {
            return System.Convert.ToHexStringLower(b);
        }
    }
}
