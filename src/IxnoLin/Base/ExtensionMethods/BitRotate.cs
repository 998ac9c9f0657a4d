/*
 * Rotates the bits of 32- and 64-bit integers to the left or right. The signed overloads cast to
 * the unsigned type, rotate, and cast back, so the sign bit moves like any other bit.
 */
namespace IxnoLin.Base.ExtensionMethods
{
    public static class BitRotate
    {
        public static uint RotateLeft(this uint x, int nBits)
        {
            // Masking keeps the count in 0..31, so 33 rotates by 1. For a count of 0, the right
            // shift by 32 is also masked to 0 by C#, so the result is x unchanged.
            nBits &= 0x1f;
            // Example: 0x80000001 rotated left by 1 gives 0x00000003, because the top bit wraps
            // round to bit 0.
            return (x << nBits) | (x >> (32 - nBits));
        }
        public static int RotateLeft(this int x, int nBits)
        {
            return (int)RotateLeft((uint)x, nBits);
        }
        public static ulong RotateLeft(this ulong x, int nBits)
        {
            // Masking keeps the count in 0..63, so 65 rotates by 1. A count of 0 leaves x
            // unchanged.
            nBits &= 0x3f;
            return (x << nBits) | (x >> (64 - nBits));
        }
        public static long RotateLeft(this long x, int nBits)
        {
            return (long)RotateLeft((ulong)x, nBits);
        }

        public static uint RotateRight(this uint x, int nBits)
        {
            nBits &= 0x1f;
            return (x >> nBits) | (x << (32 - nBits));
        }
        public static int RotateRight(this int x, int nBits)
        {
            return (int)RotateRight((uint)x, nBits);
        }
        public static ulong RotateRight(this ulong x, int nBits)
        {
            nBits &= 0x3f;
            return (x >> nBits) | (x << (64 - nBits));
        }
        public static long RotateRight(this long x, int nBits)
        {
            return (long)RotateRight((ulong)x, nBits);
        }
    }

}
