/*
 * A board stage that is complete when the elapsed time equals a target picked at random in init.
 * The target is a whole number of MULTIPLIER-tick units, from 4 to 8. The stage supplies a
 * ten-slot table of platform specials, places a board-piece icon on visible tiles, and draws
 * elapsed and target units. Its per-frame update, death tracking, pickups, title and text are
 * empty or return null.
 */
using com.alrania.games.knightslash.states;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;


namespace com.alrania.games.knightslash.stages
{
    public class DoorStage : Stage
    {

        /// <summary>
        /// Number of time ticks in one displayed unit.
        /// </summary>
        private const int MULTIPLIER = 300;

        private CharacterIntArray lengthCia = new CharacterIntArray(10);
        private int time;
        private GameObject boardPieces;
        private Script script;
        /// <summary>
        /// Ten slots filled by repetition: two null specials, three chests, two spiders and three
        /// frogs.
        /// </summary>
        private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[10];

        public DoorStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script)
        {
            this.boardPieces = boardPieces;
            this.script = script;
            randomPlatformSpecialTab[0] = enemyCollection.nullSpecial;
            randomPlatformSpecialTab[1] = enemyCollection.nullSpecial;
            randomPlatformSpecialTab[2] = enemyCollection.chest;
            randomPlatformSpecialTab[3] = enemyCollection.chest;
            randomPlatformSpecialTab[4] = enemyCollection.chest;
            randomPlatformSpecialTab[5] = enemyCollection.spider;
            randomPlatformSpecialTab[6] = enemyCollection.frog;
            randomPlatformSpecialTab[7] = enemyCollection.frog;
            randomPlatformSpecialTab[8] = enemyCollection.frog;
            randomPlatformSpecialTab[9] = enemyCollection.spider;
        }

        public virtual void setIcon(Engine engine, float x, float y, BoardTile tile)
        {
            // Hidden tiles get no icon and keep their current board-piece object.
            if (!(tile.isVisible()))
            {
                return ;
            }
            boardPieces.position.x = x;
            boardPieces.position.y = y;
            boardPieces.animationRunnerVariables.animation = 5;

            // The first argument is 0 only when tile.alpha is exactly 1 and 20 otherwise; the
            // created object is stored on the tile.
            tile.setBoardPieceObject(engine.gameObjectManager.addObject(((tile.alpha == 1f)) ? (0) : (20), 4, boardPieces, script, null));

        }

        public virtual PlatformSpecial[] getPlatformSpecialTab()
        {
            return randomPlatformSpecialTab;
        }

        /// <summary>
        /// Uses exact equality, so the stage completes only on the tick where time equals the
        /// target, not on later ticks.
        /// </summary>
        public virtual bool isStageComplete(int time)
        {
            return time == this.time;
        }

        public virtual void init()
        {
            // random() * 5 is truncated, so if random() returns a value in [0, 1) the unit count
            // is 4 to 8; a value of 0.5 gives (4 + 2) * 300 = 1800.
            time = (4 + (int) (StaticHolder.math.random() * 5)) * MULTIPLIER;
        }

        public virtual void update(int time)
        {

        }

        public virtual void draw(Font font, int time)
        {
            lengthCia.reset();
            // Integer division shows whole units; elapsed 1750 against a target of 1800 reads
            // "5/6".
            lengthCia.add(time / MULTIPLIER);
            lengthCia.add("/");
            lengthCia.add(this.time / MULTIPLIER);
            // Drawn anchored at 768,10 in black and white.
            font.drawAnchoredText(768, 10, lengthCia, 1, Font.BLACK, Font.WHITE, 1f, 1);
        }

        public virtual void registerObjectDead(GameObject gameObject)
        {

        }

        /// <summary>
        /// The pickup table, title and text are all null for this stage, so callers must accept
        /// null.
        /// </summary>
        public virtual int[] getPickupTypeTab()
        {
            return null;
        }

        public virtual ColorFormatedText getTitle()
        {
            return null;
        }

        public virtual ColorFormatedText getText()
        {
            return null;
        }
    }
}
