/*
 * Implements the engine's resource adapter: it reads comma-separated text and script files from
 * the content folder, parses numbers, builds asset names for sounds, and stores high scores and
 * free-form strings in the application's isolated storage. The numeric parsers record their
 * outcome in a shared flag that callers read through wasParsError right after a parse. High scores
 * are written as seven-line records headed by a version marker, and loading also accepts two
 * older, shorter layouts. Purchase, trial, screen and wallpaper requests are passed on to the
 * Game1 instance given to the constructor. A QR code image is built from a score entry by encoding
 * an upload URL into a texture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using com.alrania.engine.adapters;
using com.alrania.engine.util;

using QRCode4CS;

using IxnoLin.Base;
using IxnoLin.Base.ExtensionMethods;
using IxnoLin.Base.Security.Hashing;

namespace GameEngine2D.AdapterImpls
{
    public class ResourcesImpl : Resources
    {
        /// <summary>
        /// Target for purchase, trial-mode, screen and wallpaper calls; also passed to every sound
        /// adapter this class creates.
        /// </summary>
        Game1 game;
        SoundAdapterImpl soundAdapterImpl;
        /// <summary>
        /// Set to false at the start of each int or float parse and to true when that parse fails;
        /// parseLongFromString leaves it unchanged.
        /// </summary>
        bool parseError;
        /// <summary>
        /// Player display names read by getUsername; valid indices are 0 to 3, and any other index
        /// throws IndexOutOfRangeException.
        /// </summary>
        public String[] name = new String[4];

        public ResourcesImpl(Game1 game)
        {
            this.game = game;
            name[0] = "Guest 1";
            name[1] = "Guest 2";
            name[2] = "Guest 3";
            name[3] = "Guest 4";
        }

        public com.alrania.engine.adapters.Stream startStream(String filename)
        {
            return new StreamImpl(filename);
        }

        /// <summary>
        /// Returns the file's text with lines that start with '#' removed and every kept line
        /// ending in "\n"; blank lines are kept, and a '#' after leading spaces does not count as a
        /// comment. An empty file gives "", and a file that cannot be opened gives null.
        /// </summary>
        public String loadTextFileAsString(String fileName)
        {
            List<String> lines = new List<string>();
            String content = "";
            StreamReader file;
            try
            {
                file = new StreamReader("Content/resources/" + fileName);
            }
            catch (Exception)
            {
                return null;
            }

            String line;
            while ((line = file.ReadLine()) != null)
            {
                if (!line.StartsWith("#"))
                {
                    content = content + line + "\n";
                }
            }
            file.Close();
            return content;
        }

        /// <summary>
        /// The result is indexed as data[field][line]: for the lines "a,b,c" and "d,e", rows is 3
        /// and cols is 2, so data[0] = {a,d}, data[1] = {b,e} and data[2] = {c,null}. Slots in
        /// short lines stay null.
        /// </summary>
        public string[][] loadTextDataFileAsString(String fileName)
        {
            List<String> lines = new List<string>();
            String[][] data;
            StreamReader file;
            try
            {
              file = new StreamReader("Content/resources/" + fileName);  
            }
            catch (Exception)
            {
                return null;
            }

            String line;
            while ((line = file.ReadLine()) != null)
            {
                // Only exactly empty lines are skipped; a line of spaces is kept and becomes a
                // column holding one "" after Trim and Split.
                if (!line.StartsWith("#") && !line.Equals(""))
                {
                    lines.Add(line);
                }
            }

            // Because getColLenght starts at 1, a file with no data lines yields one inner array
            // of length 0 rather than an empty outer array.
            int rows = getColLenght(lines);
            int cols = lines.Count;
            data = new String[rows][];
            for (int i = 0; i < rows; i++)
            {
                data[i] = new String[cols];
            }

            for (int col = 0; col < cols; col++)
            {
                String[] components = lines[col].Trim().Split(',');
                for (int row = 0; row < components.Length; row++)
                {
                    data[row][col] = components[row];
                }
            }
            file.Close();
            return data;
        }

        /// <summary>
        /// Counts comma-separated fields in the longest line, with a floor of 1; for "a,b,c" and
        /// "d,e" it returns 3.
        /// </summary>
        private int getColLenght(List<String> lines)
        {
            int rows = 1;
            for (int i = 0; i < lines.Count; i++)
            {
                int r = lines[i].Trim().Split(',').Length;
                if (r > rows)
                {
                    rows = r;
                }
            }
            return rows;
        }

        private int getRowLength(String line)
        {
            String[] components = line.Trim().Split(',');
            return components.Length;
        }

        /// <summary>
        /// Replaces the last extension with ".txt", so "ship.png" becomes "ship.txt"; a name with
        /// no '.' makes LastIndexOf return -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public String getPropertyFilename(String filename)
        {
            return filename.Substring(0, filename.LastIndexOf('.')) + ".txt";
        }

        /// <summary>
        /// Returns 0 on any failure, so a result of 0 is ambiguous; only wasParsError, checked
        /// before the next int or float parse, tells a parsed 0 apart from a failure.
        /// </summary>
        public int parseIntFromString(String value)
        {
            parseError = false;
            try
            {
                return int.Parse(value.Trim(), System.Globalization.NumberStyles.Integer);
            }
            catch (Exception)
            {

            }
            parseError = true;
            return 0;
        }

        public float parseFloatFromString(String value)
        {
            parseError = false;
            try
            {
                // The invariant culture makes '.' the decimal separator whatever the device's
                // locale.
                return float.Parse(value.Trim(), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {

            }
            parseError = true;
            return 0;
        }

        /// <summary>
        /// Cuts at the last "_a" and puts "_a" back, dropping what follows: "boss_a3.png" becomes
        /// "boss_a". A name without "_a" throws ArgumentOutOfRangeException.
        /// </summary>
        public string getAnimationFilename(string filename)
        {
            return filename.Substring(0, filename.LastIndexOf("_a")) + "_a";
        }

        /// <summary>
        /// Unlike loadTextFileAsString, each line is trimmed before the checks, so indented '#'
        /// lines and lines of only spaces are dropped too, and the kept lines are stored without
        /// their surrounding whitespace.
        /// </summary>
        public String[] loadScript(String filename)
        {
            List<String> lines = new List<string>();
            String[] content;
            StreamReader file;
            try
            {
                file = new StreamReader("Content/resources/" + filename);
            }
            catch (Exception)
            {
                return null;
            }
            String line;
            while ((line = file.ReadLine()) != null)
            {
                line = line.Trim();
                if (!line.StartsWith("#") && line.Length > 0)
                {
                    lines.Add(line);
                }
            }
            int size = lines.Count;
            content = new String[size];
            for (int i = 0; i < size; i++)
            {
                content[i] = lines[i];
            }
            file.Close();
            return content;
        }

        public bool wasParsError()
        {
            return parseError;
        }

        /// <summary>
        /// Strips the extension and adds the "resources/" prefix, so "shot.wav" becomes the asset
        /// name "resources/shot"; the false argument marks a sound effect rather than music. A name
        /// with no '.' throws in Substring.
        /// </summary>
        public SoundAdapter loadSound(string name)
        {
            int index = name.LastIndexOf('.');

            Console.WriteLine("loadSound {0} {1}", name, index);
            String soundname = "resources/" + name.Substring(0, index);
            return new SoundAdapterImpl(game, soundname, false);
        }

        public SoundAdapter loadMusic(string name)
        {
            int index = name.LastIndexOf('.');

            Console.WriteLine("loadMusic {0} {1}", name, index);
            String soundname = "resources/" + name.Substring(0, index);
            return new SoundAdapterImpl(game, soundname, true);
        }

        public String getUsername(int player)
        {
            return name[player];
        }

        /// <summary>
        /// The gameName argument is ignored; only the index reaches the game.
        /// </summary>
        public bool buyGame(int index, String gameName)
        {
            return game.buyGame(index);
        }

        public bool isTrialGame(String gameName)
        {
            return game.isInTrialMode();
        }

        /// <summary>
        /// Each entry becomes seven lines: the "3.0" marker, then tag, score, time, stage,
        /// difficulty and ship. CreateFile replaces any existing file, and any exception, including
        /// a null entry, returns false.
        /// </summary>
        public bool saveHiscores(HiscoreEntry[] entries, string filename)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream file = null;
                file = isoStore.CreateFile(filename);
                StreamWriter sw = new StreamWriter(file);

                for (int i = 0; i < entries.Length; i++)
                {
                    //write hiscoreEntryVersion
                    sw.WriteLine("3.0");   
                    sw.WriteLine(entries[i].tag);
                    sw.WriteLine("" + entries[i].score);
                    sw.WriteLine("" + entries[i].time);
                    sw.WriteLine("" + entries[i].stage);
                    sw.WriteLine("" + entries[i].difficulty);
                    sw.WriteLine("" + entries[i].ship);
                }
                sw.Flush();
                sw.Close();
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Entries are overwritten in place as they are read, so when parsing fails partway, for
        /// instance on a short file where ReadLine returns null and Trim throws, the earlier
        /// entries keep their loaded values while false is returned.
        /// </summary>
        public bool loadHiscores(HiscoreEntry[] entries, string filename)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream file = null;
                file = isoStore.OpenFile(filename, FileMode.Open);
                StreamReader sr = new StreamReader(file);

                for (int i = 0; i < entries.Length; i++)
                {
                    String hiscoreEntryVersion = sr.ReadLine();
                    if ("3.0".Equals(hiscoreEntryVersion))
                    {
                        //we got a new hiscore version
                        String tag = sr.ReadLine();
                        String scr = sr.ReadLine();
                        String time = sr.ReadLine();
                        String stage = sr.ReadLine();
                        String diff = sr.ReadLine();
                        String ssttaaggee = sr.ReadLine();
                        entries[i].tag = tag;
                        entries[i].score = int.Parse(scr.Trim(), NumberStyles.Integer);
                        entries[i].time = int.Parse(time.Trim(), NumberStyles.Integer);
                        entries[i].stage = stage;
                        entries[i].difficulty = diff;
                        entries[i].ship = int.Parse(ssttaaggee.Trim(), NumberStyles.Integer);
                    }
                    else if ("2.0".Equals(hiscoreEntryVersion))
                    {
                        String tag = sr.ReadLine();
                        String scr = sr.ReadLine();
                        String time = sr.ReadLine();
                        String stage = sr.ReadLine();
                        String diff = sr.ReadLine();
                        entries[i].tag = tag;
                        entries[i].score = int.Parse(scr.Trim(), NumberStyles.Integer);
                        entries[i].time = int.Parse(time.Trim(), NumberStyles.Integer);
                        entries[i].stage = stage;
                        entries[i].difficulty = diff;
                        entries[i].ship = 0;
                    }
                    else
                    {
                        //we got an old hiscore entry
                        String tag = hiscoreEntryVersion;
                        String scr = sr.ReadLine();
                        String time = sr.ReadLine();
                        entries[i].tag = tag;
                        entries[i].score = int.Parse(scr.Trim(), NumberStyles.Integer);
                        entries[i].time = int.Parse(time.Trim(), NumberStyles.Integer);
                        entries[i].stage = "";
                        entries[i].difficulty = "";
                        entries[i].ship = 0;
                    }
                }
                sr.Close();

                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// The fullScreen argument is not passed on; the game's changeAspect is called in either
        /// case.
        /// </summary>
        public void changeScreenSize(bool fullScreen)
        {
            game.changeAspect();
        }

        /// <summary>
        /// Parses twice, once for the log line and once for the result; a bad value throws inside
        /// the logging call and ends in the catch, returning 0.
        /// </summary>
        public long parseLongFromString(string value)
        {
            try
            {
                 
                Console.WriteLine("parseLongFromString {0} {1}", value, long.Parse(value.Trim()));
                
                return long.Parse(value.Trim());            
            }
            catch (Exception)
            {

            }            
            return 0;
        }

        /// <summary>
        /// Builds one URL with the game id, tag, score, full-version flag, an MD5 hex hash,
        /// version, time, difficulty, stage and ship, then draws it as a QR code with one texel per
        /// module.
        /// </summary>
        public Image2D getQRCodeForHiscoreEntryUpload(HiscoreEntry entry, String gamename, String hiscoreName)
        {
            String server = "http://www.gamescores.example/hiscores/register_hiscore.php";

            String game = gamename + hiscoreName;
            // The hash covers the UTF-8 bytes of tag, score and a fixed suffix joined without
            // separators, so a tag of "AB" with score 12 hashes the text "AB12" followed by that
            // suffix.
            byte[] checksum = (entry.tag + entry.score + "salt").ToUTF8();

            MD5 md5 = new MD5();
            String hash = md5.Hash(checksum).ToHex();

            String version = entry.difficulty;

            // Only the tag is URL-escaped, with spaces written as '+'; the other values are added
            // as they are. "t" is the negated trial flag, so a full version sends "True".
            String qrCodePlacement = server + "?g=" + game + "&p=xbox" + "&u=" + Uri.EscapeDataString(entry.tag).Replace("%20", "+")
                + "&s=" + entry.score + "&t=" + !isTrialGame("") + "&h=" + hash + "&v=" + getVersion() + "&tm=" + entry.time + "&diff=" + version + "&stage=" + entry.stage + "&ship=" + entry.ship;

            // Type 10 with the lowest error correction level fixes the symbol size, so
            // GetModuleCount returns the same value for every entry and the texture is always
            // square.
            QRCode qrCode = new QRCode(new Options(qrCodePlacement) { TypeNumber = 10, CorrectLevel = QRErrorCorrectLevel.L });
            qrCode.Make();

            int width = qrCode.GetModuleCount();
            int height = qrCode.GetModuleCount();
            
            Color[] colors = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // IsDark takes the row first; colors is row-major, so pixel (x, y) sits at x +
                    // width * y.
                    if (qrCode.IsDark(y, x))
                    {
                        colors[x + (width * y)] = Color.Black;
                    }
                    else
                    {
                        colors[x + (width * y)] = Color.White;
                    }
                }
            }

            // Uses the static device Image2DImpl.gd, so a texture can only be made once that
            // device is set.
            Texture2D texture = new Texture2D(Image2DImpl.gd, qrCode.GetModuleCount(), qrCode.GetModuleCount(), false, SurfaceFormat.Color);

            texture.SetData<Color>(colors, 0, width * height);

            Image2DImpl qrImage = new Image2DImpl(texture);
            return qrImage;
        }

        public bool uploadHiscore(HiscoreEntry entry, String hiscoreName)
        {
            return false;
        }

        /// <summary>
        /// Scales the engine's 0 to 1 volume to a quarter, so 1.0 becomes 0.25. Music volume is
        /// applied to MediaPlayer at once; the effect volume is only stored in the static field.
        /// </summary>
        public void setVolume(bool soundEffect, float volume)
        {
            if (soundEffect)
            {
                SoundAdapterImpl.sfxVolume = volume/4;
            }
            else
            {
                SoundAdapterImpl.musicVolume = volume / 4;
                MediaPlayer.Volume = SoundAdapterImpl.musicVolume;
            }
        }

        public void setScreenRotation(float rotation)
        {
            this.game.changeScreenConfig(false, rotation);
        }

        /// <summary>
        /// Only 0 selects portrait; every other value selects the non-portrait setting.
        /// </summary>
        public void setWallPaper(int num)
        {
            Boolean settingPortrait = false;
            if (num == 0)
            {
                settingPortrait = true;
            }
            this.game.setWallPaper(settingPortrait);
        }

        /// <summary>
        /// Each piece from Split is written with "\n", so the file gets one extra line ending:
        /// "a\nb" is stored as "a\nb\n". Write failures are silently ignored.
        /// </summary>
        public void saveString(string data, String filename)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream file = null;
                file = isoStore.CreateFile(filename);
                StreamWriter sw = new StreamWriter(file);
                String [] lines = data.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    sw.Write(lines[i] + "\n");
                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lines are joined with "\n" and the result is trimmed, so the extra ending added by
        /// saveString goes away, but any leading or trailing whitespace in the saved data is lost
        /// too. A missing or unreadable file returns "".
        /// </summary>
        public string loadString(string filename)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream file = null;
                file = isoStore.OpenFile(filename, FileMode.Open);
                StreamReader sr = new StreamReader(file);

                String completeText = "";

                String line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    completeText += line + "\n";
                }
                completeText = completeText.Trim();
                sr.Close();

                return completeText;
            }
            catch (Exception)
            {
                return "";
            }            
        }

        /// <summary>
        /// This value is sent as the "v" parameter of the QR upload URL.
        /// </summary>
        public String getVersion()
        {
            return "1.0";
        }

        public void shareToFacebook(string title, string text, string link)
        {
        }

        public bool canShareToFacebook()
        {
            return false;
        }

        public void showAd(bool show)
        {
        }
    }
}
