/*
 * Loads the game-over text once from a resource file at construction.
 */
using com.alrania.engine.adapters;

namespace com.alrania.games.kng {
	public class DiverseTexts {
		public string gameOver;
		
		public DiverseTexts () {
			gameOver = StaticHolder.resources.loadTextFileAsString ("windows/game_over_text.txt");
		}
	}
}
