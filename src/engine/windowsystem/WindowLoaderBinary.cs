/*
 * Builds focus groups and windows from a binary stream whose fields must be read in exactly this
 * order: a focus-group count and its records, then a window count with a name and a window record
 * for each. Window records hold size, a background name and scale, and a component list. Each
 * component begins with a type code that dispatches to the button, text, animation or
 * nested-window reader, so windows can nest. Focus groups come first because button records name
 * the group that supplies their listener and that they join.
 */
namespace com.alrania.engine.windowsystem {
	using com.alrania.engine.adapters;
	using com.alrania.engine.font;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.gameobject.animation;
	using com.alrania.engine.gameobject.animation.interpolations;
	using com.alrania.engine.scene;
	using com.alrania.engine.audio;
	public class WindowLoaderBinary {
		private ColorCollection colorCollection;
		public void load(string filename, WindowsFocusGroupCollection wfgc, WindowCollection wc, com.alrania.engine.gameobject.ImageCollection imageCollection, com.alrania.engine.font.FontCollection fontCollection, com.alrania.engine.gameobject.animation.AnimatedObjectCollection objectCollection, com.alrania.engine.gameobject.animation.interpolations.InterpolationCollection interpolationCollection, BackgroundCollection backgroundCollection, com.alrania.engine.audio.SoundEffectCollection soundEffectCollection) {
			// The collection is created once, has capacity 100 and is reused by later calls on
			// this loader, so colors persist across files loaded through this overload.
			if (this.colorCollection == null) {
				this.colorCollection = new ColorCollection(100);
			}
			this.load(filename, wfgc, wc, imageCollection, fontCollection, objectCollection, interpolationCollection, backgroundCollection, soundEffectCollection, this.colorCollection);
		}
		public void load(string filename, WindowsFocusGroupCollection wfgc, WindowCollection wc, com.alrania.engine.gameobject.ImageCollection imageCollection, com.alrania.engine.font.FontCollection fontCollection, com.alrania.engine.gameobject.animation.AnimatedObjectCollection objectCollection, com.alrania.engine.gameobject.animation.interpolations.InterpolationCollection interpolationCollection, BackgroundCollection backgroundCollection, com.alrania.engine.audio.SoundEffectCollection soundEffectCollection, ColorCollection colorCollection) {
			com.alrania.engine.adapters.Stream stream = StaticHolder.resources.startStream(filename);
			// Each focus-group record holds a name, a focus direction, an auto-focus flag (1 means
			// true), start x and y, and two strings passed to the group together with the sound
			// effect collection.
			int focusGroupCount = stream.readInt();
			for (int i = 0; i < focusGroupCount; i++) {
				string name = stream.readString();
				int focusDirection = stream.readInt();
				bool autoFocus = stream.readInt() == 1;
				int startX = stream.readInt();
				int startY = stream.readInt();
				string s1 = stream.readString();
				string s2 = stream.readString();
				wfgc.add(name, focusDirection, startX, startY, autoFocus, s1, s2, soundEffectCollection);
			}
			int windowCount = stream.readInt();
			for (int i = 0; i < windowCount; i++) {
				string name = stream.readString();
				// Top-level windows pass a null array, so readWindow only returns the window and
				// stores it in no parent slot.
				com.alrania.engine.windowsystem.Window window = this.readWindow(stream, null, 0, objectCollection, fontCollection, wfgc, imageCollection, backgroundCollection, interpolationCollection, colorCollection);
				wc.add(name, window);
			}
		}
		private com.alrania.engine.windowsystem.Window readWindow(com.alrania.engine.adapters.Stream s, WindowComponent[] windowComponent, int index, com.alrania.engine.gameobject.animation.AnimatedObjectCollection objectCollection, com.alrania.engine.font.FontCollection fontCollection, WindowsFocusGroupCollection wfgc, com.alrania.engine.gameobject.ImageCollection imageCollection, BackgroundCollection backgroundCollection, com.alrania.engine.gameobject.animation.interpolations.InterpolationCollection interpolationCollection, ColorCollection colorCollection) {
			// Window record order: width, height, two size values, background name, scale,
			// component count.
			int windowWidth = s.readInt();
			int windowHeight = s.readInt();
			int sizeChangeX = s.readInt();
			int sizeChangeY = s.readInt();
			string s1 = s.readString();
			float windowScale = s.readFloat();
			WindowBackground background;
			// An empty background name means no background; otherwise the background is built at
			// the window's scale, while text and button backgrounds always use scale 1.
			if ("".Equals(s1)) {
				background = null;
			} else {
				background = backgroundCollection.get(s1, imageCollection, windowScale);
			}
			int componentsInWindow = s.readInt();
			WindowComponent[] components = null;
			// A zero count leaves components null rather than an empty array.
			if (componentsInWindow != 0) {
				components = new com.alrania.engine.windowsystem.WindowComponent[componentsInWindow];
				for (int j = 0; j < componentsInWindow; j++) {
					this.readWindowComponent(s, components, j, fontCollection, wfgc, imageCollection, objectCollection, interpolationCollection, backgroundCollection, colorCollection);
				}
			}
			com.alrania.engine.windowsystem.Window window = new com.alrania.engine.windowsystem.Window(windowWidth, windowHeight, components);
			window.setBackground(background);
			// The two values read after width and height are applied through setSize after
			// construction.
			window.setSize(sizeChangeX, sizeChangeY);
			if (windowComponent != null) {
				windowComponent[index] = window;
			}
			return window;
		}
		private void readWindowComponent(com.alrania.engine.adapters.Stream s, WindowComponent[] windowComponent, int index, com.alrania.engine.font.FontCollection fontCollection, WindowsFocusGroupCollection wfgc, com.alrania.engine.gameobject.ImageCollection imageCollection, com.alrania.engine.gameobject.animation.AnimatedObjectCollection objectCollection, com.alrania.engine.gameobject.animation.interpolations.InterpolationCollection interpolationCollection, BackgroundCollection backgroundCollection, ColorCollection colorCollection) {
			// Type codes: 0 button, 1 plain text, 2 animation, 3 nested window, 4 text with shadow
			// size and colors. Any other code reads nothing further and leaves the slot unset.
			int type = s.readInt();
			if (type == 0) {
				this.readWindowButton(s, windowComponent, index, fontCollection, wfgc, imageCollection, backgroundCollection);
			} else {
				if (type == 1 || type == 4) {
					this.readWindowText(type, s, windowComponent, index, fontCollection, wfgc, imageCollection, backgroundCollection, colorCollection);
				} else {
					if (type == 2) {
						this.readWindowAnimation(s, windowComponent, index, fontCollection, wfgc, imageCollection, interpolationCollection, objectCollection);
					} else {
						if (type == 3) {
							this.readWindow(s, windowComponent, index, objectCollection, fontCollection, wfgc, imageCollection, backgroundCollection, interpolationCollection, colorCollection);
						}
					}
				}
			}
		}
		private void readWindowAnimation(com.alrania.engine.adapters.Stream s, WindowComponent[] windowComponent, int index, com.alrania.engine.font.FontCollection fontCollection, WindowsFocusGroupCollection wfgc, com.alrania.engine.gameobject.ImageCollection imageCollection, com.alrania.engine.gameobject.animation.interpolations.InterpolationCollection interpolationCollection, com.alrania.engine.gameobject.animation.AnimatedObjectCollection objectCollection) {
			string name = s.readString();
			int startX = s.readInt();
			int startY = s.readInt();
			int sizeX = s.readInt();
			int sizeY = s.readInt();
			int animtion = s.readInt();
			int frame = s.readInt();
			// Registers the name with objectCollection.add and wraps the returned object together
			// with the stored animation and frame numbers.
			com.alrania.engine.gameobject.animation.AnimatedObject animation = objectCollection.add(name);
			windowComponent[index] = new com.alrania.engine.windowsystem.WindowAnimation(animation, interpolationCollection, name, animtion, frame);
			windowComponent[index].setPosition(startX, startY);
			windowComponent[index].setSize(sizeX, sizeY);
		}
		private void readWindowText(int type, com.alrania.engine.adapters.Stream s, WindowComponent[] windowComponent, int index, com.alrania.engine.font.FontCollection fontCollection, WindowsFocusGroupCollection wfgc, com.alrania.engine.gameobject.ImageCollection imageCollection, BackgroundCollection backgroundCollection, ColorCollection colorCollection) {
			// Text record order: text, x, y, width, height, two centering flags, font name,
			// background name, then the scroll-speed field.
			string text = s.readString();
			int startX = s.readInt();
			int startY = s.readInt();
			int sizeX = s.readInt();
			int sizeY = s.readInt();
			bool centeredX = s.readInt() == 1;
			bool centeredY = s.readInt() == 1;
			string fontName = s.readString();
			string s1 = s.readString();
			WindowBackground background;
			if ("".Equals(s1)) {
				background = null;
			} else {
				background = backgroundCollection.get(s1, imageCollection, 1);
			}
			int scrollSpeed = s.readInt();
			// Only the lowest bit is used, as the multi-line flag: 1 or 3 gives multiple lines, 0
			// or 2 a single line.
			bool multipleLines = (scrollSpeed & 1) == 1;
			windowComponent[index] = new com.alrania.engine.windowsystem.WindowText(text, fontCollection.getFont(fontName), multipleLines, colorCollection);
			windowComponent[index].setBackground(background);
			windowComponent[index].setPosition(startX, startY);
			windowComponent[index].setSize(sizeX, sizeY);
			windowComponent[index].setCenteredX(centeredX);
			windowComponent[index].setCenteredY(centeredY);
			// Type 1 records end here and get a 1-pixel shadow with white text on black; type 4
			// records carry these three fields explicitly.
			int shadowSize = 1;
			string textColor = "255,255,255";
			string shadowColor = "0,0,0";
			if (type == 4) {
				shadowSize = s.readInt();
				textColor = s.readString();
				shadowColor = s.readString();
			}
			((com.alrania.engine.windowsystem.WindowText)windowComponent[index]).setShadowOffset(shadowSize);
			((com.alrania.engine.windowsystem.WindowText)windowComponent[index]).setShadowColorFromText(shadowColor);
			((com.alrania.engine.windowsystem.WindowText)windowComponent[index]).setColorFromText(textColor);
		}
		private void readWindowButton(com.alrania.engine.adapters.Stream s, WindowComponent[] windowComponent, int index, com.alrania.engine.font.FontCollection fontCollection, WindowsFocusGroupCollection wfgc, com.alrania.engine.gameobject.ImageCollection imageCollection, BackgroundCollection backgroundCollection) {
			// Button record order: text, focus group, x, y, width, height, font, background, two
			// centering flags, then start and end listener names.
			string text = s.readString();
			string focusGroup = s.readString();
			int startX = s.readInt();
			int startY = s.readInt();
			int sizeX = s.readInt();
			int sizeY = s.readInt();
			string fontName = s.readString();
			string s1 = s.readString();
			WindowBackground background;
			if ("".Equals(s1)) {
				background = null;
			} else {
				background = backgroundCollection.get(s1, imageCollection, 1);
			}
			bool centeredX = s.readInt() == 1;
			bool centeredY = s.readInt() == 1;
			string startListener = s.readString();
			string endListener = s.readString();
			// The group must already exist from the focus-group section, because its listener is
			// fetched here and the button is added to it below.
			windowComponent[index] = new com.alrania.engine.windowsystem.WindowButton(text, wfgc.getListenerForGroup(focusGroup), fontCollection.getFont(fontName), startListener, endListener);
			windowComponent[index].setBackground(background);
			windowComponent[index].setPosition(startX, startY);
			windowComponent[index].setSize(sizeX, sizeY);
			windowComponent[index].setCenteredX(centeredX);
			windowComponent[index].setCenteredY(centeredY);
			// The button joins the group only after its position, size and centering are set.
			wfgc.addToGroup(focusGroup, windowComponent[index]);
		}
	}
}
