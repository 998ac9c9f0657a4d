using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using com.alrania.engine.gameobject;
using com.alrania.engine.statehandling;
using com.alrania.games.beaststg;
using com.alrania.games.beaststg.states;
using com.alrania.games.beaststg.wingmates;

/// <summary>
/// A run of BeastSTG played on the keyboard: ship select, stage map, mission select, the stage
/// itself, bonus count and the ending. The stage content (Content/resources/scenes/stage_0.s2d)
/// puts the boss straight above the ship's start, and beside it, each in its own lane: two
/// beetles in view, a third above the view, a cage and a bomb pickup. A lane is a world x; the
/// ship's screen x is 7/10 of it, since the 224 pixel screen pans over the 320 pixel stage.
/// </summary>
[Collection("game")]
public class RunTests
{
    const float BOSS_LANE = 160, BEETLES_LANE = 230, RAM_BEETLE_LANE = 290, CAGE_LANE = 40, PICKUP_LANE = 100;

    readonly RunningGame game;

    public RunTests(RunningGame game)
    {
        this.game = game;
    }

    Player Player { get { return RunningGame.Get<Player>(game.Beast, "player"); } }
    Playing Playing { get { return RunningGame.Get<Playing>(game.Beast, "statePlaying"); } }
    GameObject Ship { get { return Player.mainObject; } }
    int Score { get { return RunningGame.Get<int>(Player, "score"); } }
    string Window { get { return game.Engine.windowCollection.getCurrentWindowName(); } }
    GameObject Boss { get { return RunningGame.Get<GameObject>(Playing, "bossObject"); } }
    bool BossOn { get { return RunningGame.Get<bool>(Playing, "bossOn"); } }

    /// <summary>The keys of the buttons the control settings give to fire and bomb (Game1.checkKeyboardInput).</summary>
    string FireKey { get { return KeyOf(Player.fireButton); } }
    string BombKey { get { return KeyOf(Player.bombButton); } }

    static string KeyOf(int button)
    {
        switch (button)
        {
            case 4: return "z";
            case 5: return "x";
            case 8: return "c";
            case 9: return "v";
            case 10: return "b";
            case 11: return "n";
        }
        throw new InvalidOperationException("button " + button + " has no key");
    }

    /// <summary>Title menu Start, the ship, the stage map and the first mission, up to the ship flown in.</summary>
    void StartStage(int ship = 0, bool restart = true)
    {
        if (restart)
        {
            game.Restart();
        }
        game.WindowReady("title");
        game.Press("z");
        game.Settle(BeastSTG.STATE_SHIPSELECT);
        if (ship == 1)
        {
            game.Press("Right");
        }
        Assert.True(RunningGame.WaitFor(() => RunningGame.Get<int>(game.States.getState(), "selected") == ship));
        game.Press("z");
        game.Settle(BeastSTG.STATE_MAP);
        game.Press("z");
        game.Settle(BeastSTG.STATE_MISSIONSELECTION);
        game.Press("z");
        game.Settle(BeastSTG.STATE_PLAYING);
        Assert.True(RunningGame.WaitFor(() => RunningGame.Get<int>(Player, "entering") == 0));
    }

    bool Hold(string key, Func<bool> until, double seconds = 10)
    {
        game.KeyDown(key);
        try
        {
            return RunningGame.WaitFor(until, seconds);
        }
        finally
        {
            game.KeyUp(key);
        }
    }

    void MoveToLane(float worldX)
    {
        float target = worldX * 7 / 10;
        bool left = Ship.position.x > target;
        Assert.True(Hold(left ? "Left" : "Right", () => left ? Ship.position.x <= target + 2 : Ship.position.x >= target - 2, 5));
    }

    /// <summary>Live (not dying) objects of a collection: 0 enemies, 2 ship and wingmates, 3 shots, 4 effects, 5 pickups.</summary>
    List<GameObject> Alive(int collection, string name)
    {
        var list = new List<GameObject>();
        game.OnGameThread(() =>
        {
            RunningGameObjectCollection objects = game.Engine.gameObjectManager.getRunningObjects(collection);
            foreach (GameObject o in RunningGame.Get<GameObject[]>(objects, "gameObjects"))
            {
                if (o.active && !o.dead && o.propertiesName == name)
                {
                    list.Add(o);
                }
            }
        });
        return list;
    }

