/*
 * Checks, on the shared running game, that Start on the keyboard leaves the press-start screen for
 * the title menu, and that the start argument makes a bought game a trial.
 */
using Xunit;
using com.alrania.games.beaststg;

[Collection("game")]
public class StartTests
{
    readonly RunningGame game;

    public StartTests(RunningGame game)
    {
        this.game = game;
    }

    [Fact]
    public void Start_on_the_keyboard_leaves_the_press_start_screen_for_the_title_menu()
    {
        Assert.True(RunningGame.WaitFor(() => game.Engine.windowCollection.getCurrentWindowName() == "title"));
        // An earlier Restart may already have pressed Start, so A is pressed only while
        // pressedStart is still false.
        if (!RunningGame.Get<bool>(game.Beast, "pressedStart"))
        {
            game.Press("a");
        }
        Assert.True(RunningGame.WaitFor(() => RunningGame.Get<bool>(game.Beast, "pressedStart")));
        Assert.Equal("title", game.Engine.windowCollection.getCurrentWindowName());
        Assert.True(RunningGame.Get<com.alrania.engine.statehandling.StateManager>(game.Beast, "stateManager").isState(BeastSTG.STATE_TITLE));
    }

    [Fact]
    public void Trial_as_the_first_argument_in_any_case_makes_a_bought_game_a_trial()
    {
        // The game counts as bought in this run, and was started with "tRiAl".
        Assert.True(game.Game.isInTrialMode());
    }
}
