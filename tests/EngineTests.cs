/*
 * Unit tests for single engine pieces, run without starting the game: bullet pattern sequences,
 * the gravity bounce, an animation's end sound, and loading a game object whose animation emits
 * that same object. Small nested classes stand in for engine callbacks, with Sound and Shots
 * counting their calls so the tests can assert on them. Sequence builds bullet pattern sequences
 * owned by an active object, and Write lays out binary resource files under Content/resources for
 * the engine's collections to read. Tests that reach StaticHolder call Adapters.Install first.
 */
using System;
using System.IO;
using System.Text;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.util;
using GameEngine2D.AdapterImpls;
using Xunit;

public class EngineTests
{
    class Sound : SoundAdapter
    {
        public int plays;
        public void play(int priority, bool loop) { plays++; }
        public void stop() { }
        public void pause() { }
    }

    class Shots : FireCallBack
    {
        public int fired;
        public void fire(int type, float dir, float speed, float acc, float x, float y) { fired++; }
    }

    /// <summary>Flat ground at y 100.</summary>
    class Ground : GravityRunnerTarget
    {
        /// <summary>
        /// Negative above the ground and positive below it, so y 104 gives 4. Any point at or under
        /// y 100 counts as an impact.
        /// </summary>
        public float getYDiff(float y, V2 cameraPosition) { return y - 100; }
        public int getImpactProperty(float x, float y) { return y >= 100 ? 1 : 0; }
        public bool setStandingAtBottom(float x, float y) { return false; }
    }

    class NoImages : Image2DFactory
    {
        public Image2D create(string filename) { return null; }
        public Image2D createNullImage() { return null; }
    }

    /// <summary>
    /// Every pattern has num, loopCount and loopDelay of 1, so Sequence(10) gives ten one-shot
    /// patterns in a row.
    /// </summary>
    static BulletPatternInitVariables Sequence(int patterns)
    {
        var sequence = new BulletPatternSequence(10);
        for (int i = 0; i < patterns; i++)
        {
            sequence.add(new BulletPattern { num = 1, loopCount = 1, loopDelay = 1 }, 1);
        }
        // The owner is set active because the tests expect the sequence to run and fire for it.
        var owner = new GameObject { active = true, id = 1 };
        return new BulletPatternInitVariables { bulletPatternSequence = sequence, gameObject = owner };
    }

    [Fact]
    public void Clearing_bullet_patterns_stops_every_running_sequence()
    {
        Adapters.Install();
        var manager = new GameObjectManager(new GlobalEvents(new NullEngineCallback()), new NullEngineCallback(), null, null);
        manager.addBulletPatternSequence(Sequence(1), true);
        manager.addBulletPatternSequence(Sequence(1), true);
        manager.clearBulletPatterns();
        // The private slot array is read by reflection, and every slot must be inactive, including
        // slots that were never filled.
        Assert.All(RunningGame.Get<BulletPatternSequenceVariables[]>(manager, "bulletPatternSequenceVariables"), v => Assert.False(v.active));
    }

    [Fact]
    public void A_full_sequence_ends_after_its_last_pattern_or_starts_over_when_looping()
    {
        var runner = new BulletPatternSequenceRunner();
        // One Shots instance is shared by both passes, so the final count adds up the run that
        // ends and the looping run.
        var shots = new Shots();
        foreach (bool loop in new[] { false, true })
        {
            var variables = new BulletPatternSequenceVariables();
            runner.init(Sequence(10), variables, loop);
            for (int frame = 0; frame < 30; frame++)
            {
                runner.update(shots, variables, new V2(), null);
            }
            Assert.Equal(loop, variables.active);
        }
        Assert.Equal(10 + 30, shots.fired);
    }