    [Fact]
    public void Ship_select_the_red_ship_goes_on_through_the_stage_map_and_mission_select_into_stage_one()
    {
        StartStage(ship: 1);
        Assert.Equal(1, Player.ship);
        Assert.Equal(0, Playing.getCurrentStage());
        Assert.Equal("stage_0.s2d", game.Engine.getSceneName());
        // Red idle is animation 3; the blue ship's is 0.
        Assert.Equal(3, Ship.animationRunnerVariables.animation);
    }

    [Fact]
    public void Playing_the_ship_moves_with_the_arrows_and_fires_upwards()
    {
        StartStage();
        Assert.Equal(0, Player.ship);
        float x = Ship.position.x, y = Ship.position.y;
        game.Press("Left", 300);
        Assert.True(Ship.position.x < x - 16);
        game.Press("Up", 300);
        Assert.True(Ship.position.y < y - 16);

        Assert.Empty(Alive(3, "main_shot.g2d"));
        Assert.True(Hold(FireKey, () => Alive(3, "main_shot.g2d").Count >= 10, 3));
        // Shots leave the ship upwards and fly off the top once fire is let go.
        float shipWorldY = Ship.position.y + Playing.backgroundPosition.y;
        Assert.All(Alive(3, "main_shot.g2d"), shot => Assert.True(shot.position.y < shipWorldY));
        Assert.True(RunningGame.WaitFor(() => Alive(3, "main_shot.g2d").Count == 0, 3));
    }

    [Fact]
    public void Playing_a_bomb_costs_one_and_destroys_the_plain_enemies_but_only_wounds_the_boss()
    {
        StartStage();
        Assert.Equal(3, Player.bombs);
        Assert.Equal(2, Alive(0, "beetle.g2d").Count);
        Assert.Single(Alive(0, "cage.g2d"));
        int bossEnergy = Boss.energy;

        game.Press(BombKey);
        Assert.True(RunningGame.WaitFor(() => Player.bombs == 2, 3));
        Assert.True(RunningGame.WaitFor(() => Alive(0, "beetle.g2d").Count == 0 && Alive(0, "cage.g2d").Count == 0, 3));
        Assert.True(RunningGame.WaitFor(() => Score == 300, 3));
        Assert.Equal(bossEnergy - 2001, Boss.energy);
        Assert.True(BossOn);
    }

    [Fact]
    public void Playing_flying_into_the_bomb_pickup_picks_it_up()
    {
        StartStage();
        Assert.Single(Alive(5, "pickups.g2d"));
        MoveToLane(PICKUP_LANE);
        Assert.True(Hold("Up", () => Player.bombs == 4, 5));
        Assert.Empty(Alive(5, "pickups.g2d"));
    }

    [Fact]
    public void Playing_shooting_the_cage_frees_two_wingmates_who_follow_and_fire_along()
    {
        StartStage();
        WingMates wingmates = Player.getWingMates();
        Assert.Equal(0, wingmates.numActive());
        MoveToLane(CAGE_LANE);
        Assert.True(Hold(FireKey, () => wingmates.numActive() == 2, 5));
        Assert.Equal(2, Alive(2, "wingmates.g2d").Count);

        // They take the ship's sides, and fire along: the ship's own volley is five columns of shots.
        MoveToLane(BOSS_LANE);
        Assert.True(RunningGame.WaitFor(() =>
        {
            List<GameObject> pair = Alive(2, "wingmates.g2d");
            return pair.Count(w => w.position.x < Ship.position.x) == 1 && pair.All(w => w.position.size(Ship.position) < 45);
        }, 5));
        Assert.True(RunningGame.WaitFor(() => Alive(3, "main_shot.g2d").Count == 0, 3));
        Assert.True(Hold(FireKey, () => Alive(3, "main_shot.g2d").Select(shot => (int)Math.Round(shot.position.x)).Distinct().Count() >= 7, 3));
    }

    [Fact]
    public void Playing_the_enemies_placed_in_the_stage_come_into_view_and_score_when_shot()
    {
        StartStage();
        // Two beetles lie in the first view; the third comes in from above once the view scrolls.
        Assert.Equal(2, Alive(0, "beetle.g2d").Count);
        Assert.True(RunningGame.WaitFor(() => Alive(0, "beetle.g2d").Count == 3, 8));

        MoveToLane(BEETLES_LANE);
        Assert.True(Hold(FireKey, () => Alive(0, "beetle.g2d").Count == 1, 8));
        Assert.True(RunningGame.WaitFor(() => Score == 200, 2));
        // The one left is the beetle in the next lane.
        Assert.Equal(RAM_BEETLE_LANE, Alive(0, "beetle.g2d")[0].position.x);
    }

