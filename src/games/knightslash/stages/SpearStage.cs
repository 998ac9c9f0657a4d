/*
 * A spear trap stage in which each run lasts a random 600 or 900 ticks. The stage reports complete
 * when the caller's time reaches that target, and it draws progress toward it as a bar. Its
 * platform-special table holds three spears, two chests and one empty special. setIcon places the
 * shared board piece, set to animation 7, on each visible tile. It has no per-tick logic, no death
 * handling and no pickup table.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages
{

    public class SpearStage : Stage
    {
        /// <summary>
        /// Stage length is counted in units of 300 ticks.
        /// </summary>
        private const int MULTIPLIER = 300;
        private int time;
        private CharacterIntArray lengthCia = new CharacterIntArray(10);
        private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[6];
        private GameObject boardPieces;
        private Script script;
        private ProgressBar progressBar;
        private ColorFormatedText title = new ColorFormatedText("Spear Trap");
        private ColorFormatedText text = new ColorFormatedText("Beware of the <255,128,0>Spears!");

        public SpearStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script, ProgressBar progressBar)
        {
            // Spears fill three of the six slots, chests two and the empty special one.
            randomPlatformSpecialTab[0] = enemyCollection.spear;
            randomPlatformSpecialTab[1] = enemyCollection.spear;
            randomPlatformSpecialTab[2] = enemyCollection.spear;
            randomPlatformSpecialTab[3] = enemyCollection.chest;
            randomPlatformSpecialTab[4] = enemyCollection.nullSpecial;
            randomPlatformSpecialTab[5] = enemyCollection.chest;
            this.progressBar = progressBar;
            this.boardPieces = boardPieces;
            this.script = script;
        }

        public void setIcon(Engine engine, float x, float y, BoardTile tile)
        {
            if (!tile.isVisible())
            {
                // Invisible tiles get no icon.
                return;
            }
            this.boardPieces.position.x = x;
            this.boardPieces.position.y = y;
            // One boardPieces object is moved and re-animated on every call before it is handed to
            // addObject.
            this.boardPieces.animationRunnerVariables.animation = 7;
            // The first argument is 0 for a fully opaque tile and 20 for any other alpha.
            engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null);
        }

        public PlatformSpecial[] getPlatformSpecialTab()
        {
            return randomPlatformSpecialTab;
        }

        public bool isStageComplete(int time)
        {
            // Exact equality: this is true only on the single tick where time matches the target
            // chosen in init.
            return time == this.time;
        }

        public void init()
        {
            // For example, random() of 0.7 gives (2 + 1) * 300 = 900, and 0.2 gives 600. init must
            // run before the stage is drawn or checked, or the target stays 0.
            time = (2 + (int)(StaticHolder.math.random() * 2)) * MULTIPLIER;
        }

        public void update(int time)
        {
        }

        public void draw(Font font, int time)
        {
            // The bar receives the current time and the target from init.
            progressBar.draw(time, this.time);
        }

        public void registerObjectDead(GameObject gameObject)
        {
        }

        public int[] getPickupTypeTab()
        {
            // Callers get null, not an empty array, when this stage has no pickup types.
            return null;
        }

        public ColorFormatedText getTitle()
        {
            return title;
        }

        public ColorFormatedText getText()
        {
            return text;
        }
    }
}
