/*
 * Runs the title-screen state. init loads the ship_select scene, starts the title song, resets the
 * animations, shows the "title" window, and saves the hiscore and beastiary each time the title is
 * entered. update runs once per frame: it drops the logo in, plays a decaying flip animation,
 * slides the shadow, and builds the hiscore text 60 frames after init. actionFired handles the
 * menu parameters: hiscore upload (as a QR code on Xbox), switching to the ship-select or
 * beastiary state, exiting, and screen-rotation settings that are persisted as strings. draw shows
 * the logo's shadow, the logo, the two hiscore rows and, when active, the QR overlay.
 */
using Microsoft.Xna.Framework.Input;
using com.alrania.engine.font;
using com.alrania.engine.adapters;
using com.alrania.engine;
using com.alrania.engine.statehandling;
using com.alrania.engine.util;
using com.alrania.engine.scene;
using System;
using com.alrania.games.beaststg.music;
using com.alrania.engine.input;
using com.alrania.games.beaststg.beastiary;

namespace com.alrania.games.beaststg.states
{
    public class Title : State
    {
        private Font font;
        private Image2D titleImage;
        private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
        private CommonBackground commonBackground;
        private int turns;
        private float rotateScale;
        private float rotateDir = 0.01f;

        private float y;
        private float shadowY;
        private MusicHandler musicHandler;

        /// <summary>
        /// Static, so every Title instance shares this entry, and each construction replaces
        /// element 0.
        /// </summary>
        public static HiscoreEntry[] tmpHiscore = new HiscoreEntry[1];
        /// <summary>
        /// Each row holds 50 entries. The second row uses two of them for the parentheses, which
        /// leaves 48 for the tag.
        /// </summary>
        private ColoredCharacterIntArray tmpHiscoreText = new ColoredCharacterIntArray(50);
        private ColoredCharacterIntArray tmpHiscoreTextRow2 = new ColoredCharacterIntArray(50);

        private BeastSTG beastSTG;
        private BeastiaryManager beastiaryManager;
        private Image2D whiteSquare;
        private int timeBeforeShowingHiscore;
        private Image2D qrCodeImage;
        private bool qrCode;

        public Title(BeastSTG beastSTG, BeastiaryManager beastiaryManager, Font font, Engine e, CommonBackground commonBackground, MusicHandler musicHandler, Image2D whiteSquare)
        {
            this.whiteSquare = whiteSquare;
            tmpHiscore[0] = new HiscoreEntry();
            // If loading fails, the entry is filled with placeholder values so that later text
            // building and saving have data to work with.
            if (!StaticHolder.resources.loadHiscores(tmpHiscore, "beasths"))
            {
                tmpHiscore[0].tag = "none";
                tmpHiscore[0].score = 0;
                tmpHiscore[0].stage = "1";
                tmpHiscore[0].ship = 0;
                tmpHiscore[0].difficulty = "Default";
            }
            this.beastSTG = beastSTG;
            this.font = font;
            this.commonBackground = commonBackground;
            this.beastiaryManager = beastiaryManager;

            titleImage = e.imageCollection.getImage("title.png");
            this.musicHandler = musicHandler;
            // Forces the difficulty to "Default" whether or not the load succeeded.
            tmpHiscore[0].difficulty = "Default";
        }

        private void createHiscoreText()
        {
            tmpHiscoreText.reset();
            tmpHiscoreText.add("Hiscore: ", Font.LIGHT_GRAY);
            tmpHiscoreText.add(" ", Font.LIGHT_GRAY);
            tmpHiscoreText.add(tmpHiscore[0].score, Font.YELLOW);

            tmpHiscoreTextRow2.reset();
            tmpHiscoreTextRow2.add("(", Font.LIGHT_GRAY);
            tmpHiscoreTextRow2.add(tmpHiscore[0].tag, Font.ORANGE);
            tmpHiscoreTextRow2.add(")", Font.LIGHT_GRAY);
        }

        public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
        {
            // While the QR overlay is shown, input 4 on the first adapter closes it and brings the
            // "title" window back.
            if (qrCode && inputAdapters[0].isPressedUnrepeated(4))
            {
                qrCode = false;
                engine.windowCollection.showWindow("title", true);
            }

            // init sets this to 60, so the hiscore rows stay empty until the 60th update fills
            // them.
            if (timeBeforeShowingHiscore > 0)
            {
                timeBeforeShowingHiscore--;
                if (timeBeforeShowingHiscore == 0)
                {
                    createHiscoreText();
                }
            }

            commonBackground.update(-0.5f);
            // Starting from rotateScale 1 and rotateDir -0.2, the scale swings down to -1 and back
            // up. Each time it passes 1, the step is multiplied by -0.75, giving 0.2, 0.15,
            // 0.1125, and turns drops by one. After three swings it rests at 1.
            if (turns > 0)
            {
                rotateScale += rotateDir;
                if (rotateScale < -1)
                {
                    rotateScale = -1;
                    rotateDir *= -1;
                }
                if (rotateScale > 1)
                {
                    rotateScale = 1;
                    rotateDir *= -0.75f;
                    turns--;
                }
            }

            // Starting at -226, the logo rises by 2 per update and reaches 0 after 113 updates.
            if (y < 0)
            {
                y += 2;
            }
            // Starting at 64, the shadow offset shrinks by 0.8 per update and stops after 78
            // updates, near 1.6.
            if (shadowY > 2)
            {
                shadowY -= 0.8f;
            }
        }

