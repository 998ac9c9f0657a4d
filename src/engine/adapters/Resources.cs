/*
 * Gathers platform services for files and persistence: streams, text and script loading, number
 * parsing, sound and music, hiscores, store purchases, screen settings, sharing and ads.
 */
using System.Runtime;
using com.alrania.engine.util;
namespace com.alrania.engine.adapters
{
	public interface Resources
	{
		Stream startStream(string filename);
		/// <summary>
		/// Returns the loaded text data as a two-level string array rather than one string.
		/// </summary>
		string[][] loadTextDataFileAsString(string filename);
		string loadTextFileAsString(string filename);
		string getPropertyFilename(string filename);
		int parseIntFromString(string value);
		float parseFloatFromString(string value);
		long parseLongFromString(string value);
		string getAnimationFilename(string value);
		string[] loadScript(string filename);
		/// <summary>
		/// The parse methods above return plain values, so an error is reported through this
		/// separate bool query.
		/// </summary>
		bool wasParsError();
		SoundAdapter loadSound(string filename);
		SoundAdapter loadMusic(string filename);
		string getUsername(int userNumber);
		bool buyGame(int controllerIndex, string product);
		bool isTrialGame(string product);
		/// <summary>
		/// Save and load both take a caller-supplied HiscoreEntry array and a file name and return
		/// a bool.
		/// </summary>
		bool saveHiscores(HiscoreEntry[] entries, string filename);
		bool loadHiscores(HiscoreEntry[] entries, string filename);
		bool uploadHiscore(HiscoreEntry entry, string hiscoreName);
		Image2D getQRCodeForHiscoreEntryUpload(HiscoreEntry entry, string gamename, string hiscoreName);
		void changeScreenSize(bool fullScreen);
		void setScreenRotation(float rotation);
		void setWallPaper(int num);
		/// <summary>
		/// saveString and loadString write and read one string under a file name.
		/// </summary>
		void saveString(string data, string filename);
		string loadString(string filename);
		string getVersion();
		void shareToFacebook(string title, string text, string link);
		bool canShareToFacebook();
		void showAd(bool show);
		void setVolume(bool soundEffect, float volume);
	}
}
