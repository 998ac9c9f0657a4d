/*
 * Holds the layout and text settings for a hiscore window and builds the window's button row.
 * getButtons creates a focus group and one or two buttons bound to it, then adds the buttons to
 * the group in array order. It registers the group in the shared focus-group collection and
 * returns the same buttons for the caller to place. The upload button appears only when
 * showUploadButton is set.
 */
using System;
using System.Collections.Generic;
using com.alrania.engine.util;
using com.alrania.engine.audio;
using com.alrania.engine.font;

namespace com.alrania.engine.windowsystem
{
    public class WindowHiscoreConfig
    {
        public V2int screenSize;
        public string headline = "Hiscore List";
        public float ySpacingInCharacters = 3;
        public string spaceCharacter = " ";
        public bool showUploadButton;
        public string uploadButtonText = "View/Upload Hiscores";
        public string backButtonText = "Back";
        public EngineColor flashColor;
        public int buttonStartYinPixelsPadding = 60;
        public int headlineY = 20;
        public int generalYpos = 50;
        public bool sameRow = false;
        public WindowHiscoreConfig()
        {
            // The flash color and screen size are built here so that a newly created config never
            // holds a null for either one.
            flashColor = new EngineColor(1f, 0.5f, 0f);
            screenSize = new V2int();
        }

        public WindowComponent[] getButtons(String identifier, WindowActionListener listener, Font font,
            String backWindow,
            WindowsFocusGroupCollection windowsFocusGroupCollection, WindowCollection windowCollection,
            SoundEffectCollection soundEffectCollection, String uploadAction)
        {
            // With showUploadButton set, the group holds two buttons. Index 0 fires the upload
            // action and index 1 returns to backWindow.
            if (showUploadButton)
            {
                WindowsFocusGroup group = new WindowsFocusGroup(2, 1, 0, false, listener,
                    windowCollection,
                    "sounds/soft_clinc.wav", 
                    "sounds/ping.wav",soundEffectCollection);

                WindowComponent[] buttons = new WindowComponent[2];
                // "ACTION" buttons carry uploadAction as their parameter, while "WINDOW" buttons
                // carry the name of the window to switch to.
                buttons[0] = new WindowButton(uploadButtonText, group, font,
                   "ACTION", uploadAction);
                buttons[1] = new WindowButton("Back", group, font, "WINDOW",
                    backWindow);

                // The buttons are added in array order, so the group's order matches the order of
                // the returned array.
                group.add(buttons[0]);
                group.add(buttons[1]);
                // The group is stored under "hiscores_" plus the identifier, so an identifier of
                // "easy" gives the key "hiscores_easy".
                windowsFocusGroupCollection.add("hiscores_" + identifier, group);

                return buttons;
            }
            else
            {
                // Without the upload button, a group and an array for only the back button are
                // created.
                WindowsFocusGroup group = new WindowsFocusGroup(1, 1, 0, false, listener,
                    windowCollection,
                    "sounds/soft_clinc.wav", 
                    "sounds/ping.wav", soundEffectCollection);

                WindowComponent[] buttons = new WindowComponent[1];
                buttons[0] = new WindowButton(backButtonText, group, font, "WINDOW",
                    backWindow);

                group.add(buttons[0]);
                windowsFocusGroupCollection.add("hiscores_" + identifier, group);
                return buttons;
            }
        }
    }
}
