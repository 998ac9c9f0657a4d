 /*
  * Remaps the four direction buttons through a rotation before reading WindowInputHelper state,
  * while buttons from FIRE_1 upward are read unchanged. buttonConversion[rotation][button] gives
  * the helper index to read, and rotation is one of NONE, RIGHT, RIGHT_180 or LEFT (0 to 3).
  * Direction buttons must be 0 to 3, because each row has four entries.
  */
 using com.alrania.engine;
using com.alrania.engine.input;
namespace com.alrania.engine.input
{
	public class RotatedInput
	{
		public const int NONE = 0;
		public const int RIGHT = 1;
		public const int RIGHT_180 = 2;
		public const int LEFT = 3;
		
		private WindowInputHelper helper;
		
		private int[][] buttonConversion;
		
		public RotatedInput()
		{
			buttonConversion = new int[4][];
			buttonConversion[0] = new int[4];
			buttonConversion[0][2] = 2;
			buttonConversion[0][3] = 3;
			buttonConversion[0][0] = 0;
			buttonConversion[0][1] = 1;
			
			// For RIGHT, asking for button 0 reads helper button 2, 1 reads 3, 2 reads 1 and 3
			// reads 0.
			buttonConversion[1] = new int[4];
			buttonConversion[1][2] = 1;
			buttonConversion[1][3] = 0;
			buttonConversion[1][0] = 2;
			buttonConversion[1][1] = 3;
			
			buttonConversion[3] = new int[4];
			buttonConversion[3][2] = 0;
			buttonConversion[3][3] = 1;
			buttonConversion[3][0] = 3;
			buttonConversion[3][1] = 2;
			
			buttonConversion[2] = new int[4];
			buttonConversion[2][2] = 3;
			buttonConversion[2][3] = 2;
			buttonConversion[2][0] = 1;
			buttonConversion[2][1] = 0;
		}
		
		public virtual bool getRotatedPressed(WindowInputHelper helper, int button, int rotation)
		{
			if (button >= WindowInputHelper.FIRE_1)
			{
				return helper.button[button];
			}
			if (button < 0)
			{
				return false;
			}
			return helper.button[buttonConversion[rotation][button]];
		}
		
		/// <summary>
		/// Uses the same mapping as getRotatedPressed, but reads the buttonUnrepeat states.
		/// </summary>
		public virtual bool getRotatedUnrepeat(WindowInputHelper helper, int button, int rotation)
		{
			if (button >= WindowInputHelper.FIRE_1)
			{
				return helper.buttonUnrepeat[button];
			}
			// Negative buttons (an action with no button) return false here, as in getRotatedPressed.
			if (button < 0)
			{
				return false;
			}
			return helper.buttonUnrepeat[buttonConversion[rotation][button]];
		}
	}
}
