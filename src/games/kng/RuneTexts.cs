/*
 * Loads eight rune texts from resource files when constructed and pairs each with a letter-spaced
 * title. Both are kept at indexes 0 to 7 of 50-slot arrays. The getters index the arrays directly,
 * so indexes 8 to 49 return null and indexes outside 0 to 49 throw.
 */
using com.alrania.engine.adapters;

namespace com.alrania.games.kng
{
    public class RuneTexts
    {
        /// <summary>
        /// Titles and texts share an index, so entry n of one array always belongs with entry n of
        /// the other.
        /// </summary>
        private string[] runeTitles = new string[50];
        private string[] runes = new string[50];

        public RuneTexts()
        {
            // The letter spacing is part of the stored string itself.
            runeTitles[0] = "H o l y  Q u e s t";
            // Every file is read during construction, not when it is first asked for.
            runes[0] = StaticHolder.resources.loadTextFileAsString("runes/holyquest_0.txt");

            runeTitles[1] = "S t e e l  D o o r s";
            runes[1] = StaticHolder.resources.loadTextFileAsString("runes/steeldoors_1.txt");

            runeTitles[2] = "E l e m e n t a l s";
            runes[2] = StaticHolder.resources.loadTextFileAsString("runes/elementals_2.txt");

            runeTitles[3] = "F e a r  o f  F i r e";
            runes[3] = StaticHolder.resources.loadTextFileAsString("runes/fearoffire_3.txt");

            runeTitles[4] = "W e l l  o f  W i s h e s";
            runes[4] = StaticHolder.resources.loadTextFileAsString("runes/wellofwishes_4.txt");

            runeTitles[5] = "T h e  M a g e s t i c";
            runes[5] = StaticHolder.resources.loadTextFileAsString("runes/magestic_5.txt");

            runeTitles[6] = "H e e d  My  F i r s t  W a r n i n g";
            runes[6] = StaticHolder.resources.loadTextFileAsString("runes/wyvernwarning_6.txt");

            runeTitles[7] = "P o w e r  o f  O s t r i c h";
            runes[7] = StaticHolder.resources.loadTextFileAsString("runes/powerofostrich_7.txt");
        }

        public string getText(int index)
        {
            // No range check is made, so callers must pass an index from 0 to 7 to get text.
            return runes[index];
        }

        public string getTitle(int indes)
        {
            return runeTitles[indes];
        }
    }
}
