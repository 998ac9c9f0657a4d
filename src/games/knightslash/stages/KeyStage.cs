/*
 * Runs a stage that ends once the key pickup is collected. The constructor fills a ten-slot table
 * of platform specials, with different contents for the first such stage; a special that appears
 * more than once in the table takes up more slots. registerObjectDead watches for a pickups.g2d
 * object with extraInteger 3 and sets the found flag, which isStageComplete returns and draw uses
 * to show the key icon faded or at full alpha. init must run before each play to reset that flag
 * and rebuild the icon object.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.platformspecials;
using com.alrania.games.knightslash.states;
using System;

namespace com.alrania.games.knightslash.stages
{
    public class KeyStage : Stage
    {
        private GameObject boardPieces;
        private Script script;
        private bool keyFound;
        private GameObject keyObject = new GameObject();
        private ColorFormatedText title = new ColorFormatedText("Key");
        private ColorFormatedText text = new ColorFormatedText("Find a <255,128,0>Key!");
        private ColorFormatedText textFirst = new ColorFormatedText("Find the <255,128,0>Key<255,255,255> to the Castle!");
        /// <summary>
        /// Default contents: two bats, one frog, three chests, one spider, one lady bug and two
        /// keys. The first variant swaps in a null special, two lady bugs, four chests and one
        /// frog, and keeps the two keys.
        /// </summary>
        private PlatformSpecial[] randomPlatformSpecialTab = new PlatformSpecial[10];
        private Engine engine;
        private bool first;

        public KeyStage(Engine engine, EnemyAndItemsCollection enemyCollection, GameObject boardPieces, Script script,
                bool first)
        {
            this.boardPieces = boardPieces;
            this.script = script;
            randomPlatformSpecialTab[0] = enemyCollection.bat;
            randomPlatformSpecialTab[1] = enemyCollection.frog;
            randomPlatformSpecialTab[2] = enemyCollection.bat;
            randomPlatformSpecialTab[3] = enemyCollection.chest;
            randomPlatformSpecialTab[4] = enemyCollection.chest;
            randomPlatformSpecialTab[5] = enemyCollection.chest;
            randomPlatformSpecialTab[6] = enemyCollection.spider;
            randomPlatformSpecialTab[7] = enemyCollection.ladyBug;
            randomPlatformSpecialTab[8] = enemyCollection.key;
            randomPlatformSpecialTab[9] = enemyCollection.key;
            this.first = first;
            if (first)
            {
                randomPlatformSpecialTab[0] = enemyCollection.nullSpecial;
                randomPlatformSpecialTab[1] = enemyCollection.ladyBug;
                randomPlatformSpecialTab[2] = enemyCollection.ladyBug;
                randomPlatformSpecialTab[3] = enemyCollection.chest;
                randomPlatformSpecialTab[4] = enemyCollection.chest;
                randomPlatformSpecialTab[5] = enemyCollection.chest;
                randomPlatformSpecialTab[6] = enemyCollection.chest;
                randomPlatformSpecialTab[7] = enemyCollection.frog;
                randomPlatformSpecialTab[8] = enemyCollection.key;
                randomPlatformSpecialTab[9] = enemyCollection.key;
            }

            this.engine = engine;
        }

        public void setIcon(Engine engine, float x, float y, BoardTile tile)
        {
            if (tile.isVisible())
            {
                boardPieces.position.x = x;
                boardPieces.position.y = y;
                boardPieces.animationRunnerVariables.animation = 2;
                // A fully opaque tile goes in with 0 as the first argument; any other alpha uses
                // 20.
                engine.gameObjectManager.addObject(tile.alpha == 1 ? 0 : 20, 4, boardPieces, script, null);
            }
        }

        public PlatformSpecial[] getPlatformSpecialTab()
        {
            return randomPlatformSpecialTab;
        }

        public bool isStageComplete(int time)
        {
            // The time argument is ignored; completion depends only on the key flag.
            return keyFound;
        }

        public void init()
        {
            keyFound = false;
            // Rebuilt from the board pieces template with animation 2 on each init, matching the
            // animation setIcon uses for the board.
            keyObject.init(0, boardPieces, script, 0);
            keyObject.animationRunnerVariables.animation = 2;
        }

        public void update(int time)
        {
            engine.gameObjectManager.updateSimple(keyObject);
        }

        public void draw(Font font, int time)
        {
            // Alpha is reset to 0.25 on every draw and raised to 1 only once the key is found. The
            // position is also rewritten to 760, 40 each time.
            keyObject.alpha = 0.25f;
            if (keyFound)
            {
                keyObject.alpha = 1;
            }
            keyObject.position.x = 760;
            keyObject.position.y = 40;
            engine.gameObjectManager.drawSimple(keyObject);
        }

        public void registerObjectDead(GameObject gameObject)
        {
            if ("pickups.g2d".Equals(gameObject.propertiesName) && gameObject.extraInteger == 3)
            {
                keyFound = true;
            }
        }

        public int[] getPickupTypeTab()
        {
            return null;
        }

        public ColorFormatedText getTitle()
        {
            return title;
        }

        public ColorFormatedText getText()
        {
            // The first variant gets the longer instruction that names the castle.
            if (first)
            {
                return textFirst;
            }
            return text;
        }
    }
}
