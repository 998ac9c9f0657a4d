/*
 * The four QR error correction levels, each tied to a fixed integer code.
 */
namespace QRCode4CS
{
    public enum QRErrorCorrectLevel
    {
        L = 1, M = 0, Q = 3, H = 2,
    }
}
