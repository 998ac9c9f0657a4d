/*
 * The title-screen state of the zombie game. init clears the scene, starts the title music,
 * empties the window stack and chooses a window from the incoming result and the saved continue
 * data. actionFired reacts to menu parameters: it starts a new game (state 2) or a continued game
 * (state 3), each time with the shared res object, or it sets the quit flag.
 */
using com.alrania.engine.input;
using com.alrania.engine.adapters;
using com.alrania.engine;
namespace com.alrania.games.zombie.states
{
    public class ZombieStateTitle : ZombieState
    {
        private Image2D titlePic;
        private Zombie zombie;
        /// <summary>
        /// A single result object with capacity 3 is reused for every state change. It is reset and
        /// refilled before each change.
        /// </summary>
        private ZombieStateResult res = new ZombieStateResult(3);

        public ZombieStateTitle(Zombie zombie, Engine engine)
        {
            titlePic = engine.imageCollection.getImage("unsourced/twtd_title.png");
            this.zombie = zombie;
            res.add(0, 3);
        }

        public void update(ZombieStateManager stateManager, Engine engine, WindowInputHelper[] InputAdapters)
        {
        }

        public void init(Engine engine, ZombieStateResult result)
        {
            engine.setNullScene();
            zombie.titleMusic.play(1, true);
            engine.windowCollection.clearStack();
            // When slot 0 of the incoming result is 1, the continue text is set, the title window
            // is shown, and the continue_game window is shown after it.
            if (result.get(0) == 1)
            {
                setContinueTextAndShowTitleWindow(engine);
                engine.windowCollection.showWindow("continue_game", true);
            }
            else
            {
                // Otherwise the title window is shown only when saved continue data exists.
                // Without it, the menu is the one named title_no_continue.
                if (zombie.getContinueData().hasContinue)
                {
                    setContinueTextAndShowTitleWindow(engine);
                }
                else
                {
                    engine.windowCollection.showWindow("title_no_continue", true);
                }
            }        
        }

        private void setContinueTextAndShowTitleWindow(Engine engine)
        {
            // Sets the continue text before the title window is shown.
            zombie.getContinueData().setContinueText();
            engine.windowCollection.showWindow("title", true);
        }

        public void draw(Engine engine)
        {
            titlePic.draw(240, 135, 0, 0, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);
        }

        public void actionFired(ZombieStateManager stateManager, Engine engine, string action,
                                string parameter, int controllerIndex)
        {
            // Branches on parameter alone. Any parameter that does not match leaves the state
            // unchanged.
            if ("new_game".Equals(parameter))
            {
                engine.windowCollection.showWindow("", true);
                engine.musicCollection.stopAll();
                // Reset first so that the values written by an earlier change are replaced.
                res.reset();
                res.add(0, 0);
                res.add(1, 0);
                res.add(2, 0);
                stateManager.change(2, res);
            }
            else if ("continue".Equals(parameter))
            {
                engine.windowCollection.showWindow("", true);
                engine.musicCollection.stopAll();
                res.reset();
                res.add(0, 0);
                res.add(1, 0);
                // Slot 2 is 1 here and 0 for a new game. That is the only difference in the result
                // data between the two paths, apart from the target state, which is 3 here and 2
                // for a new game.
                res.add(2, 1);
                stateManager.change(3, res);
            }
            else if ("exit".Equals(parameter))
            {
                // Sets only the flag and does not leave the state itself.
                zombie.shouldQuitB = true;
            }
        }
    }
}
