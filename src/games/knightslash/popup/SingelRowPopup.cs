/*
 * Shows one line of coloured text on a nine-patch box that grows in, holds and fades out. set
 * starts a run and update adds one to time per call. draw renders based on time, and shows nothing
 * while time is 0 or past maxTime, so nothing appears until update has run once after set.
 */
using com.alrania.engine.windowsystem;
using com.alrania.engine.font;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;

namespace com.alrania.games.knightslash.popup
{
	public class SingelRowPopup
	{
		NinePatchBackground bkg; 
		Font textFont;
		
		int height;
		
		ColoredCharacterIntArray text;
		
		private int x;
		private int y;
		private int width;
		
		private int time;
		private InterpolationType interpolation;
		private const int WOBBLE_TIME = 30;
		
		private int maxTime;
		
		private float alpha;
		private float textAlpha;
		private int textX;
		private int textY;
		
		public SingelRowPopup(NinePatchBackground bkg, Font textFont, InterpolationCollection interpolations) {
			this.bkg = bkg;
			this.textFont = textFont;
			height = textFont.characterHeight * 2;
			interpolation = interpolations.interpolation(2);
		}
		
		public void clear() {
			this.time = 0;
			this.maxTime = 0;
		}

		public void set(ColoredCharacterIntArray text, int x, int y, int timeToShow) {
			this.text = text;
			// The box is raised a third of a character height above y, while the text stays
			// anchored at y. The width gets one extra character width of padding.
			this.y = y - (textFont.characterHeight / 3);
			
			width = textFont.getWidth(text.getCharacterIntArray());
			
			width+=textFont.characterWidth;
			
			textX = x;

			textY = y;
			
			time = 0;
			
			// For example, timeToShow 120 gives maxTime 210: growing until tick 30 and fading from
			// tick 181 to 210.
			maxTime = timeToShow + 60 + WOBBLE_TIME;

			alpha = 1f;
		}
		
		public void update() {
			time += 1;
		}
		
		public void draw() {
		
			if (time > maxTime || time == 0) {
				return;
			}
			
			int w = width;
			int h = height;
			textAlpha = alpha;		
			// In the first 30 ticks, width and height scale by interpolation 2's multiplier, and
			// the text alpha rises as time/30. In the last 30 ticks, both alphas drop as (maxTime
			// - time)/30.
			if (time < WOBBLE_TIME) {
				
				w = (int)(width * interpolation.getMultiplier(time, WOBBLE_TIME));
				h = (int)(height * interpolation.getMultiplier(time, WOBBLE_TIME));

				textAlpha = time/30f;
			}
			
			if (time > maxTime - WOBBLE_TIME) {
				
				alpha = (maxTime - time) / 30f;
				textAlpha = alpha;
			}
			// The box is centred on textX, so it grows outward from the text anchor.
			x = textX - (w / 2);
			bkg.draw(x, y, w, h, alpha);
			
			textFont.drawAnchoredText(textX, textY, text, 1, Font.BLACK, textAlpha, 2);
		}
	}
}
