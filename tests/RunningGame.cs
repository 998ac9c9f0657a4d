using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using com.alrania.engine;
using com.alrania.games.beaststg;
using GameEngine2D;

/// <summary>
/// The real program, started once for the test run through Program.Main under the X display the
/// test command opens, with the stand-in pad. Keys go in through X (xdotool), as a player types.
/// </summary>
public sealed class RunningGame : IDisposable
{
    public Game1 Game;
    readonly Thread thread;

    public RunningGame()
    {
        // Bought, so only the start's argument can make this a trial.
        Guide.purchasedForTest = true;
        MethodInfo main = typeof(Game1).Assembly.GetType("GameEngine2D.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        thread = new Thread(() => main.Invoke(null, new object[] { new[] { "tRiAl" } })) { IsBackground = true };
        thread.Start();
        Assert.True(WaitFor(() => (Game = (Game1)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)) != null && Beast != null, 60));
    }

    /// <summary>Runs an action on the game's own thread, between two frames; what it throws is thrown here.</summary>
    public void OnGameThread(Action action)
    {
        Exception error = null;
        Action guarded = () =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                error = e;
            }
        };
        typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("BlockOnUIThread", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Action) }, null).Invoke(null, new object[] { guarded });
        if (error != null)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>A fresh BeastSTG, as Game1 builds it at the start, taken past the press-start screen to the title menu.</summary>
    public void Restart()
    {
        OnGameThread(() => typeof(Game1).GetMethod("reload", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, null));
        Press("a");
        Assert.True(WaitFor(() => Get<bool>(Beast, "pressedStart") && Engine.windowCollection.getCurrentWindowName() == "title"));
    }

    public com.alrania.engine.statehandling.StateManager States { get { return Get<com.alrania.engine.statehandling.StateManager>(Beast, "stateManager"); } }

    /// <summary>Waits until the state is the current one and the fade into it is over, so it takes input.</summary>
    public void Settle(int state, double seconds = 15)
    {
        Assert.True(WaitFor(() => States.isState(state) && !Engine.transitionManager.isInTransit(), seconds), "state " + state);
    }

    /// <summary>A window takes input once it has faded in.</summary>
    public void WindowReady(string name)
    {
        Assert.True(WaitFor(() => Engine.windowCollection.getCurrentWindowName() == name && Get<float>(Engine.windowCollection.getCurrentWindow(), "alpha") >= 1), name);
    }

    public Engine Engine { get { return Get<Engine>(Game, "engine"); } }
    public BeastSTG Beast { get { return Get<object>(Game, "engineCallback") as BeastSTG; } }

    public static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    public static bool WaitFor(Func<bool> condition, double seconds = 15)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < seconds)
        {
            try
            {
                if (condition())
                {
                    return true;
                }
            }
            catch (NullReferenceException)
            {
            }
            Thread.Sleep(20);
        }
        return false;
    }

    /// <summary>Holds a key (an X key name: a, z, x, Left, ...) long enough for a few frames.</summary>
    public void Press(string key, int milliseconds = 120)
    {
        Xdotool("keydown " + key);
        Thread.Sleep(milliseconds);
        Xdotool("keyup " + key);
        Thread.Sleep(80);
    }

    /// <summary>Holds a key down until KeyUp, as a player keeps a button held.</summary>
    public void KeyDown(string key)
    {
        Xdotool("keydown " + key);
    }

    public void KeyUp(string key)
    {
        Xdotool("keyup " + key);
    }

    static void Xdotool(string arguments)
    {
        using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
        {
            p.WaitForExit();
        }
    }

    public void Dispose()
    {
        Game.Exit();
        thread.Join(10000);
    }
}

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection : ICollectionFixture<RunningGame>
{
}
