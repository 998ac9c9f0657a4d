/*
 * Runs a timed spike stage: init picks a random target time, draw passes the current and target
 * times to the shared progress bar, and the stage is complete when the passed time reaches the
 * target exactly. It supplies a fixed table of platform specials weighted toward spikes and puts a
 * spike icon on visible board tiles.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages {

    public class SpikeStage : Stage {

        /// <summary>
        /// Scales the random 2 or 3 from init into ticks.
        /// </summary>
        private const int MULTIPLIER = 300;

        private CharacterIntArray lengthCia = new CharacterIntArray(10);

        /// <summary>
        /// Four of the six entries are spikes, one is a spider and one is a chest, so a uniform
        /// pick from it gives spikes 4 times in 6.
        /// </summary>
        private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[6];

        private int time;

        private GameObject boardPieces;

        private Script script;

        private ProgressBar progressBar;

        private ColorFormatedText title = new ColorFormatedText("Spike Trap");
        private ColorFormatedText text = new ColorFormatedText("Jump over the <255,128,0>Spikes");

        /**
         * Instantiates a new spike stage.
         *
         * @param enemyCollection the enemy collection
         * @param boardPieces the board pieces
         * @param script the script
         * @param progressBar the progress bar
         */
        public SpikeStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script, ProgressBar progressBar) {
            randomPlatformSpecialTab[0] = enemyCollection.spike;
            randomPlatformSpecialTab[1] = enemyCollection.spike;
            randomPlatformSpecialTab[2] = enemyCollection.spike;
            randomPlatformSpecialTab[3] = enemyCollection.spike;
            randomPlatformSpecialTab[4] = enemyCollection.spider;
            randomPlatformSpecialTab[5] = enemyCollection.chest;

            this.progressBar = progressBar;
            this.boardPieces = boardPieces;
            this.script = script;
        }

        /// <summary>
        /// Reuses the shared boardPieces template with animation 3 and does not keep the created
        /// object on the tile.
        /// </summary>
        public void setIcon(Engine engine, float x, float y, BoardTile tile) {
            if (!tile.isVisible()) {
                return;
            }
            boardPieces.position.x = x;
            boardPieces.position.y = y;
            boardPieces.animationRunnerVariables.animation = 3;
            engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null);
        }

        public PlatformSpecial[] getPlatformSpecialTab() {
            return randomPlatformSpecialTab;
        }

        public bool isStageComplete(int time) {
            // Completion needs exact equality, so it is true only on the call whose time matches
            // the target.
            return time == this.time;
        }

        public void init() {
            // For a random value in [0,1), (int)(random * 2) is 0 or 1, so the target is 2 × 300 =
            // 600 or 3 × 300 = 900.
            this.time = (2 + (int)(StaticHolder.math.random() * 2)) * MULTIPLIER;
        }

        public void update(int time) {
        }

        public void draw(Font font, int time) {
            this.progressBar.draw(time, this.time);
        }

        public void registerObjectDead(GameObject gameObject) {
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
