/*
 * Drives the shared running game through its title menu with keys, as a player would, and checks
 * the result through private fields and saved settings. Tests that need saved data write it with
 * StaticHolder.resources before Restart, so the fresh BeastSTG loads it. Choose waits for a window
 * to fade in, then counts Down presses from the focused button. Several tests restart a second
 * time to show that a saved choice is read at the next start. The Exit test runs a separate copy
 * of the program, so the shared one keeps running.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QRCoder;
using Xunit;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.games.beaststg;
using GameEngine2D;
using GameEngine2D.AdapterImpls;

/// <summary>The title menu's buttons, chosen with the arrows and Z as a player does.</summary>
[Collection("game")]
public class TitleTests
{
    // Button order in the title window.
    const int BEASTIARY = 1, UPLOAD = 2, WALLPAPER = 3, CONTROLS = 4, VOLUME = 5, ASPECT = 6,
        SCREEN_0 = 7, SCREEN_90 = 8, SCREEN_270 = 9, SCREEN_90_PAD = 10, SCREEN_270_PAD = 11, EXIT = 12;

    readonly RunningGame game;

    public TitleTests(RunningGame game)
    {
        this.game = game;
    }

    /// <summary>Once the window has faded in, moves the focus down by steps and presses Z.</summary>
    void Choose(string window, int steps)
    {
        game.WindowReady(window);
        Pick(steps);
    }

    /// <summary>Moves the focus down from where it is by steps (the focus group wraps) and presses Z.</summary>
    void Pick(int steps)
    {
        // Steps count from the focused button, which a fresh start puts on the first one. After a
        // choice the focus stays where it was, so a second Choose in the same test counts from the
        // button chosen last.
        for (int i = 0; i < steps; i++)
        {
            game.Press("Down");
        }
        game.Press("z");
    }

    T Field<T>(object o, string name)
    {
        return RunningGame.Get<T>(o, name);
    }

    /// <summary>
    /// Reads from the same store the game saves its settings into, so a test sees what the next
    /// start would load.
    /// </summary>
    string Saved(string name)
    {
        return StaticHolder.resources.loadString(name);
    }

    [Fact]
    public void Beastiary_browses_the_unlocked_entries_with_their_previews_and_goes_back()
    {
        Adapters.Install();
        // Saved before Restart so the fresh game loads it. It unlocks two entries, and Right then
        // moves from entry 0 straight to entry 3.
        StaticHolder.resources.saveString("0:2:2;3:1:1;", "beastiary");
        game.Restart();
        Choose("title", BEASTIARY);
        game.Settle(BeastSTG.STATE_BEASTIARY);
        var manager = Field<com.alrania.games.beaststg.beastiary.BeastiaryManager>(game.Beast, "beastiaryManager");
        Assert.Equal(2, manager.hasBeastsUnlocked());
        var beasts = Field<com.alrania.games.beaststg.beastiary.Beast[]>(manager, "beasts");
        // True once the shown entry is i and that entry's preview object is active and built from
        // the entry's own property name.
        Func<int, bool> previewed = i => Field<int>(manager, "number") == i
            && Field<com.alrania.engine.gameobject.GameObject>(beasts[i], "gameObjectToBeDrawn") is var preview
            && preview.active && preview.properties.name == beasts[i].getGameObjectPropertyName();
        Assert.True(RunningGame.WaitFor(() => previewed(0)));
        game.Press("Right");
        Assert.True(RunningGame.WaitFor(() => previewed(3)));
        game.Press("Left");
        Assert.True(RunningGame.WaitFor(() => previewed(0)));

        game.Press("z");
        Assert.True(RunningGame.WaitFor(() => game.States.isState(BeastSTG.STATE_TITLE) && game.Engine.windowCollection.getCurrentWindowName() == "title"));
    }

    [Fact]
    public void Upload_hiscore_shows_the_entry_as_a_QR_code_with_its_MD5_check_value_then_the_menu_again()
    {
        Adapters.Install();
        // The single hiscore saved before Restart is the entry the upload reads.
        StaticHolder.resources.saveHiscores(new[] { new HiscoreEntry { tag = "x", score = 4200, time = 77, stage = "3", difficulty = "Hard", ship = 1 } }, "beasths");
        game.Restart();
        Choose("title", UPLOAD);
        var title = game.States.getState();
        // The title state sets qrCode while the code is on screen, with no window shown over it.
        Assert.True(RunningGame.WaitFor(() => Field<bool>(title, "qrCode")));
        Assert.False(game.Engine.windowCollection.isWindowShown());

        // The tag is the first user's name; the difficulty is always "Default".
        string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("Guest 1" + 4200 + "salt")));
        // The check value h is the lowercase hex MD5 of the user name, the score and a fixed
        // suffix, joined with no separators.
        string url = "http://www.gamescores.example/hiscores/register_hiscore.php?g=beast&p=xbox&u=Guest+1&s=4200&t=False&h="
            + hash + "&v=1.0&tm=77&diff=Default&stage=3&ship=1";
        // Version 10 gives 17 + 4 × 10 = 57 modules a side, the texture's width. QRCoder's matrix
        // adds a four-module quiet zone on each side, hence the offset of 4 below.
        var expected = new QRCodeGenerator().CreateQrCode(url, QRCodeGenerator.ECCLevel.L, requestedVersion: 10).ModuleMatrix;
        var texture = Field<Texture2D>(Field<Image2DImpl>(title, "qrCodeImage"), "image");
        Color[] pixels = new Color[57 * 57];
        // Reading texture data has to happen on the game's own thread, between frames.
        game.OnGameThread(() => texture.GetData(pixels));
        Assert.Equal(57, texture.Width);
        for (int y = 0; y < 57; y++)
        {
            for (int x = 0; x < 57; x++)
            {
                // Pixels are row-major, so module (x, y) sits at x + 57 * y. Dark modules are
                // black and light ones white.
                Assert.Equal(expected[y + 4][x + 4] ? Color.Black : Color.White, pixels[x + 57 * y]);
            }
        }

        game.Press("z");
        Assert.True(RunningGame.WaitFor(() => !Field<bool>(title, "qrCode") && game.Engine.windowCollection.getCurrentWindowName() == "title"));
    }

    [Fact]
    public void Screen_rotation_turns_the_picture_and_with_controls_the_pad_and_is_saved()
    {
        Adapters.Install();
        game.Restart();
        Choose("title", SCREEN_90);
        // Choosing 90 degrees turns the picture and saves the rotation, but leaves the pad
        // unturned.
        Assert.True(RunningGame.WaitFor(() => Field<bool>(game.Game, "tate") && Field<float>(game.Game, "tateDegrees") == 90 && Saved("rotation") == "90"));
        Assert.Equal("false", Saved("control_rotation"));

        // The focus is still on SCREEN_90, so the step count is the gap between the two buttons:
        // 11 - 8 = 3.
        Choose("title", SCREEN_270_PAD - SCREEN_90);
        Assert.True(RunningGame.WaitFor(() => Field<float>(game.Game, "tateDegrees") == 270 && Saved("control_rotation") == "true"));
        // A turned pad shows as rotation 1 in the engine's first window input helper.
        Assert.Equal(1, Field<int>(game.Engine.windowInputHelper0, "rotation"));
        Assert.Equal("270", Saved("rotation"));

        // The pad is turned now: the menu's "down" is the stick's right.
        game.Restart();
        // Restart puts the focus back on the first button, so the constant counts from there
        // again. Choosing 0 degrees resets both the picture and the pad.
        Choose("title", SCREEN_0);
        Assert.True(RunningGame.WaitFor(() => !Field<bool>(game.Game, "tate") && Saved("rotation") == "0"));
        Assert.Equal(0, Field<int>(game.Engine.windowInputHelper0, "rotation"));
    }

    [Fact]
    public void Wallpaper_off_and_on_switch_the_frame_and_the_saved_choice_is_read_at_the_next_start()
    {
        Adapters.Install();
        game.Restart();
        Choose("title", WALLPAPER);
        Assert.True(RunningGame.WaitFor(() => game.Engine.windowCollection.getCurrentWindowName() == "wallpaper"));
        // The second wallpaper button switches the frame off; the first, chosen below, switches it
        // back on.
        Choose("wallpaper", 1);
        Assert.True(RunningGame.WaitFor(() => !game.Game.wallPaperOn && Saved("wallpaper") == "off"));

        // The field is set by hand before Restart to show that the next start takes the saved off,
        // not the running value.
        game.Game.wallPaperOn = true;
        game.Restart();
        Assert.False(game.Game.wallPaperOn);

        Choose("title", WALLPAPER);
        Assert.True(RunningGame.WaitFor(() => game.Engine.windowCollection.getCurrentWindowName() == "wallpaper"));
        Choose("wallpaper", 0);
        Assert.True(RunningGame.WaitFor(() => game.Game.wallPaperOn && Saved("wallpaper") == "on"));
    }

    [Fact]
    public void Aspect_switches_the_back_buffer_between_16_9_and_4_3()
    {
        game.Restart();
        Choose("title", ASPECT);
        Assert.True(RunningGame.WaitFor(() => game.Game.graphics.PreferredBackBufferWidth == 640 && game.Game.graphics.PreferredBackBufferHeight == 480));
        // Zero steps presses Z again on the aspect button, which switches back to 1280 by 720.
        Choose("title", 0);
        Assert.True(RunningGame.WaitFor(() => game.Game.graphics.PreferredBackBufferWidth == 1280 && game.Game.graphics.PreferredBackBufferHeight == 720));
    }

    [Fact]
    public void Control_config_assigns_fire_and_bomb_saves_them_and_they_are_read_at_the_next_start()
    {
        Adapters.Install();
        // With both saved buttons empty, the fresh player starts with the 4 and 8 asserted below.
        StaticHolder.resources.saveString("", "firebutton");
        StaticHolder.resources.saveString("", "bombbutton");
        game.Restart();
        var controls = Field<ControlConfigScreen>(game.Beast, "controls");
        var player = Field<Player>(game.Beast, "player");
        Assert.Equal((4, 8), (player.fireButton, player.bombButton));
        Choose("title", CONTROLS);
        Assert.True(RunningGame.WaitFor(() => controls.active && !game.Engine.windowCollection.isWindowShown()));

        // V is FIRE_4 (9) and X is FIRE_2 (5), both buttons the screen lets you assign.
        game.Press("v");
        game.Press("Down");
        game.Press("x");
        Assert.True(RunningGame.WaitFor(() => player.fireButton == 9 && player.bombButton == 5));
        // The second Down reaches the row whose Z leaves the screen and saves both buttons.
        game.Press("Down");
        game.Press("z");
        Assert.True(RunningGame.WaitFor(() => !controls.active && game.Engine.windowCollection.getCurrentWindowName() == "title"));
        Assert.Equal(("9", "5"), (Saved("firebutton"), Saved("bombbutton")));

        game.Restart();
        player = Field<Player>(game.Beast, "player");
        // The saved buttons are cleared once the new start has read them, so later starts get the
        // first values back.
        StaticHolder.resources.saveString("", "firebutton");
        StaticHolder.resources.saveString("", "bombbutton");
        Assert.Equal((9, 5), (player.fireButton, player.bombButton));
    }

    [Fact]
    public void Volume_config_sets_effects_and_music_volume_saves_them_and_they_are_read_at_the_next_start()
    {
        Adapters.Install();
        StaticHolder.resources.saveString("", "sfxVolume");
        StaticHolder.resources.saveString("", "musicVolume");
        game.Restart();
        var volume = Field<VolumeConfigScreen>(game.Beast, "volumeControl");
        Choose("title", VOLUME);
        Assert.True(RunningGame.WaitFor(() => volume.active));

        // Right raises the effects volume by one, Down moves to music, and Left lowers that by
        // one, ending at 4 and 2.
        game.Press("Right");
        game.Press("Down");
        game.Press("Left");
        Assert.True(RunningGame.WaitFor(() => Field<int>(volume, "sfxVol") == 4 && Field<int>(volume, "musicVol") == 2));
        // The music level also reaches the sound adapter, compared to three decimal places.
        Assert.Equal(0.4f / 4, SoundAdapterImpl.musicVolume, 3);
        game.Press("Down");
        game.Press("z");
        Assert.True(RunningGame.WaitFor(() => !volume.active && game.Engine.windowCollection.getCurrentWindowName() == "title"));
        Assert.Equal(("4", "2"), (Saved("sfxVolume"), Saved("musicVolume")));

        game.Restart();
        volume = Field<VolumeConfigScreen>(game.Beast, "volumeControl");
        Assert.Equal((4, 2), (Field<int>(volume, "sfxVol"), Field<int>(volume, "musicVol")));
    }

    [Fact]
    public void Exit_ends_the_program()
    {
        // Its own run of the program, so the shared one goes on.
        var start = new ProcessStartInfo("dotnet", "GameEngine2D.dll") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process program = Process.Start(start))
        {
            try
            {
                program.BeginOutputReadLine();
                string window = null;
                // Retries until xdotool lists a visible window of the new process, allowing up to
                // 60 seconds for it to start.
                Assert.True(RunningGame.WaitFor(() => (window = Xdotool("search --onlyvisible --pid " + program.Id)).Length > 0, 60));
                window = window.Split('\n')[0];
                // Keys sent through xdotool go to the focused window, so the new program must hold
                // focus before any key is pressed.
                Assert.True(RunningGame.WaitFor(() => Xdotool("windowfocus --sync " + window) != null && Xdotool("getwindowfocus") == window));
                System.Threading.Thread.Sleep(3000);
                // A passes its press-start screen. Pick then walks 12 steps down from the first
                // button to Exit.
                game.Press("a");
                // Its title window fades in before it takes input.
                System.Threading.Thread.Sleep(1500);
                Pick(EXIT);
                Assert.True(program.WaitForExit(20000));
            }
            finally
            {
                // A program that did not exit is killed, so it does not outlive the test.
                if (!program.HasExited)
                {
                    program.Kill();
                }
                // Focus goes back to this test process's own visible window, where the shared game
                // runs, so keys from later tests reach it.
                Xdotool("windowfocus --sync " + Xdotool("search --onlyvisible --pid " + Environment.ProcessId).Split('\n')[0]);
            }
        }
    }

    static string Xdotool(string arguments)
    {
        // Standard output is read to the end before waiting, so a full pipe cannot stall the
        // child. The trimmed text is a list of window ids, or empty.
        using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }
    }
}
