/*
 * Title-screen state for the feathered game. `init` clears all objects, loads the title scene,
 * shows the title window, zeroes the background x and stops music; each frame then scrolls the
 * shared background by 0.5 and bumps the separate fake x counter by 1.
 */
using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.util;
namespace com.alrania.games.feathered
{
	public class TitleState : State
	{
		private FeatheredOrbs fo;

		public TitleState(FeatheredOrbs fo)
		{
			this.fo = fo;
		}

		public void frameUpdate(Engine engine, WindowInputHelper[] inputAdapters)
		{
			fo.bkgPosFakeX++;
			fo.backgroundPosition.x += 0.5f;
		}

		public void init(Engine engine)
		{
			engine.gameObjectManager.clearAll();
			engine.loadAndShowScene("title.s2d", null);
			engine.windowCollection.showWindow("title_window", true);
			fo.backgroundPosition.x = 0f;   // we use this to rotate the landscape, in frameUpdate ^
			engine.musicCollection.stopAll();
		}

		public void draw(Engine engine)
		{
		}

		public bool shouldRunShowingWindow()
		{
			return true;
		}
	}

}
