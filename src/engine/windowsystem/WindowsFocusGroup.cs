/*
 * Holds an ordered group of window buttons, moves focus between them and dispatches the pressed
 * button's action. gotPressed is the entry point. A cancel press searches the group for a back
 * button. Any other press finds the pressed component and either moves focus, playing the change
 * sound when selectionChanged says focus will move, or runs its action. BACK pops the window
 * stack, WINDOW shows the named window, and anything else goes to the action listener. Every added
 * component is cast to WindowButton.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.script;
using com.alrania.engine.audio;
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem
{
	public class WindowsFocusGroup : WindowActionListener {
		WindowComponent[] components;
		int index;
		Flash focusColor;
		public string changeSoundName, selectSoundName;
		SoundAdapter changeSound, selectSound;
		public int forwardButton, backwardButton;
		public bool wrap;
		public int capacity;
		WindowActionListener actionListener;
		WindowCollection windowCollection;

		public WindowsFocusGroup(int capacity, int forwardButton, int backwardButton, bool wrap, WindowActionListener actionListener, WindowCollection windowCollection, string changeSoundName, string selectSoundName, SoundEffectCollection soundEffectCollection) {
			focusColor = new Flash(0,1,0);
			this.changeSoundName = changeSoundName;
			this.selectSoundName = selectSoundName;
			changeSound = soundEffectCollection.get(changeSoundName);
			selectSound = soundEffectCollection.get(selectSoundName);
			components = new WindowComponent[capacity];
			
			this.forwardButton = forwardButton;
			this.backwardButton = backwardButton;
			this.wrap = wrap;
			this.capacity = capacity;
			this.actionListener = actionListener;
			this.windowCollection = windowCollection;
			
		}

		public void gotFocused(WindowComponent component) {

		}

		public void gotPressed(WindowButton component, int button, int controllerIndex) {

			bool cancelButtonPressed = false;

			// Button code 5 is handled as cancel no matter which component received it.
			if (button == 5) {
				cancelButtonPressed = true;
			}


			for ( int i = 0; i < index; i++ ) {
				if (cancelButtonPressed) {   //If a button in the window is set up as a back button
					// Each component is cast to WindowButton, so any other component type here
					// throws InvalidCastException.
					WindowButton b = (WindowButton) components[i];
					// The first "BACK" button in the group plays the sound and pops the window
					// stack once.
					if ("BACK".Equals(b.action)) {
						selectSound.play(50, false);
						windowCollection.showWindowFromStack();
						return;
					}
					else if (((WindowButton)components[i]).isBackButton) {
						selectSound.play(50, false);

						if ("WINDOW".Equals(b.action)) {
							windowCollection.clearStack();
							windowCollection.showWindow(b.parameter, false);
							return;
						}
						else {
							windowCollection.clearStack();
							actionListener.actionFired(b.action, b.parameter, controllerIndex);
							return;
						}
					}
				} 
				else {
					// If no added component matches, the press is ignored.
					if ( component.Equals(components[i]) ) {
						if ( button == forwardButton ) {
							if (selectionChanged(i+1)) {
								changeSound.play(50, false);
							}
							setFocus(i+1);
							return;
						}
						else if ( button == backwardButton ) {
							if (selectionChanged(i-1)) {
								changeSound.play(50, false);
							}
							setFocus(i-1);
							return;
						}
						else if ( button == 4 ) {
							selectSound.play(50, false);

							if ("BACK".Equals(component.action)) {
								selectSound.play(50, false);
								windowCollection.showWindowFromStack();
							}
							else if ("WINDOW".Equals(component.action)) {
								windowCollection.showWindow(component.parameter, false);
							} 
							else {
								actionListener.actionFired(component.action, component.parameter, controllerIndex);
							}
						}
						// Any other button on the matched component does nothing but still ends
						// the search.
						return;
					}
				}
			}

		}

		/// <summary>
		/// Predicts whether setFocus with this index will move focus, and is used only to decide
		/// whether to play the change sound. With wrap it is true unless capacity is 1. Without
		/// wrap it is false past either end, where setFocus clamps back to the edge component that
		/// already has focus.
		/// </summary>
		bool selectionChanged(int componentIndex) {
			if (wrap) {
				if (capacity == 1) {
					return false;
				}
			}
			else {
				if ((componentIndex >= index)) {
					componentIndex = index-1;
					return false;
				}
				else if ((componentIndex < 0)) {
					componentIndex = 0;
					return false;
				}
			}
			return true;
		}

		public void setFocus(int componentIndex) {
			// Every added component is unfocused first, so only one keeps focus.
			for ( int i = 0; i < index; i++ ) {
				components[i].setFocus(false);
			}
			
			// Wrapping is bounded by capacity, while clamping is bounded by the count added. For
			// example, with capacity 3, index 3 wraps to 0 and index -1 wraps to 2.
			if ( wrap ) {
				if ( componentIndex >= capacity ) {
					componentIndex = 0;
				}
				else if ( componentIndex < 0 ) {
					componentIndex = capacity-1;
				}
			}
			else {
				if ((componentIndex >= index)) {
					componentIndex = index-1;
				}
				else if ((componentIndex < 0)) {
					componentIndex = 0;
				}
			}
			components[componentIndex].setFocus(true);
		}

		/// <summary>
		/// There is no bounds check, so adding past capacity throws. The component must be a
		/// WindowButton, because of the focus colour cast.
		/// </summary>
		public void add(WindowComponent windowComponent) {
			components[index] = windowComponent;
			((WindowButton)components[index]).setFocusColor(focusColor);
			index++;
		}

		public void actionFired (string action, string parameter, int controllerIndex) {

		}

		/// <summary>
		/// Replaces the shared focus flash and applies it to every button added so far; buttons
		/// added later get it through add.
		/// </summary>
		public void setFocusFlash(Flash flash) {
			focusColor = flash;
			for ( int i = 0; i < index; i++ ) {
				((WindowButton)components[i]).setFocusColor(focusColor);
			}
		}
	}
}
