/*
 * Creates the game object for a requested game name and returns it to the caller as an
 * EngineCallback. The static platform codes and game-name keys are what callers pass in. The start
 * method compares the name against each key in turn and builds the matching game. Each game's
 * constructor takes a different subset of the arguments: some take the platform, some the
 * press-start text and flag, and BeastSTG also takes the width.
 */
using System;

using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;

namespace com.alrania.games
{
    public class GameStart
    {
        /// <summary>
        /// Platform codes are forwarded to some game constructors; Flowers, for example, compares
        /// its platform argument with XBOX and PC.
        /// </summary>
        public static int XBOX = 0;
        public static int OUYA = 1;
        public static int PC = 2;
        public static int VITA = 3;
        public static int RETROSPELSMASSAN = 4;
        public const int MOBILE = 5;
        public const int WIIU = 6;
        /// <summary>
        /// Game-name keys that start matches with case-sensitive string.Equals, so "Oscar" would
        /// match nothing.
        /// </summary>
        public static string TEST = "test";
        public static string OSCAR = "oscar";
        public static string OSCAR_2 = "oscar2";
        public static string KNG = "kng";
        public static string FEATHERED_ORDBS = "feathered";
        public static string ZOMBIE = "zombie";
        public static string FLOWERS = "flowers";
        public static string DARK_SEED = "darkflowers";
        public static string TWINTIGERSHARK = "twintigershark";
        public static string BEAST_STG = "beaststg";
        public static string PIG = "pig";
        public static string KNIGHTSLASH = "knightslash";

        /// <summary>
        /// gameName must not be null, because Equals is called on it. The first key that matches
        /// wins, and any unmatched name falls through to return null.
        /// </summary>
        public virtual EngineCallback start(string gameName, int platform, string showPressStartScreenText, bool showPressStartScreen, int width, int height)
        {
            EngineCallback game = null;

            if (gameName.Equals(OSCAR))
            {
                // Both Oscar keys build the same class and differ only in the last argument: 1 for
                // OSCAR and 2 for OSCAR_2.
                game = new Oscar(platform, showPressStartScreenText, showPressStartScreen, 1);
            }
            else if (gameName.Equals(OSCAR_2))
            {
                game = new Oscar(platform, showPressStartScreenText, showPressStartScreen, 2);
            }
            else if (gameName.Equals(KNG))
            {
                game = new kng.KnightAndGrail(showPressStartScreenText, showPressStartScreen);
            }
            else if (gameName.Equals(FEATHERED_ORDBS))
            {
                game = new feathered.FeatheredOrbs(showPressStartScreenText, showPressStartScreen);
            }
            else if (gameName.Equals(ZOMBIE))
            {
                game = new zombie.Zombie(showPressStartScreenText, showPressStartScreen);
            }
            else if (gameName.Equals(FLOWERS))
            {
                // FLOWERS and DARK_SEED share one class; the variant constant chosen here later
                // decides which state Flowers starts in.
                game = new flowers.Flowers(platform, flowers.Flowers.GAME_PRO_SEED);
            }
            else if (gameName.Equals(DARK_SEED))
            {
                game = new flowers.Flowers(platform, flowers.Flowers.GAME_DARK_SEED);
            }
            else if (gameName.Equals(TWINTIGERSHARK))
            {
                game = new twintigershark.TwinTigerShark(platform);
            }
            else if (gameName.Equals(BEAST_STG))
            {
                game = new beaststg.BeastSTG(platform, showPressStartScreen, width);
            }
            else if (gameName.Equals(PIG))
            {
                game = new pig.Pig();
            }
            else if (gameName.Equals(KNIGHTSLASH))
            {
                game = new knightslash.KnightSlash();
            }

            // Still null when no key matched, so callers must handle a null result.
            return game;
        }
    }
}