        public void init(Engine engine, StateResult result)
        {
            tmpHiscoreText.reset();
            tmpHiscoreTextRow2.reset();

            // stopUnless comes first, so any other song is stopped before the title song is
            // played.
            musicHandler.stopUnless(MusicHandler.TITLE_SONG);
            musicHandler.play(MusicHandler.TITLE_SONG);

            timeBeforeShowingHiscore = 60;

            turns = 3;
            rotateScale = 1;
            rotateDir = -0.2f;

            // Clears leftover game objects and bullet patterns before loading the scene.
            engine.gameObjectManager.clearAll();
            engine.gameObjectManager.clearBulletPatterns();
            engine.loadAndShowScene("ship_select.s2d", gotkto);
            engine.getScene().getMap().layerProperties[3].positionMultiplicatorX = 1;

            commonBackground.setAtMiddleBottom();

            y = -226;
            shadowY = 64;
            engine.windowCollection.showWindow("title", true);

            // Writes the hiscore entry and the beastiary on every entry to the title, including
            // any tag set during an upload.
            StaticHolder.resources.saveHiscores(tmpHiscore, "beasths");
            beastiaryManager.save();
        }

        public void draw(Engine engine)
        {
            // The shadow is drawn first, offset by shadowY on both axes, so the logo drawn next at
            // the unshifted position lies on top of it.
            titleImage.draw(BeastSTG.SCREEN_HALF_WIDTH + shadowY, 110 + shadowY + y, 0, 0, y * 2, 1, 1, 0.2f, 1, rotateScale, 4, 0, 0, 0, false);
            titleImage.draw(BeastSTG.SCREEN_HALF_WIDTH, 110 + y, 0, 0, y * 2, 1, 1, 1, 1, rotateScale, 4, 1, 1, 1, false);

            font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 16, tmpHiscoreText, 1, Font.DARK_RED, 1, 2);
            font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 26, tmpHiscoreTextRow2, 1, Font.DARK_RED, 1, 2);

            if (qrCode)
            {
                whiteSquare.draw(BeastSTG.SCREEN_HALF_WIDTH, 176, 0, 0, 0, 1, 1, 0.8f, 6, 11, 4.8f, 1, 1, 1, false);
                qrCodeImage.draw(BeastSTG.SCREEN_HALF_WIDTH, 176, 0, 0, 0, 1, 1, 1, 2, 2, 5, 1, 1, 1, false);
            }
        }

        public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex)
        {
            if ("upload_hiscore".Equals(parameter))
            {
                // Replaces the tag with player 0's username before uploading, so the stored entry
                // keeps that name.
                tmpHiscore[0].tag = StaticHolder.resources.getUsername(0);
                if (beastSTG.platform == GameStart.XBOX)
                {
                    // On Xbox the entry is turned into a QR image, and qrCode makes update watch
                    // for the close input and makes draw show the overlay.
                    qrCodeImage = StaticHolder.resources.getQRCodeForHiscoreEntryUpload(tmpHiscore[0], "beast", "");
                    engine.windowCollection.showWindow("", true);
                    qrCode = true;
                }
                else
                {
                    StaticHolder.resources.uploadHiscore(tmpHiscore[0], "");
                }
            }
            else if ("start".Equals(parameter))
            {
                engine.windowCollection.showWindow("", true);
                stateManager.change(BeastSTG.STATE_SHIPSELECT, null);
            }
            else if ("beastiary".Equals(parameter))
            {
                engine.windowCollection.showWindow("", true);
                stateManager.change(BeastSTG.STATE_BEASTIARY, null);
            }
            else if ("exit".Equals(parameter))
            {
                beastSTG.exit = true;
            }
            else if ("no_rotation_screen".Equals(parameter))
            {
                // The saved rotation string and the value passed to setScreenRotation differ on
                // purpose of the mapping used here: "90" pairs with 270 and "270" with 90.
                // Variants without "controls" reset the controller rotation to 0 and save
                // control_rotation as "false".
                engine.windowInputHelper0.setControllerRotation(0);
                StaticHolder.resources.setScreenRotation(0);
                StaticHolder.resources.saveString("0", "rotation");
                StaticHolder.resources.saveString("false", "control_rotation");
            }
            else if ("90_rotation_screen".Equals(parameter))
            {
                engine.windowInputHelper0.setControllerRotation(0);
                StaticHolder.resources.setScreenRotation(270);
                StaticHolder.resources.saveString("90", "rotation");
                StaticHolder.resources.saveString("false", "control_rotation");
            }
            else if ("270_rotation_screen".Equals(parameter))
            {
                engine.windowInputHelper0.setControllerRotation(0);
                StaticHolder.resources.setScreenRotation(90);
                StaticHolder.resources.saveString("270", "rotation");
                StaticHolder.resources.saveString("false", "control_rotation");
            }
            else if ("90_rotation_screen_controls".Equals(parameter))
            {
                // The controls variants also rotate the controller input, using 3 for the 90
                // setting and 1 for the 270 setting, and save control_rotation as "true".
                engine.windowInputHelper0.setControllerRotation(3);
                StaticHolder.resources.setScreenRotation(270);
                StaticHolder.resources.saveString("90", "rotation");
                StaticHolder.resources.saveString("true", "control_rotation");
            }
            else if ("270_rotation_screen_controls".Equals(parameter))
            {
                engine.windowInputHelper0.setControllerRotation(1);
                StaticHolder.resources.setScreenRotation(90);
                StaticHolder.resources.saveString("270", "rotation");
                StaticHolder.resources.saveString("true", "control_rotation");
            }
        }
    }
}
