/*
 * Title screen for the flowers game. It shows either the title or the hiscore window, fills in the
 * "${hiscore}" placeholder, and reacts to window actions: starting a normal or strider game,
 * uploading the hiscore and making purchases. A start action sets a 30-frame countdown: the first
 * frame clears the window and plays the jingle, and zero hands over to "gameplay" with the strider
 * flag in the result. If the title window stays up for 600 frames with no fresh button press, the
 * state moves to "demo" with strider 0. Actions that leave the title set `goToTitle`, and the next
 * `frameUpdate` shows the title window again.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.games.flowers;

namespace com.alrania.games.flowers.appstates {
    public class AppStateTitle : AppState {
        /// <summary>
        /// Serves as both the start countdown length and the transition time passed when moving to
        /// the demo.
        /// </summary>
        private const int TIME_TO_START = 30;
        private Font font;
        private int titlecounter;
        private int timeToStart;
        private V2 backgroundPosition = new V2();
        private AppStateResult res = new AppStateResult(1);
        private SoundAdapter gameStartJingle;
        /// <summary>
        /// Returned for every placeholder other than "${hiscore}"; the same instance is returned
        /// each time.
        /// </summary>
        private ColoredCharacterIntArray nullCcia = new ColoredCharacterIntArray("");
        private Engine engine;
        private bool goToTitle;
        private string playerName;
        private string hiscoreText;
        private Florist florist;
        private HiscoreEntry hiscore;
        private Image2D whiteSquare;
        private bool strider;

        public AppStateTitle(Engine e, Florist florist, HiscoreEntry hiscore, Image2D whiteSquare) {
            this.font = e.getFontCollection().getFont("font.png");
            gameStartJingle = florist.mainAppear;
            // Read once at construction, for user slot 0, so a later name change is not seen until
            // the state is built again.
            playerName = StaticHolder.resources.getUsername(0);
            this.florist = florist;
            this.hiscore = hiscore;
            this.whiteSquare = whiteSquare;

            res.put("strider", 0);
        }

        public void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager) {
            this.engine = engine;
            // Rebuilt on every `init`, so it reflects the hiscore entry's current score and time.
            hiscoreText = playerName + "  :  " + hiscore.score + "  :  " + createTimeText(hiscore.time);
            engine.loadAndShowScene("title.s2d", null);
            engine.gameObjectManager.clearAll();
            // A result with "hiscore" set to 1 opens the hiscore window instead of the title
            // window.
            if (lastStateResult.get("hiscore") == 1) {
                engine.windowCollection.showWindow("hiscore", true);
            }
            else {
                engine.windowCollection.showWindow("title", true);
            }

            titlecounter = 0;
        }

        /// <summary>
        /// `time` is a frame count, and each part is zero-padded to at least two digits. For
        /// example, 225000 frames gives hours 225000/216000 = 1, minutes 3750/60 % 60 = 2 and
        /// seconds 3750 % 60 = 30, so "01:02:30". Hours are not wrapped and can grow past two
        /// digits.
        /// </summary>
        private String createTimeText(int time) {
            return hoursOf(time) + ":" + minutesOf(time) + ":" + secondsOf(time);
        }

        private String secondsOf(int time2) {
            String str = "";
            int sec = time2 / 60 % 60;
            if (sec < 10) {
                str += "0";
            }
            str += sec;
            return str;
        }

        private String minutesOf(int time2) {
            String str = "";
            int sec = time2 / 60 / 60 % 60;
            if (sec < 10) {
                str += "0";
            }
            str += sec;
            return str;
        }

        private String hoursOf(int time2) {
            String str = "";
            int sec = time2 / 60 / 60 / 60;
            if (sec < 10) {
                str += "0";
            }
            str += sec;
            return str;
        }

        public bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] inputAdapters) {
            // Any fresh button press restarts the idle count toward the demo.
            if (inputAdapters[0].getFirstPressedUnrepeatButton() != -1) {
                titlecounter = 0;
            }

            bool title = engine.windowCollection.isWindowShown("title");
            if (title) {
                titlecounter++;
            }
            // The count only grows while the title window is shown, and the exact match requests
            // the demo once per run of this state.
            if (titlecounter == 600) {
                res.set("strider", 0);
                parentStateManager.next("demo", TIME_TO_START, res);
            }

            // Only the first frame after a start action sees 30, because the decrement follows in
            // the same frame. That frame clears the window and plays the jingle, and 30 frames
            // later the count reaches 0 and the game starts.
            if (timeToStart == TIME_TO_START) {
                engine.windowCollection.showWindow("", true);
                gameStartJingle.play(1, false);
            }
            if (timeToStart > 0) {
                timeToStart--;
                if (timeToStart == 0) {
                    // The flag is sent as 1 or 0 because the result holds integers.
                    res.set("strider", strider ? 1 : 0);
                    parentStateManager.next("gameplay", 60, res);
                    return true;
                }
            }
            if (goToTitle) {
                engine.windowCollection.showWindow("title", true);
                goToTitle = false;
            }
            else {
                // While the donate window is open, a game no longer reported as trial for "*"
                // switches to the "donate_done" window. This check is skipped on the frame the
                // title is reopened.
                if (engine.windowCollection.isWindowShown("donate") && !StaticHolder.resources.isTrialGame("*")) {
                    engine.windowCollection.showWindow("donate_done", true);
                }
            }
            return true;
        }

        public void draw() {
            whiteSquare.draw(176,96,0,0,0,1,1, 0.4f, 11f, 6f, 2f, 0.2f, 0.5f, 0.2f, false);
            if (this.engine.windowCollection.isWindowShown("title") || !this.engine.windowCollection.isWindowShown()) {
                font.drawText(116, 172, "(C) Wide Pixel Games", 1, Font.BLUE, Font.WHITE);
            }
        }

        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
            return false;
        }

        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
            return false;
        }

        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
            
        }

        public void objectDead(GameObject go, Engine e) {
            
        }

        public V2 getBackgroundPosition() {
            return backgroundPosition;
        }

        public void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
            
        }

        public void done(Engine engine) {
            // Showing an empty window name is the same call used when the start countdown begins.
            engine.windowCollection.showWindow("", true);
        }

        /// <summary>
        /// Only `parameter` is compared; `action` is ignored. The checks are independent, so a
        /// start action that arrives during a countdown restarts it at 30 and may change the
        /// strider flag.
        /// </summary>
        public void actionFired(string action, string parameter) {
            if ("start_game".Equals(parameter)) {
                strider = false;
                timeToStart = TIME_TO_START;
            }
            if ("start_game_strider".Equals(parameter)) {
                strider = true;
                timeToStart = TIME_TO_START;
            }
            if ("upload_hiscore".Equals(parameter)) {
                // The title window is reopened on the next frame through `goToTitle`.
                StaticHolder.resources.uploadHiscore(hiscore, "");
                goToTitle = true;
            }
            if ("donate_99".Equals(parameter)) {
                // Each purchase option passes its own product id for product 0, then returns to
                // the title on the next frame.
                StaticHolder.resources.buyGame(0, "xseed-donate-99");
                goToTitle = true;
            }
            if ("donate_199".Equals(parameter)) {
                StaticHolder.resources.buyGame(0, "xseed-donate-199");
                goToTitle = true;
            }
            if ("donate_299".Equals(parameter)) {
                StaticHolder.resources.buyGame(0, "xseed-donate-299");
                goToTitle = true;
            }
        }

        public ColoredCharacterIntArray getTextFor(String text) {
            if ("${hiscore}".Equals(text)) {
                return toCCIA(hiscoreText);
            }
            return nullCcia;
        }

        /// <summary>
        /// The array is sized to the text length and every character is coloured white.
        /// </summary>
        private ColoredCharacterIntArray toCCIA(String txt) {
            ColoredCharacterIntArray ccia = new ColoredCharacterIntArray(txt.Length);
            ccia.add(txt, Font.WHITE);
            return ccia;
        }
    }
}
