/*
 * Supplies per-game settings: save name, music for each screen and stage, intro scene, window
 * names and first stage number.
 */
using System.Runtime;
namespace com.alrania.games
{
	public interface OscarConfig
	{
		string getSaveName();
		string getMusicTitle();
		string getMusicBoss();
		string getMusicStage(int stageNumber);
		string getMusicEnding();
		string getMusicGain();
		string getMusicCharSelect();
		string getIntroScene();
		string getTitleScreenWindow();
		string getGoodEndingWindow();
		int getFirstStage();
	}
}
