/*
 * Shows a timed logo screen, then hands over to the state named nextStage. init clears the scene
 * and all objects and restarts the frame counter. frameUpdate jumps ahead on an unrepeated press
 * of input 4 or 6 on the first adapter, with a sound and result "start" = 1. Otherwise, after 180
 * frames, it passes "start" = 0; both paths go through parentStateManager.next with 30. The
 * remaining callbacks do nothing or return false or null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using com.alrania.games.flowers;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine;
using com.alrania.engine.font;

namespace com.alrania.games.flowers.appstates {
    public class AppStateLogos : AppState {
        private int logosTimer= 0;
        private Font font;
        V2 bkgPos = new V2();
        /// <summary>
        /// One result object is reused, and each path sets "start" before passing it on.
        /// </summary>
        AppStateResult res = new AppStateResult(1);
        Image2D taldarelLogo;
        int platform;
        string nextStage;

        public AppStateLogos(Engine engine, int platform, string nextStage) {
            this.nextStage = nextStage;
            this.platform = platform;
            font = engine.getFontCollection().getFont("font.png");
            taldarelLogo = engine.imageCollection.getImage("unsourced/taldarel_logo.png");
            res.put("start", 0);
        }
        public void init(Engine engine, AppStateResult lastStateResult, AppStateManager parentStateManager) {
            engine.setNullScene();
            engine.gameObjectManager.clearAll();
            // Resetting the counter makes a re-entered logo screen run its full 180 frames again.
            logosTimer= 0;
        }

        public bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] inputAdapters) {
            if (inputAdapters[0].isPressedUnrepeated(4) || inputAdapters[0].isPressedUnrepeated(6)) {
                engine.soundEffectCollection.get("sounds/ping.wav").play(1, false);
                res.set("start", 1);
                parentStateManager.next(nextStage, 30, res);
                return true;
            }
            logosTimer++;
            // The equality test makes the timed transition fire on one frame only, because the
            // counter keeps rising afterwards.
            if (logosTimer == 180) {
                res.set("start", 0);
                parentStateManager.next(nextStage, 30, res);
            }

            return true;
        }
        

        public void draw() {
            // Sponsor text and logo are drawn only when platform equals GameStart.OUYA; on other
            // platforms this state draws nothing.
            if (platform != GameStart.OUYA) {
                return;
            }
            font.drawText(107, 48, "Sponsored by TALDAREL.EXAMPLE", 0);
            taldarelLogo.draw(176, 96, 0, 0, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);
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
            return bkgPos;
        }

        public void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine) {
        }


        public void done(Engine engine) {
        }

        public ColoredCharacterIntArray getTextFor(string text) {
            return null;
        }
    }
}
