/*
 * QR data modes, each a distinct single bit: 1, 2, 4 and 8.
 */
namespace QRCode4CS
{
	public enum QRMode
	{
		MODE_NUMBER = 1 << 0, MODE_ALPHA_NUM = 1 << 1, MODE_8BIT_BYTE = 1 << 2, MODE_KANJI = 1 << 3
	}
}
