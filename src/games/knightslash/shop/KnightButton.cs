/*
 * Text button on a nine-patch background. After init activates it, it grows to full size over its
 * first WOBBLE_TIME updates while fading its text in, and it reports touches inside its box to a
 * listener by id. Callers must call update each frame, since draw shows nothing while time is 0.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.windowsystem;

namespace com.alrania.games.knightslash.shop {
	public class KnightButton {
		private const int WOBBLE_TIME = 30;
		public bool active = false;
		public NinePatchBackground bkg;
		private Font textFont;
		private int height;
		private string text;
		private int x;
		private int y;
		private int width;
		private int time;
		private InterpolationType interpolation;
		private float alpha;
		private float textAlpha;
		private int textX;
		private int textY;
		private ButtonActionReceiver listener;
		private int id;

		public KnightButton(int id, string text, Image2D bkgImage, Font textFont, InterpolationType interpolation) {
			this.id = id;
			bkg = new NinePatchBackground(bkgImage, "", 1);
			this.textFont = textFont;
			height = textFont.characterHeight * 2;
			this.interpolation = interpolation;
			this.text = text;
			width = textFont.getWidth(text);
			width += textFont.characterWidth;
			time = 0;
			alpha = 1;
		}

		public void init(int x, int y, ButtonActionReceiver listener) {
			time = 0;
			active = true;
			// The box top sits above the text anchor by characterHeight / 2.5, truncated: a
			// 16-pixel font gives 6.4, so 6.
			this.y = y - (int)(textFont.characterHeight / 2.5f);
			textX = x;
			textY = y;
			this.listener = listener;
		}

		public void update() {
			time++;
		}

		public void isPressed() {
			active = false;
		}

		public void draw() {
			if (time == 0 || !active)
				return;
			
			int awidth = width;
			int aheight = height;
			textAlpha = alpha;
			if (time < WOBBLE_TIME) {
				awidth = (int) (width * interpolation.getMultiplier(time, WOBBLE_TIME));
				aheight = (int) (height * interpolation.getMultiplier(time, WOBBLE_TIME));
				// Text opacity ramps linearly, for example 0.5 at time 15.
				textAlpha = time / 30f;
			}
			// x is recomputed from the scaled width on each draw, and checkAction tests against
			// that x using the full width and height.
			x = textX - (awidth / 2);
			bkg.draw(x, y, awidth, aheight, alpha);
			textFont.drawAnchoredText(textX, textY, text, 1, Font.BLACK, Font.WHITE, textAlpha, 2);
		}

		public bool checkAction(int touchX, int touchY) {
			if (touchX > x && touchX < (x + width) && touchY > y && touchY < y + height) {
				if (listener.buttonPressed(id)) {
					active = false;
				}
				else {
					// Setting time back to 10 replays the rest of the grow-in as feedback when the
					// listener declines the press.
					time = 10; // Wobble
				}
				return true;
			}
			return false;
		}

		public bool isActive() {
			return active;
		}

		public void deActivate() {
			active = false;
		}
	}
}
