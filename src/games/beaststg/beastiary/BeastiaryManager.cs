/*
 * Keeps a fixed-capacity list of beasts in insertion order, stores their kill and encounter
 * counts, and drives a browser that cycles through unlocked entries. Beasts must be added before
 * load, since saved records refer to them by position. Selecting an entry clears every object in
 * the engine's game object manager and lets the beast set up the shared game object for display.
 * update and draw then act on the selected index.
 */
namespace com.alrania.games.beaststg.beastiary {
	using com.alrania.engine.adapters;
	using com.alrania.engine.script;
	using com.alrania.engine;
	using com.alrania.engine.font;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.gameobject.animation;
	using com.alrania.engine.util;
	using com.alrania.engine.windowsystem;
	public class BeastiaryManager {
		private com.alrania.games.beaststg.beastiary.Beast[] beasts;
		private int index;
		private com.alrania.engine.font.Font font;
		private com.alrania.engine.font.Font font16;
		private com.alrania.engine.gameobject.GameObject gameObject;
		private int number;
		private com.alrania.engine.Engine e;
		private com.alrania.engine.windowsystem.NinePatchBackground bkg;
		public BeastiaryManager(com.alrania.engine.Engine e, int capacity, com.alrania.engine.font.Font font, com.alrania.engine.font.Font font16, com.alrania.engine.windowsystem.NinePatchBackground bkg) {
			this.beasts = new com.alrania.games.beaststg.beastiary.Beast[capacity];
			this.font = font;
			this.font16 = font16;
			this.e = e;
			this.gameObject = new com.alrania.engine.gameobject.GameObject();
			this.bkg = bkg;
		}
		public void save() {
			// Writes index:killed:encountered; for each unlocked beast, so beasts 0 and 2 unlocked
			// give 0:5:7;2:1:3;. Locked beasts are not written.
			string data = "";
			for (int i = 0; i < this.index; i++) {
				if (this.beasts[i].isUnlocked()) {
					data = data + i + ":" + this.beasts[i].getNumKilled() + ":" + this.beasts[i].getNumEncountered()
						 + ";";
				}
			}
			StaticHolder.resources.saveString(data, "beastiary");
		}
		public void load() {
			string data = StaticHolder.resources.loadString("beastiary");
			if (data == null || "".Equals(data)) {
				return;
			}
			string[] allSplit = StaticHolder.stringFunctions.split(data, ";");
			for (int i = 0; i < allSplit.Length; i++) {
				string one = allSplit[i];
				string[] tmp = StaticHolder.stringFunctions.split(one, ":");
				// Pieces with fewer than three fields, such as an empty piece, are skipped.
				if (tmp.Length >= 3) {
					int num = StaticHolder.resources.parseIntFromString(tmp[0]);
					int numKilled = StaticHolder.resources.parseIntFromString(tmp[1]);
					int numEncount = StaticHolder.resources.parseIntFromString(tmp[2]);
					// The stored number is used directly as an array index, so it must match the
					// order in which add was called.
					this.beasts[num].setNumKilled(numKilled);
					this.beasts[num].setNumEncountered(numEncount);
				}
			}
		}
		public void add(string name, string description, com.alrania.engine.gameobject.GameObjectProperties beetle, com.alrania.engine.adapters.Image2D icon, int animation, com.alrania.engine.script.Script script, int extraInteger) {
			this.beasts[this.index++] = new com.alrania.games.beaststg.beastiary.Beast(name, description, beetle, icon, animation, script, extraInteger);
		}
		public com.alrania.games.beaststg.beastiary.Beast getBeast(string name) {
			for (int i = 0; i < this.index; i++) {
				if (this.beasts[i].isNamed(name)) {
					return this.beasts[i];
				}
			}
			return null;
		}
		private void setSelected(int number) {
			this.number = number;
			this.e.gameObjectManager.clearAll();
			this.beasts[number].prepareToDraw(this.gameObject, this.e.gameObjectManager);
		}
		public void update() {
			this.beasts[this.number].update();
		}
		public void draw(int x, int y, int width) {
			// With no beast unlocked, a 176 by 28 panel centered on the screen's half width shows
			// a message in place of the current entry.
			if (this.hasBeastsUnlocked() > 0) {
				{
					this.beasts[this.number].draw(this.font, this.font16, x, y, width, this.bkg);
				}
			} else {
				{
					this.bkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 88, 70, 176, 28, 0.8f);
					this.font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 80, "No Creatures Unlocked", 1, com.alrania.engine.font.Font.BLACK, com.alrania.engine.font.Font.WHITE, 1, 2);
				}
			}
		}
		public void showNext() {
			// Wraps past the last added beast to 0 and keeps stepping until it finds an unlocked
			// one; with 5 beasts and number 4, the next one tried is 0. The search only ends on an
			// unlocked beast, so at least one must be unlocked.
			this.number = (this.number + 1) % this.index;
			if (this.beasts[this.number].isUnlocked()) {
				this.setSelected(this.number);
				return;
			}
			this.showNext();
		}
		public void showPrevious() {
			this.number--;
			if (this.number < 0) {
				this.number = this.index - 1;
			}
			if (this.beasts[this.number].isUnlocked()) {
				this.setSelected(this.number);
				return;
			}
			this.showPrevious();
		}
		public void clear() {
			// Selects entry 0 whether or not it is unlocked.
			this.number = 0;
			this.setSelected(this.number);
		}
		public int hasBeastsUnlocked() {
			int count = 0;
			for (int i = 0; i < this.index; i++) {
				if (this.beasts[i].isUnlocked()) {
					count++;
				}
			}
			return count;
		}
		public void beastKilled(com.alrania.engine.gameobject.GameObjectProperties propertiesName, int extraInteger) {
			for (int i = 0; i < this.index; i++) {
				this.beasts[i].checkIfKilled(propertiesName, extraInteger);
			}
		}
		public void beastEncountered(com.alrania.engine.gameobject.GameObjectProperties propertiesName, int extraInteger) {
			for (int i = 0; i < this.index; i++) {
				this.beasts[i].checkIfEncountered(propertiesName, extraInteger);
			}
		}
	}
}
