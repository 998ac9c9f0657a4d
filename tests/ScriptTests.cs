/*
 * Runs small scripts through the script interpreter with no game running. Load parses the rows
 * into a Script, wraps it in a ScriptHolder and a GameObject, and each test drives whole frames
 * with the runner. The tests then read the holder's variable0 to variable2, which the rows address
 * as var_0 to var_2. A frame row ends the current frame, so the row after it runs only on the next
 * runFrame.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.script.parser;
using com.alrania.engine.script.util;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new test class for each test, so each test gets its own runner and
    /// GlobalEvents.
    /// </summary>
    readonly ScriptRunner runner = new ScriptRunner(new GlobalEvents(new NullEngineCallback()));

    static GameObject Load(params string[] rows)
    {
        Adapters.Install();
        var script = new Script();
        new ScriptParser().parse(new CommandMapper(StaticHolder.resources, null, null, null), rows, script);
        var holder = new ScriptHolder();
        holder.init(script);
        return new GameObject(holder);
    }

    static ScriptHolder Holder(GameObject go) => go.scriptHolder[0];

    [Theory]
    [InlineData("if_less", 1, true)]
    [InlineData("if_less", 2, false)]
    [InlineData("if_less", 3, false)]
    [InlineData("if_greater", 3, true)]
    [InlineData("if_greater", 2, false)]
    [InlineData("if_greater", 1, false)]
    [InlineData("if_equals", 2, true)]
    [InlineData("if_equals", 3, false)]
    public void Condition_runs_its_block_only_when_it_holds_then_carries_on(string condition, int var0, bool runs)
    {
        // With var_0 = 1, if_less holds because 1 < 2, so var_1 becomes 10; with 2 or 3 it stays
        // 0. The add after the block sets var_2 to 1 either way, so a skipped block carries on
        // past its closing brace.
        var go = Load($"set var_0 {var0}", $"{condition} var_0 2", "{", "add var_1 10", "}", "add var_2 1", "frame");
        runner.runFrame(go);
        Assert.Equal(runs ? 10 : 0, Holder(go).variable1);
        Assert.Equal(1, Holder(go).variable2);
    }

    [Fact]
    public void Skipped_inner_block_resumes_inside_the_outer_block()
    {
        var go = Load("if_less var_0 5", "{", "if_greater var_0 5", "{", "add var_1 1", "}", "add var_2 1", "}", "frame");
        runner.runFrame(go);
        Assert.Equal(0, Holder(go).variable1);
        Assert.Equal(1, Holder(go).variable2);
    }

    [Fact]
    public void Loop_repeats_its_block_the_given_number_of_times()
    {
        var go = Load("loop 3", "{", "add var_0 1", "}", "add var_1 1", "frame");
        runner.runFrame(go);
        Assert.Equal(3, Holder(go).variable0);
        Assert.Equal(1, Holder(go).variable1);
    }

    [Fact]
    public void While_equals_reenters_its_block_each_frame_until_the_value_differs()
    {
        // Each of the first two frames enters the block, adds 1 and stops at its frame row, so set
        // var_2 is not reached. Once var_0 is 1, the next frame leaves the block without adding
        // and var_2 becomes 5.
        var go = Load("while_equals var_0 0", "{", "add var_1 1", "frame", "}", "set var_2 5", "frame");
        runner.runFrames(go, 2);
        Assert.Equal(2, Holder(go).variable1);
        Assert.Equal(0, Holder(go).variable2);
        Holder(go).variable0 = 1;
        runner.runFrame(go);
        Assert.Equal(2, Holder(go).variable1);
        Assert.Equal(5, Holder(go).variable2);
    }

    [Fact]
    public void Frame_ends_the_frame_and_the_next_frame_resumes_after_it_until_the_script_ends()
    {
        var go = Load("add var_0 1", "frame", "add var_0 10", "frame");
        runner.runFrame(go);
        Assert.Equal(1, Holder(go).variable0);
        // The second frame adds 10 to make 11; the third finds the script ended and adds nothing.
        runner.runFrames(go, 2);
        Assert.Equal(11, Holder(go).variable0);
    }

    [Fact]
    public void Last_word_is_a_literal_when_numeric_otherwise_a_property_read()
    {
        // Traced: 6 - 2 = 4; var_1 reads var_0 as 4, adds it again to make 8, then adds the
        // literal 0.5 for 8.5.
        var go = Load("set var_0 6", "sub var_0 2", "set var_1 var_0", "add var_1 var_0", "add var_1 0.5", "frame");
        runner.runFrame(go);
        Assert.Equal(4, Holder(go).variable0);
        Assert.Equal(8.5f, Holder(go).variable1);
    }

    [Fact]
    public void Remove_deactivates_the_object_and_stops_its_script()
    {
        var go = Load("remove", "add var_0 1", "frame");
        go.active = true;
        go.id = 7;
        runner.runFrame(go);
        Assert.False(go.active);
        Assert.Equal(-1, go.id);
        Assert.Equal(0, Holder(go).variable0);
    }
}
