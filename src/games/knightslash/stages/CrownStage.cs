/*
 * Marks board tiles with a crown icon and keeps the created icon object on the tile. Every other
 * member is an empty stub: the stage never reports itself complete, and it returns null for its
 * specials, pickups, title and text.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash.stages {

    public class CrownStage : Stage {

        private GameObject boardPieces;

        private Script script;

        public CrownStage(EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script) {
            this.boardPieces = boardPieces;
            this.script = script;
        }

        /// <summary>
        /// Returns early for hidden tiles. The first argument to addObject is 0 when the tile alpha
        /// is exactly 1 and 20 otherwise. Unlike the spike and spider stages, it stores the new
        /// object on the tile, so Stages.clear can remove it through removeBoardPieceObject.
        /// </summary>
        public void setIcon(Engine engine, float x, float y, BoardTile tile) {
            if (!tile.isVisible()) {
                return;
            }
            boardPieces.position.x = x;
            boardPieces.position.y = y;
            boardPieces.animationRunnerVariables.animation = 12;
            // Moves the shared boardPieces template and sets its animation before addObject, so
            // the template must be set up on every call.
            tile.setBoardPieceObject(engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null));
        }

        public PlatformSpecial[] getPlatformSpecialTab() {
            return null;
        }

        public bool isStageComplete(int time) {
            return false;
        }

        public void init() {
        }

        public void update(int time) {
        }

        public void draw(Font font, int time) {
        }

        public void registerObjectDead(GameObject gameObject) {
        }

        public int[] getPickupTypeTab() {
            return null;
        }

        public ColorFormatedText getTitle() {
            return null;
        }

        public ColorFormatedText getText() {
            return null;
        }
    }
}
