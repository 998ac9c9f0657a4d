/*
 * Tests the input path. `InputPlayBackAdapter` replays "frame:button=state;" entries, and
 * `RecordInputContainer` writes the same format. `WindowInputHelper.update` copies adapter buttons
 * into held and press-start (unrepeat) arrays. `RotatedInput` reads a direction from the button
 * the controller rotation puts it on.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.input;
using Xunit;
using W = com.alrania.engine.input.WindowInputHelper;

public class InputTests
{
    static InputPlayBackAdapter Demo(string file)
    {
        // The adapters are installed before the playback adapter is built, so it can reach
        // `StaticHolder`.
        Adapters.Install();
        return new InputPlayBackAdapter(file);
    }

    [Fact]
    public void Playback_applies_entries_on_their_exact_frame_and_reports_where_to_resume()
    {
        var pad = Demo("1:4=true;\n1:0=true;\n3:4=false;");
        // `updatePlayback(frame, index)` returns where to resume. Frame 0 has no entry, so it
        // stays at 0. Frame 1 applies both frame-1 entries (fire 1 and up) and resumes at 2. Frame
        // 2 waits, since entry 2 is for frame 3. Frame 3 applies it and, with nothing left, gives
        // -1.
        Assert.Equal(0, pad.updatePlayback(0, 0));
        Assert.False(pad.getFireButton1());
        Assert.Equal(2, pad.updatePlayback(1, 0));
        Assert.True(pad.getFireButton1() && pad.getUpButton());
        Assert.Equal(2, pad.updatePlayback(2, 2));
        Assert.Equal(-1, pad.updatePlayback(3, 2));
        // Only fire 1 was released; up stays held, since entries change just the button they name.
        Assert.False(pad.getFireButton1());
        Assert.True(pad.getUpButton());
    }

    [Fact]
    public void Played_back_index_reaches_the_same_WindowInputHelper_button()
    {
        // Each index from UP to FIRE_8 is replayed alone, and the helper's whole button array must
        // show that one button and no other.
        for (int b = W.UP; b <= W.FIRE_8; b++)
        {
            var pad = Demo($"0:{b}=true;");
            pad.updatePlayback(0, 0);
            var helper = new W(pad);
            helper.update();
            var expected = new bool[W.NUM_BUTTONS];
            expected[b] = true;
            Assert.Equal(expected, helper.button);
        }
    }

    [Fact]
    public void Recording_writes_the_playback_format_and_drops_input_once_full()
    {
        Adapters.Install();
        // Room for two entries.
        var rec = new RecordInputContainer(2);
        Assert.False(rec.add(1, W.FIRE_2, true));
        Assert.False(rec.add(5, W.FIRE_2, false));
        // The third `add` finds the container full: it returns true and the entry is missing from
        // the saved text below.
        Assert.True(rec.add(6, W.UP, true));
        rec.saveAndClear("test_demo.txt");
        string saved = StaticHolder.resources.loadString("test_demo.txt");
        // Each entry is written as frame:index=state, with FIRE_2 as 5, joined by newlines and
        // with no trailing newline.
        Assert.Equal("1:5=true;\n5:5=false;", saved);
        // `saveAndClear` empties the container, setting its index back to 0.
        Assert.Equal(0, rec.index);
        var pad = Demo(saved);
        // The recorded text replays: fire 2 is held on frame 1.
        pad.updatePlayback(1, 0);
        Assert.True(pad.getFireButton2());
    }

    /// <summary>
    /// For example, under `RotatedInput.RIGHT` a request for UP reads the physical LEFT button, and
    /// RIGHT reads UP.
    /// </summary>
    [Theory]
    [InlineData(RotatedInput.NONE, W.UP, W.UP)]
    [InlineData(RotatedInput.NONE, W.DOWN, W.DOWN)]
    [InlineData(RotatedInput.NONE, W.LEFT, W.LEFT)]
    [InlineData(RotatedInput.NONE, W.RIGHT, W.RIGHT)]
    [InlineData(RotatedInput.RIGHT, W.UP, W.LEFT)]
    [InlineData(RotatedInput.RIGHT, W.DOWN, W.RIGHT)]
    [InlineData(RotatedInput.RIGHT, W.LEFT, W.DOWN)]
    [InlineData(RotatedInput.RIGHT, W.RIGHT, W.UP)]
    [InlineData(RotatedInput.RIGHT_180, W.UP, W.DOWN)]
    [InlineData(RotatedInput.RIGHT_180, W.DOWN, W.UP)]
    [InlineData(RotatedInput.RIGHT_180, W.LEFT, W.RIGHT)]
    [InlineData(RotatedInput.RIGHT_180, W.RIGHT, W.LEFT)]
    [InlineData(RotatedInput.LEFT, W.UP, W.RIGHT)]
    [InlineData(RotatedInput.LEFT, W.DOWN, W.LEFT)]
    [InlineData(RotatedInput.LEFT, W.LEFT, W.UP)]
    [InlineData(RotatedInput.LEFT, W.RIGHT, W.DOWN)]
    public void Rotation_reads_each_direction_from_its_rotated_button(int rotation, int direction, int physical)
    {
        var helper = new W(null);
        // The arrays are set by hand with no `update`, so only the rotation mapping is under test.
        helper.button[physical] = helper.buttonUnrepeat[physical] = true;
        var rotated = new RotatedInput();
        // All four directions are checked, so the one held button answers exactly one requested
        // direction.
        for (int d = W.UP; d <= W.RIGHT; d++)
        {
            Assert.Equal(d == direction, rotated.getRotatedPressed(helper, d, rotation));
            Assert.Equal(d == direction, rotated.getRotatedUnrepeat(helper, d, rotation));
        }
    }

    [Fact]
    public void Buttons_from_FIRE_1_up_are_never_rotated()
    {
        var rotated = new RotatedInput();
        for (int rotation = RotatedInput.NONE; rotation <= RotatedInput.LEFT; rotation++)
            for (int b = W.FIRE_1; b < W.NUM_BUTTONS; b++)
            {
                var helper = new W(null);
                // Each button from FIRE_1 up, held alone, still reads as itself under every
                // rotation.
                helper.button[b] = helper.buttonUnrepeat[b] = true;
                Assert.True(rotated.getRotatedPressed(helper, b, rotation));
                Assert.True(rotated.getRotatedUnrepeat(helper, b, rotation));
            }
    }

    [Fact]
    public void A_negative_button_reads_as_not_pressed_in_every_rotation()
    {
        var rotated = new RotatedInput();
        var helper = new W(null);
        // Every button reads held and newly pressed, yet -1 must still give false.
        System.Array.Fill(helper.button, true);
        System.Array.Fill(helper.buttonUnrepeat, true);
        for (int rotation = RotatedInput.NONE; rotation <= RotatedInput.LEFT; rotation++)
        {
            Assert.False(rotated.getRotatedPressed(helper, -1, rotation));
            Assert.False(rotated.getRotatedUnrepeat(helper, -1, rotation));
        }
    }

    [Fact]
    public void Unrepeat_is_true_only_on_the_update_a_press_begins()
    {
        // A playback adapter with a bare button array and no entries, so the test sets button
        // states itself.
        var pad = new InputPlayBackAdapter { button = new bool[W.NUM_BUTTONS] };
        var helper = new W(pad);
        pad.button[W.FIRE_1] = true;
        // The first update after a press sets both held and unrepeat, and the next update with the
        // button still down clears unrepeat.
        helper.update();
        Assert.True(helper.isPressed(W.FIRE_1) && helper.isPressedUnrepeated(W.FIRE_1));
        helper.update();
        Assert.True(helper.isPressed(W.FIRE_1));
        Assert.False(helper.isPressedUnrepeated(W.FIRE_1));
        pad.button[W.FIRE_1] = false;
        helper.update();
        // After release both read false.
        Assert.False(helper.isPressed(W.FIRE_1) || helper.isPressedUnrepeated(W.FIRE_1));
    }

    [Fact]
    public void First_new_press_is_the_lowest_rotated_index()
    {
        var pad = new InputPlayBackAdapter { button = new bool[W.NUM_BUTTONS] };
        var helper = new W(pad);
        helper.setControllerRotation(RotatedInput.RIGHT);
        // Under RIGHT, the held physical LEFT reads as UP, whose index is below FIRE_1, so UP is
        // reported first.
        pad.button[W.FIRE_1] = pad.button[W.LEFT] = true;
        helper.update();
        Assert.Equal(W.UP, helper.getFirstPressedUnrepeatButton());
        helper.update();
        // On the next update neither press is new, giving NONE.
        Assert.Equal(W.NONE, helper.getFirstPressedUnrepeatButton());
    }
}
