 /*
  * Each frame, until hasPressedStart is true, draws a translucent white panel with a notice
  * telling the player to press start, plus a flashing prompt. The Flash is updated only while the
  * notice is shown, so its color advances one step per draw call.
  */
 using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.util;
namespace com.alrania.games.twintigershark
{
	public class LegalNotice
	{
		private string row0 = "Notice";
		private string row1 = "In order to play";
		private string row2 = "this game";
		private string row3 = "you need to press the";
		private string row4 = "start button on your";
		private string row5 = "controller. Failing to";
		private string row6 = "do so may result in";
		private string row7 = "not being able to play";
		private string row8 = "the game at all.";
		private string row9 = "The start button is";
		private string rowA = "located to the left of";
		private string rowB = "the blue X button.";
		
		private string pressStartText = "PRESS START BUTTON";
		
		private Flash blueFlash = new Flash(0, 0.5f, 1);
		
		public virtual void  draw(Font font, Font font16h, bool hasPressedStart, Image2D whiteImage)
		{
			if (hasPressedStart)
			{
				return ;
			}
			
			blueFlash.update();
			
			// These scales stretch the white image to 192 by 352. It is then drawn at 96,176 with
			// alpha 0.8 at depth 5.
			float scaleYW = 192 / whiteImage.getWidth();
			float scaleYH = 352 / whiteImage.getHeight();
			
			whiteImage.draw(96, 176, 0, 0, 0, 1, 1, 0.8f, scaleYW, scaleYH, 5, 0, 0, 0, false);
			
			int dist = 10;
			
			int x = 16;
			int y = 32;
			font.drawText(x, y, row0, 0, Font.BLACK, Font.WHITE);
			// The extra step leaves a blank line after the heading. Rows are 10 apart, so row1
			// lands at y 52 and rowB at y 152.
			y += dist;
			
			y += dist;
			font.drawText(x, y, row1, 0, Font.BLACK, Font.WHITE);
			y += dist;
			// This row uses Font.RED as its second color, unlike the other rows.
			font.drawText(x, y, row2, 0, Font.BLACK, Font.RED);
			y += dist;
			font.drawText(x, y, row3, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row4, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row5, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row6, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row7, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row8, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, row9, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, rowA, 0, Font.BLACK, Font.WHITE);
			y += dist;
			font.drawText(x, y, rowB, 0, Font.BLACK, Font.WHITE);
			
			
			// Assumes 6 pixels per character: the 18-character text gives 96 - 54 = 42 for x.
			font16h.drawText(96 - 6 * (pressStartText.Length) / 2, 190, "PRESS START BUTTON", 5, blueFlash.getColor(), Font.WHITE);
		}
	}
}