    [Fact]
    public void Playing_the_boss_shows_its_meter_which_falls_as_it_is_hit_and_its_death_ends_the_stage()
    {
        StartStage();
        Assert.True(BossOn);
        Assert.Equal("boss_1.g2d", Boss.propertiesName);
        // Stage one's meter has four dots, shown one short at full energy.
        Assert.Equal(3, RunningGame.Get<int>(Playing, "lastNum"));

        var meter = new List<int>();
        game.KeyDown(FireKey);
        try
        {
            Assert.True(RunningGame.WaitFor(() =>
            {
                int dots = RunningGame.Get<int>(Playing, "lastNum");
                if (meter.Count == 0 || meter[meter.Count - 1] != dots)
                {
                    meter.Add(dots);
                }
                return !BossOn;
            }, 8));
        }
        finally
        {
            game.KeyUp(FireKey);
        }
        Assert.Equal(new[] { 3, 2, 1, 0 }, meter);
        Assert.True(Boss.dead);
        Assert.True(Score >= 10000);
        game.Settle(BeastSTG.STATE_BONUSCOUNT, 8);
    }

    [Fact]
    public void Rule_the_stage_ends_only_on_the_boss_death_after_the_stage_clear_countdown()
    {
        StartStage();
        game.Press(BombKey);
        Assert.True(RunningGame.WaitFor(() => Alive(0, "beetle.g2d").Count == 0 && Alive(0, "cage.g2d").Count == 0, 3));
        Thread.Sleep(1500);
        Assert.True(game.States.isState(BeastSTG.STATE_PLAYING));
        Assert.Equal(0, RunningGame.Get<int>(Playing, "stageOverTimer"));

        Assert.True(Hold(FireKey, () => !BossOn, 5));
        int countdown = RunningGame.Get<int>(Playing, "stageOverTimer");
        Assert.InRange(countdown, 200, 240);
        // The stage holds until the countdown has run out.
        Assert.True(RunningGame.WaitFor(() =>
        {
            bool playing = game.States.isState(BeastSTG.STATE_PLAYING);
            Assert.True(playing || RunningGame.Get<int>(Playing, "stageOverTimer") == 0);
            return !playing;
        }, 8));
        game.Settle(BeastSTG.STATE_BONUSCOUNT);
    }

    [Fact]
    public void Rule_a_run_quit_during_the_stage_clear_countdown_leaves_the_next_run_no_countdown()
    {
        StartStage();
        Assert.True(Hold(FireKey, () => !BossOn, 5));
        game.Press("a");
        game.WindowReady("pause");
        game.Press("Down");
        game.Press("z");
        game.Settle(BeastSTG.STATE_TITLE, 5);

        StartStage(restart: false);
        Thread.Sleep(4500);
        Assert.True(game.States.isState(BeastSTG.STATE_PLAYING));
        Assert.True(BossOn);
    }

    [Fact]
    public void Pause_shows_the_pause_window_freezes_the_stage_and_continue_resumes_it()
    {
        StartStage();
        game.Press("a");
        game.WindowReady("pause");
        Assert.True(RunningGame.Get<bool>(Playing, "pause"));
        int scrollCountdown = RunningGame.Get<int>(Playing, "timeToScroll");
        float x = Ship.position.x;
        game.Press("Left", 300);
        Thread.Sleep(300);
        Assert.Equal(scrollCountdown, RunningGame.Get<int>(Playing, "timeToScroll"));
        Assert.Equal(x, Ship.position.x);

        // Continue is the window's first button.
        game.Press("z");
        Assert.True(RunningGame.WaitFor(() => Window == "" && !RunningGame.Get<bool>(Playing, "pause")));
        Assert.True(RunningGame.WaitFor(() => RunningGame.Get<int>(Playing, "timeToScroll") < scrollCountdown));
        game.Press("Left", 300);
        Assert.True(Ship.position.x < x - 16);
        Assert.True(game.States.isState(BeastSTG.STATE_PLAYING));
    }

    [Fact]
    public void Pause_quit_ends_the_run_back_at_the_title_menu()
    {
        StartStage();
        game.Press("a");
        game.WindowReady("pause");
        game.Press("Down");
        game.Press("z");
        game.Settle(BeastSTG.STATE_TITLE, 5);
        Assert.Equal("title", Window);
    }

