/*
 * Tests `ResourcesImpl`: text, script and data loaders reading files under Content/resources,
 * number parsing with its error flag, and saving and loading hiscores and strings in isolated
 * storage.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using com.alrania.engine.util;
using GameEngine2D.AdapterImpls;
using Xunit;

public class ResourcesTests
{
    readonly ResourcesImpl resources = new ResourcesImpl(null);

    /// <summary>
    /// Writes a content file relative to the working directory and returns its name for the loader;
    /// the Content/resources folder must already exist.
    /// </summary>
    static string Content(string name, string text)
    {
        File.WriteAllText(Path.Combine("Content/resources", name), text);
        return name;
    }

    /// <summary>
    /// Writes raw text straight into the application's user store, so a test can load a file in an
    /// older layout.
    /// </summary>
    static void Store(string name, string text)
    {
        using (var w = new StreamWriter(IsolatedStorageFile.GetUserStoreForApplication().CreateFile(name)))
        {
            w.Write(text);
        }
    }

    [Fact]
    public void Text_loaders_drop_comment_lines_and_the_script_loader_also_blank_lines_and_edges()
    {
        string name = Content("test_text.txt", "# comment\nfirst\n\n  second  \n");
        // The comment line is dropped, while the blank line and the spaces are kept; `loadScript`
        // also trims lines and drops blank ones.
        Assert.Equal("first\n\n  second  \n", resources.loadTextFileAsString(name));
        Assert.Equal(new[] { "first", "second" }, resources.loadScript(name));
        Assert.Null(resources.loadScript("no_such_file.txt"));
        Assert.Null(resources.loadTextFileAsString("no_such_file.txt"));
    }

    [Fact]
    public void Data_file_columns_become_the_outer_index_and_short_lines_leave_nulls()
    {
        string name = Content("test_data.txt", "# frames\n1,2,3\n\n4,5\n");
        // Each line's comma-separated values go to the inner index. Here "1,2,3" gives column 0
        // "1", column 1 "2" and column 2 "3", and the blank line is skipped. "4,5" has no third
        // value, so `data[2][1]` is null.
        string[][] data = resources.loadTextDataFileAsString(name);
        Assert.Equal(new[] { "1", "4" }, data[0]);
        Assert.Equal(new[] { "2", "5" }, data[1]);
        Assert.Equal(new[] { "3", null }, data[2]);
    }

    [Fact]
    public void Number_parsing_reports_an_error_and_gives_zero()
    {
        // Surrounding spaces are accepted.
        Assert.Equal(1.5f, resources.parseFloatFromString(" 1.5 "));
        Assert.False(resources.wasParsError());
        Assert.Equal(0, resources.parseIntFromString("x"));
        // `wasParsError` reports the last parse: false after " 1.5 " and true after "x", which
        // parses to 0.
        Assert.True(resources.wasParsError());
    }

    [Fact]
    public void Hiscores_save_as_version_3_and_load_each_older_entry_version()
    {
        var saved = new[] { new HiscoreEntry { tag = "ANN", score = 300, time = 9, stage = "4", difficulty = "hard", ship = 1 } };
        Assert.True(resources.saveHiscores(saved, "test_hs_3"));
        var entries = new[] { new HiscoreEntry(), new HiscoreEntry(), new HiscoreEntry() };
        // An entry saved with all six fields comes back whole.
        Assert.True(resources.loadHiscores(new[] { entries[0] }, "test_hs_3"));
        Assert.Equal(("ANN", 300, 9, "4", "hard", 1), (entries[0].tag, entries[0].score, entries[0].time, entries[0].stage, entries[0].difficulty, entries[0].ship));

        // An older file under a "2.0" header: BOB's lines give tag, score, time, stage and
        // difficulty. The file ends after CID's time, so CID's stage and difficulty come back
        // empty, and ship is 0 for both.
        Store("test_hs_old", "2.0\nBOB\n200\n8\n3\neasy\nCID\n100\n7\n");
        Assert.True(resources.loadHiscores(new[] { entries[1], entries[2] }, "test_hs_old"));
        Assert.Equal(("BOB", 200, 8, "3", "easy", 0), (entries[1].tag, entries[1].score, entries[1].time, entries[1].stage, entries[1].difficulty, entries[1].ship));
        Assert.Equal(("CID", 100, 7, "", "", 0), (entries[2].tag, entries[2].score, entries[2].time, entries[2].stage, entries[2].difficulty, entries[2].ship));

        // A store file that does not exist loads as false.
        Assert.False(resources.loadHiscores(entries, "test_hs_missing"));
    }

    [Fact]
    public void Strings_saved_come_back_trimmed_and_a_missing_one_is_empty()
    {
        resources.saveString("on\nsecond\n", "test_string");
        // The trailing newline is trimmed, while the inner one stays.
        Assert.Equal("on\nsecond", resources.loadString("test_string"));
        // A missing string loads as empty rather than null.
        Assert.Equal("", resources.loadString("test_string_missing"));
    }
}
