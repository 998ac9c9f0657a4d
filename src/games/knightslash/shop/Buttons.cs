/*
 * Fixed-capacity list of shop buttons looked up by id. add appends a button with the positive or
 * the cancel background, activate and deActivate switch buttons on and off by id, and update, draw
 * and pressed only touch active buttons. pressed returns at the first active button whose
 * checkAction reports a hit.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
namespace com.alrania.games.knightslash.shop {
	public class Buttons {
		private Image2D buttonBkg;
		private Font font;
		private Engine engine;
		private Image2D buttonPositiveBkg;
		public int[] buttonIds;
		public KnightButton[] buttons;
		/// <summary>
		/// index counts the buttons added so far; every loop stops there rather than at the
		/// capacity.
		/// </summary>
		public int index;
		private ButtonActionReceiver listener;
		/// <summary>
		/// capacity fixes how many buttons add can append.
		/// </summary>
		public Buttons(Engine engine, int capacity, Font font) {
			buttons = new KnightButton[capacity];
			buttonIds = new int[capacity];
			buttonPositiveBkg = engine.imageCollection.getImage("button_ok_9p.png");
			buttonBkg = engine.imageCollection.getImage("button_cancel_9p.png");
			this.font = font;
			this.engine = engine;
		}
		public void add(int id, string text, bool positive) {
			// Ids are kept in a parallel array at the same index as the button, so id lookups only
			// scan that array.
			buttonIds[index] = id;
			if (positive) {
				buttons[index++] = new KnightButton(id, text, buttonPositiveBkg, font, this.engine.interpolationCollection.interpolation(1));
			}
			else {
				buttons[index++] = new KnightButton(id, text, buttonBkg, font, this.engine.interpolationCollection.interpolation(1));
			}
		}
		/// <summary>
		/// Every button sharing the id is initialised, all at the same position with the same
		/// listener.
		/// </summary>
		public void activate(int id, int x, int y, ButtonActionReceiver listener) {
			for (int i = 0; i < index; i++) {
				if (buttonIds[i] == id) {
					buttons[i].init(x, y, listener);
				}
			}
		}
		public void update() {
			for (int i = 0; i < index; i++) {
				if (buttons[i].active) {
					buttons[i].update();
				}
			}
		}
		public void draw() {
			for (int i = 0; i < index; i++) {
				if (buttons[i].active) {
					buttons[i].draw();
				}
			}
		}
		public bool pressed(int x, int y) {
			for (int i = 0; i < index; i++) {
				if (buttons[i].active && buttons[i].checkAction(x, y)) {
					return true;
				}
			}
			return false;
		}
		public void deActivate(int id) {
			for (int i = 0; i < index; i++) {
				if (buttonIds[i] == id) {
					buttons[i].active = false;
				}
			}
		}
		public void deActivateAll() {
			for (int i = 0; i < index; i++) {
				buttons[i].active = false;
			}
		}
	}
}
