/*
 * Builds one instance of every stage type and assigns stage numbers to a 10×6 board of tiles.
 * Tiles are indexed as tiles[x][y] and hold only a stage number, which indexes the stages array.
 * Weighted random tables drive the choice: a long table for a new board, another when a tile is
 * replaced after a door, and a third after the dragon is slain. create and the re-roll methods
 * only set numbers, while addIcons and randomizeNewExceptDoor ask each tile's stage to draw its
 * icon on a 68-pixel grid.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages {

    public class Stages {
        /// <summary>
        /// Indexed by the constants below, 0 to 14.
        /// </summary>
        public Stage[] stages = new Stage[15];

        public const int TIMED = 0;
        public const int FINAL = 1;
        public const int FIRST_KEY = 2;
        public const int SPIKE = 3;
        public const int DOOR = 4;
        public const int SPIDER = 5;
        public const int RUBY = 6;
        public const int AXE = 7;
        public const int SPEAR = 8;
        public const int SHORT_TIMED = 9;
        public const int CRUMBLING = 10;
        public const int MIST = 11;
        public const int KEY = 12;
        public const int DRAGON = 13;
        public const int CROWN = 14;

        /// <summary>
        /// Weighted table for a new board: TIMED, KEY 2/16 each, DOOR and SPIDER 3/16 each, and
        /// AXE, SPEAR, RUBY, SPIKE, CRUMBLING and MIST 1/16 each. FINAL, FIRST_KEY, SHORT_TIMED,
        /// DRAGON and CROWN never come from it.
        /// </summary>
        private int[] stageDistributionTab = new int[16];
        /// <summary>
        /// Used when a tile is replaced: SPIDER 3/8, RUBY 2/8, and SPIKE, AXE and SPEAR 1/8 each.
        /// </summary>
        private int[] stageDistributionTabAfterDoor = new int[8];

        /// <summary>
        /// Eight distinct stages, each drawn 1/8 of the time; this is the only table that contains
        /// DRAGON.
        /// </summary>
        private int[] stageDistributionTabAfterSlayedDragon = new int[8];

        /**
         * Instantiates the stages.
         *
         * @param engine the engine
         * @param boardPieces the board pieces
         * @param script the script
         * @param enemyCollection the enemy collection
         */
        public Stages(Engine engine, GameObject boardPieces, Script script, EnemyAndItemsCollection enemyCollection) {
            // One progress bar is shared by every stage that takes one.
            ProgressBar progressBar = new ProgressBar(engine);

            this.stages[TIMED] = new TimedStage(enemyCollection, progressBar);
            this.stages[FINAL] = new FinalStage(enemyCollection, boardPieces, script);
            // KeyStage is built twice; the last argument separates the first key from the ordinary
            // KEY stage.
            this.stages[FIRST_KEY] = new KeyStage(engine, enemyCollection, boardPieces, script, true);
            this.stages[SPIKE] = new SpikeStage(enemyCollection, boardPieces, script, progressBar);
            this.stages[DOOR] = new DoorStage(enemyCollection, boardPieces, script);
            this.stages[SPIDER] = new ThreeSpidersStage(engine, enemyCollection, boardPieces, script);
            this.stages[RUBY] = new RubyStage(engine, enemyCollection, boardPieces, script);
            this.stages[AXE] = new AxeStage(enemyCollection, boardPieces, script, progressBar);
            this.stages[SPEAR] = new SpearStage(enemyCollection, boardPieces, script, progressBar);
            this.stages[SHORT_TIMED] = new ShortTimedStage(enemyCollection, progressBar);
            this.stages[CRUMBLING] = new CrumbleStage(enemyCollection, boardPieces, script, progressBar);
            this.stages[MIST] = new MistStage(enemyCollection, boardPieces, script, progressBar);
            this.stages[KEY] = new KeyStage(engine, enemyCollection, boardPieces, script, false);
            this.stages[DRAGON] = new DragonStage(enemyCollection, boardPieces, script);
            this.stages[CROWN] = new CrownStage(enemyCollection, boardPieces, script);
            // Entries repeat to set weights: a stage listed three times is three times as likely
            // as one listed once.
            this.stageDistributionTab[0] = TIMED;
            this.stageDistributionTab[1] = TIMED;
            this.stageDistributionTab[2] = DOOR;
            this.stageDistributionTab[3] = DOOR;
            this.stageDistributionTab[4] = DOOR;
            this.stageDistributionTab[5] = KEY;
            this.stageDistributionTab[6] = KEY;
            this.stageDistributionTab[7] = SPIDER;
            this.stageDistributionTab[8] = SPIDER;
            this.stageDistributionTab[9] = SPIDER;
            this.stageDistributionTab[10] = AXE;
            this.stageDistributionTab[11] = SPEAR;
            this.stageDistributionTab[12] = RUBY;
            this.stageDistributionTab[13] = SPIKE;
            this.stageDistributionTab[14] = CRUMBLING;
            this.stageDistributionTab[15] = MIST;

            this.stageDistributionTabAfterDoor[0] = SPIKE;
            this.stageDistributionTabAfterDoor[1] = SPIDER;
            this.stageDistributionTabAfterDoor[2] = AXE;
            this.stageDistributionTabAfterDoor[3] = RUBY;
            this.stageDistributionTabAfterDoor[4] = SPIDER;
            this.stageDistributionTabAfterDoor[5] = SPIDER;
            this.stageDistributionTabAfterDoor[6] = SPEAR;
            this.stageDistributionTabAfterDoor[7] = RUBY;

            this.stageDistributionTabAfterSlayedDragon[0] = CRUMBLING;
            this.stageDistributionTabAfterSlayedDragon[1] = SPIKE;
            this.stageDistributionTabAfterSlayedDragon[2] = SPIDER;
            this.stageDistributionTabAfterSlayedDragon[3] = SPEAR;
            this.stageDistributionTabAfterSlayedDragon[4] = RUBY;
            this.stageDistributionTabAfterSlayedDragon[5] = MIST;
            this.stageDistributionTabAfterSlayedDragon[6] = AXE;
            this.stageDistributionTabAfterSlayedDragon[7] = DRAGON;
        }

        public Stage getStage(int stageNumber) {
            return this.stages[stageNumber];
        }

        /// <summary>
        /// Fills every tile at random, then writes the fixed tiles over it. The start row is
        /// written after FINAL, so if it covers tile (8,1) the start stages win there. startPos.x +
        /// 2 must stay within 0..9, or the DOOR assignment indexes past the board.
        /// </summary>
        public void create(V2int startPos, BoardTile[][] tiles) {
            for (int y = 0; y < 6; y++) {
                for (int x = 0; x < 10; x++) {
                    // Assuming random() is in [0,1), this gives an index from 0 to 15.
                    int stageNumberPos = (int)(StaticHolder.math.random() * stageDistributionTab.Length);
                    tiles[x][y].setStageNumber(stageDistributionTab[stageNumberPos]);
                }
            }
            tiles[8][1].setStageNumber(FINAL);

            tiles[startPos.x][startPos.y].setStageNumber(TIMED);
            tiles[startPos.x + 1][startPos.y].setStageNumber(FIRST_KEY);
            tiles[startPos.x + 2][startPos.y].setStageNumber(DOOR);
        }

        public void addIcons(float xx, float yy, Engine engine, BoardTile[][] tiles) {
            for (int y = 0; y < 6; y++) {
                for (int x = 0; x < 10; x++) {
                    // Tile (3,2) is placed at xx + 204, yy + 136.
                    float xxx = xx + x * 68;
                    float yyy = yy + y * 68;
                    int stageNumber = tiles[x][y].getStageNumber();
                    this.stages[stageNumber].setIcon(engine, xxx, yyy, tiles[x][y]);
                }
            }
        }

        public void clear(V2int cursorPos, BoardTile[][] tiles) {
            this.clear(cursorPos.x, cursorPos.y, tiles);
        }

        /// <summary>
        /// A cleared tile becomes SHORT_TIMED and loses the icon object stored on it, if any.
        /// </summary>
        public void clear(int posX, int posY, BoardTile[][] tiles) {
            tiles[posX][posY].setStageNumber(Stages.SHORT_TIMED);
            tiles[posX][posY].removeBoardPieceObject();
        }

        /// <summary>
        /// Uses the same 68-pixel grid as addIcons, so the new icon lands where the old one was.
        /// </summary>
        public void randomizeNewExceptDoor(float xx, float yy, Engine engine, int posX, int posY, BoardTile[][] tiles) {
            //First, remove any leftover info in the tile that we are going to change
            tiles[posX][posY].removeBoardPieceObject();

            int r = (int)(StaticHolder.math.random() * stageDistributionTabAfterDoor.Length);
            int stageNumber = stageDistributionTabAfterDoor[r];
            tiles[posX][posY].setStageNumber(stageNumber);
            this.stages[stageNumber].setIcon(engine, xx + posX * 68, yy + posY * 68, tiles[posX][posY]);
        }

        /// <summary>
        /// Changes only the stage numbers: it removes no stored icon objects and creates no icons,
        /// so icons match the new numbers only after setIcon runs for each tile.
        /// </summary>
        public void reRandomAfterSlayedDragon(BoardTile[][] tiles) {
            for (int y = 0; y < 6; y++) {
                for (int x = 0; x < 10; x++) {
                    int stageNumberPos = (int)(StaticHolder.math.random() * stageDistributionTabAfterSlayedDragon.Length);
                    tiles[x][y].setStageNumber(stageDistributionTabAfterSlayedDragon[stageNumberPos]);
                }
            }
        }
    }
}
