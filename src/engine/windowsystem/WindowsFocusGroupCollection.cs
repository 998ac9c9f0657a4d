/*
 * Stores named WindowsFocusGroup objects in two parallel arrays, groups and groupNames, with index
 * counting the filled slots. Lookups scan the names in order and act on the first match. Unknown
 * names are ignored, except that getListenerForGroup returns null for them. Groups built by the
 * long add share this collection's action listener and window collection, and that add skips a
 * name already present. The short add stores whatever it is given, duplicates included. clear only
 * resets the count, so earlier entries stay in the arrays until they are overwritten.
 */
using com.alrania.engine.audio;
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem
{
    public class WindowsFocusGroupCollection {
        public WindowsFocusGroup[] groups;
        public string[] groupNames;
        public int index;
        private WindowActionListener actionListener;
        private WindowCollection windowCollection;

        public WindowsFocusGroupCollection(int capacity, WindowActionListener actionListener, WindowCollection windowCollection) {
            groups = new WindowsFocusGroup[capacity];
            groupNames = new string[capacity];
            this.actionListener = actionListener;
            this.windowCollection = windowCollection;
        }

        /// <summary>
        /// Does no duplicate check. If a name is repeated, the name lookups only ever find the
        /// earlier group.
        /// </summary>
        public void add(string groupName, WindowsFocusGroup wfg) {
            groups[index] = wfg;
            groupNames[index] = groupName;
            index++;
        }

        public void add(string groupName, int capacity, int forwardButton, int backwardButton, bool wrap, string changeSound, string selectSound, SoundEffectCollection soundEffectCollection) {
            // If the name already exists, the call does nothing and the old group keeps its
            // settings.
            for (int i = 0; i < index; i++) {
                if (groupName.Equals(groupNames[i])) {
                    return;
                }
            }
            groups[index] = new WindowsFocusGroup(capacity, forwardButton, backwardButton, wrap, actionListener, windowCollection, changeSound, selectSound, soundEffectCollection);
            groupNames[index] = groupName;
            index++;
        }

        public void addToGroup(string groupName, WindowComponent windowComponent) {
            for (int i = 0; i < index; i++) {
                if (groupName.Equals(groupNames[i])) {
                    groups[i].add(windowComponent);
                    return;
                }
            }
        }

        /// <summary>
        /// Puts focus on position 0 of every group.
        /// </summary>
        public void focusFirst() {
            for (int i = 0; i < index; i++) {
                groups[i].setFocus(0);
            }
        }

        public WindowActionListener getListenerForGroup(string groupName) {
            for (int i = 0; i < index; i++) {
                if (groupName.Equals(groupNames[i])) {
                    // Returns the group itself, so WindowsFocusGroup has to be usable as a
                    // WindowActionListener.
                    return groups[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Groups past the new count stay referenced, but the name lookups can no longer reach
        /// them.
        /// </summary>
        public void clear() {
            index = 0;
        }

        public void setFocusFlash(string groupName, Flash flash) {
            for (int i = 0; i < index; i++) {
                if (groupName.Equals(groupNames[i])) {
                    groups[i].setFocusFlash(flash);
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike setFocusFlash, this applies the flash to every stored group without looking at
        /// names.
        /// </summary>
        public void setFocusFlashForAll(Flash flash) {
            for (int i = 0; i < index; i++) {
                groups[i].setFocusFlash(flash);
            }
        }
    }
}