    [Fact]
    public void A_bounce_rises_in_the_jump_animation_and_comes_to_rest_in_the_one_from_before_the_fall()
    {
        var go = new GameObject();
        GravityRunner gravity = go.gravityRunner;
        var camera = new V2();
        var ground = new Ground();
        gravity.init(new GravityRunner { active = true, fallAnimation = 1, jumpAnimation = 2, impactAction = GravityRunner.IMPACT_ACTION_BOUNCE }, go);
        // The cap of 100 frames makes a bounce that never happens fail at the assert instead of
        // hanging the test.
        for (int frame = 0; frame < 100 && !gravity.isJumping(); frame++)
        {
            gravity.update(go, camera, ground, true);
        }
        Assert.True(gravity.isJumping());
        Assert.Equal(2, go.animationRunnerVariables.animation);
        for (int frame = 0; frame < 300; frame++)
        {
            gravity.update(go, camera, ground, true);
        }
        Assert.True(gravity.isStanding());
        // A new GameObject starts on animation 0, so 0 is the animation it had before the fall.
        Assert.Equal(0, go.animationRunnerVariables.animation);
    }

    [Fact]
    public void A_once_stand_animation_plays_its_end_sound_once_while_it_holds_at_the_end()
    {
        var end = new Sound();
        // The second frame starts at time 3 and carries the end sound.
        var frames = new[] { new AnimationFrame { time = 0 }, new AnimationFrame { time = 3, sound = end } };
        var variables = new AnimationRunnerVariables();
        variables.clear();
        for (int tick = 0; tick < 20; tick++)
        {
            // In ONCE_STAND mode, update returns false on each of the 20 ticks, including the
            // ticks spent holding at the end.
            Assert.False(variables.update(frames, AnimationRunnerVariables.ONCE_STAND));
        }
        Assert.Equal(0, variables.frame);
        Assert.Equal(1, end.plays);
    }

    static void Write(string name, params object[] values)
    {
        using (var w = new BinaryWriter(File.Create(Path.Combine("Content/resources", name))))
        {
            foreach (object v in values)
            {
                // Strings become ASCII bytes, floats keep their IEEE bytes, and any other value is
                // cast to int.
                byte[] bytes = v is string s ? Encoding.ASCII.GetBytes(s) : v is float f ? BitConverter.GetBytes(f) : BitConverter.GetBytes((int)v);
                if (v is string)
                {
                    // A string gets a two-byte length prefix, high byte first, so a 5-character
                    // name is written as 0, 5 and then its bytes.
                    w.Write((byte)(bytes.Length >> 8));
                    w.Write((byte)bytes.Length);
                }
                else
                {
                    // Numbers are reversed, so on a little-endian machine they are stored
                    // big-endian.
                    Array.Reverse(bytes);
                }
                w.Write(bytes);
            }
        }
    }

    [Fact]
    public void A_game_object_whose_animation_emits_itself_loads_once()
    {
        Adapters.Install();
        Write("gameobjects/test_self.g2d", "", "test_self.p2d", 5, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0f, 0f, 0f, 0f, "null", "null", 0, 0);
        // One animation of one frame; its root joint emits test_self.g2d.
        Write("objects/test_self.p2d", 1, 0, 1, 0, "", 0, "root", "-", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 0, 0f, 0f, 1, 1, 1f, 0,
            1, "test_self", 0, 0f, 0f, 0f, 0, 0f, 0, "", 0);
        // These collections refer to each other. The object collection is created first, and it
        // learns of the properties collection only through setGameObjectPropertiesCollection.
        var adapters = new AdapterCollectionImpl(null, new InputAdapter[0]);
        var images = new AnimatedImageCollection(new ImageCollection(new NoImages()));
        var objects = new AnimatedObjectCollection(adapters.getResources(), images, null);
        var collection = new GameObjectPropertiesCollection(adapters.getResources(), objects, images, new ScriptCollection(adapters, null, null, null));
        objects.setGameObjectPropertiesCollection(collection, null);

        GameObjectProperties properties = collection.get("test_self.g2d");
        // Both gets return the same instance, and it holds the cached p2d object, so the
        // self-emitting animation did not start a second load.
        Assert.Same(properties, collection.get("test_self.g2d"));
        Assert.Same(objects.get("test_self.p2d"), properties.animatedObject);
    }
}
