/*
 * Runs a stage that is complete once three spiders have died. registerObjectDead counts qualifying
 * deaths, and draw shows three spider icons in the top-right corner that become solid as the count
 * rises. init must run before update and draw, because it resets the count and sets up the spider
 * icon object those two use. The stage also supplies a platform-special table weighted toward
 * spiders.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages {

    public class ThreeSpidersStage : Stage {

        private CharacterIntArray lengthCia = new CharacterIntArray(10);

        /// <summary>
        /// Spiders make up 4 of the 10 entries, chests and bats 2 each, and the ladybug and frog 1
        /// each.
        /// </summary>
        private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[10];

        private int numSpiders;

        private GameObject boardPieces;

        private Script script;

        private Engine engine;

        /// <summary>
        /// A single object drawn three times per frame as the progress icons, instead of three
        /// separate objects.
        /// </summary>
        private GameObject spiderObject = new GameObject();

        private ColorFormatedText title = new ColorFormatedText("Spiders");
        private ColorFormatedText text = new ColorFormatedText("Slay <255,128,0>3<255,255,255> Spiders!");

        /**
         * Instantiates a new three spiders stage.
         *
         * @param engine the engine
         * @param enemyCollection the enemy collection
         * @param boardPieces the board pieces
         * @param script the script
         */
        public ThreeSpidersStage(Engine engine, EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script) {
            randomPlatformSpecialTab[0] = enemyCollection.spider;
            randomPlatformSpecialTab[1] = enemyCollection.spider;
            randomPlatformSpecialTab[2] = enemyCollection.chest;
            randomPlatformSpecialTab[3] = enemyCollection.chest;
            randomPlatformSpecialTab[4] = enemyCollection.bat;
            randomPlatformSpecialTab[5] = enemyCollection.spider;
            randomPlatformSpecialTab[6] = enemyCollection.bat;
            randomPlatformSpecialTab[7] = enemyCollection.ladyBug;
            randomPlatformSpecialTab[8] = enemyCollection.frog;
            randomPlatformSpecialTab[9] = enemyCollection.spider;

            this.script = script;
            this.boardPieces = boardPieces;
            this.engine = engine;
        }

        public void setIcon(Engine engine, float x, float y, BoardTile tile) {
            if (!tile.isVisible()) {
                return;
            }
            boardPieces.position.x = x;
            boardPieces.position.y = y;
            boardPieces.animationRunnerVariables.animation = 4;
            engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null);
        }

        public PlatformSpecial[] getPlatformSpecialTab() {
            return randomPlatformSpecialTab;
        }

        public bool isStageComplete(int time) {
            // Uses >= so that kills past the third still count as complete.
            return numSpiders >= 3;
        }

        public void init() {
            numSpiders = 0;
            // Re-initialises the icon from the shared boardPieces template with the same animation
            // as the board icon, so the icon also restarts when a new stage begins.
            spiderObject.init(0, boardPieces, script, 0);
            spiderObject.animationRunnerVariables.animation = 4;
        }

        public void update(int time) {
            // Advances only the icon's animation; the count changes only through
            // registerObjectDead.
            this.engine.gameObjectManager.updateSimple(spiderObject);
        }

        public void draw(Font font, int time) {
            // Icons sit at x = 760, 710 and 660. With numSpiders = 1 only the rightmost is drawn
            // at full alpha, and the other two at 0.25.
            for (int i = 0; i < 3; i++) {
                spiderObject.alpha = 0.25f;
                if (numSpiders > i) {
                    spiderObject.alpha = 1f;
                }
                spiderObject.position.x = 760 - 50 * i;
                spiderObject.position.y = 40;
                this.engine.gameObjectManager.drawSimple(spiderObject);
            }
        }

        /// <summary>
        /// Counts only objects whose properties name is "enemies.g2d" and whose extraInteger is 2;
        /// any other death leaves the count unchanged.
        /// </summary>
        public void registerObjectDead(GameObject gameObject) {
            if ("enemies.g2d".Equals(gameObject.propertiesName)) {
                switch (gameObject.extraInteger) {
                    case 2:
                        numSpiders++;
                        break;
                }
            }
        }

        public int[] getPickupTypeTab() {
            return null;
        }

        public ColorFormatedText getTitle() {
            return title;
        }

        public ColorFormatedText getText() {
            return text;
        }
    }
}
