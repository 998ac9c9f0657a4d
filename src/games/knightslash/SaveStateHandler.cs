/*
 * Tracks whether a usable save exists, using the string keys "gotsave" and "version". A save
 * counts only when "gotsave" is "true" and the stored version equals LATEST_VERSION. Saving and
 * loading of the data itself are delegated to the board game and the slash game.
 */
using com.alrania.engine.adapters;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash
{
    public class SaveStateHandler
    {
        private const string LATEST_VERSION = "1.0";

        private BoardGame boardgame;
        private SlashGame slashGame;
        public bool gotSaveFile;

        public SaveStateHandler(BoardGame boardgame, SlashGame slashGame)
        {
            this.boardgame = boardgame;
            this.slashGame = slashGame;
            string save = StaticHolder.resources.loadString("gotsave");
            gotSaveFile = false;
            if ("true".Equals(save))
            {
                string version = StaticHolder.resources.loadString("version");
                // A save written under any other version string is treated as absent.
                if (LATEST_VERSION.Equals(version))
                {
                    gotSaveFile = true;
                }
            }
        }

        public virtual void save()
        {
            // The "true" flag is written last, after the version, tiles and profile, so a failure
            // earlier in save leaves the flag unset.
            StaticHolder.resources.saveString(LATEST_VERSION, "version");
            boardgame.saveTiles();
            slashGame.savePlayerProfile();
            gotSaveFile = true;
            StaticHolder.resources.saveString("true", "gotsave");
        }

        public virtual void clear()
        {
            // Only the flag is reset; the saved tiles, profile and version are left in place.
            StaticHolder.resources.saveString("false", "gotsave");
            gotSaveFile = false;
        }

        /// <summary>
        /// Does not check gotSaveFile; callers are expected to check it first.
        /// </summary>
        public virtual void load()
        {
            boardgame.loadTiles();
            slashGame.loadPlayerProfile();
        }
    }
}