    [Fact]
    public void Game_over_after_the_last_ship_is_lost_back_to_the_title_with_the_hiscore_kept()
    {
        StartStage();
        // A fresh hiscore table, so this run's score is the best.
        game.OnGameThread(() => Title.tmpHiscore[0].score = 0);
        MoveToLane(BEETLES_LANE);
        Assert.True(Hold(FireKey, () => Score == 100, 5));

        // Ram the beetle in the next lane with each ship, once it is no longer shielded. It comes down
        // to the ship's height, so the last ships meet it as their shield runs out.
        MoveToLane(RAM_BEETLE_LANE);
        for (int lives = 2; lives >= 0; lives--)
        {
            Assert.Equal(lives, Player.lives);
            Func<bool> lost = () => Player.lives < lives || RunningGame.Get<int>(Playing, "gameOver") > 0;
            Assert.True(RunningGame.WaitFor(() => lost() || !Player.isUndeadly(), 8));
            Assert.True(Hold("Up", lost, 5));
        }
        game.Settle(BeastSTG.STATE_TITLE, 8);
        Assert.Equal("title", Window);
        int score = Score;
        Assert.True(score >= 100);
        Assert.Equal(score, Title.tmpHiscore[0].score);

        // Kept: a new start of the game reads it back.
        game.Restart();
        Assert.Equal(score, Title.tmpHiscore[0].score);
    }

    [Fact]
    public void Bonus_count_pays_out_the_lives_and_bombs_left_then_shows_the_next_stage_map()
    {
        StartStage();
        Assert.True(Hold(FireKey, () => !BossOn, 5));
        game.Settle(BeastSTG.STATE_BONUSCOUNT, 8);
        State bonusCount = game.States.getState();
        int score = Score, multiplier = RunningGame.Get<int>(bonusCount, "multiplier");
        Assert.Equal(2, RunningGame.Get<int>(bonusCount, "lives"));
        Assert.Equal(3, RunningGame.Get<int>(bonusCount, "bombs"));

        // Fire held speeds the count up.
        Assert.True(Hold("z", () => game.States.isState(BeastSTG.STATE_MAP), 10));
        int bonus = RunningGame.Get<int>(bonusCount, "totalBonus");
        Assert.True(bonus >= (2 * 2500 + 3 * 800) * multiplier);
        Assert.Equal(score + bonus, Score);
        Assert.Equal(1, RunningGame.Get<int>(game.States.getState(), "stage"));
        int lives = Player.lives, bombs = Player.bombs;
        score = Score;

        // Stage two (its scene is stage_2.s2d) starts with the ships, bombs and score carried on.
        game.Settle(BeastSTG.STATE_MAP);
        game.Press("z");
        game.Settle(BeastSTG.STATE_MISSIONSELECTION);
        game.Press("z");
        game.Settle(BeastSTG.STATE_PLAYING);
        Assert.Equal(1, Playing.getCurrentStage());
        Assert.Equal("stage_2.s2d", game.Engine.getSceneName());
        Assert.True(RunningGame.WaitFor(() => BossOn && Boss.propertiesName == "boss_3.g2d"));
        Assert.Equal(lives, Player.lives);
        Assert.Equal(bombs, Player.bombs);
        Assert.Equal(score, Score);
    }

    [Fact]
    public void A_run_through_all_seven_stages_ends_with_the_ending_and_then_the_title()
    {
        StartStage();
        for (int stage = 0; stage < 7; stage++)
        {
            Assert.Equal(stage, Playing.getCurrentStage());
            // Fire held through the stage, its clearing and the bonus count.
            game.KeyDown(FireKey);
            game.KeyDown("z");
            try
            {
                Assert.True(RunningGame.WaitFor(() => game.States.isState(stage < 6 ? BeastSTG.STATE_MAP : BeastSTG.STATE_ENDING), 20), "stage " + stage);
            }
            finally
            {
                game.KeyUp("z");
                game.KeyUp(FireKey);
            }
            if (stage < 6)
            {
                Assert.Equal(stage + 1, RunningGame.Get<int>(game.States.getState(), "stage"));
                game.Settle(BeastSTG.STATE_MAP);
                game.Press("z");
                game.Settle(BeastSTG.STATE_MISSIONSELECTION);
                game.Press("z");
                game.Settle(BeastSTG.STATE_PLAYING);
            }
        }
        game.Settle(BeastSTG.STATE_ENDING);
        // The ending waits two seconds before fire ends it.
        Thread.Sleep(2200);
        game.Press("z");
        game.Settle(BeastSTG.STATE_TITLE, 5);
        Assert.Equal("title", Window);
    }
}
