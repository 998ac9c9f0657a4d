/*
 * Drives the scripts attached to a game object. Each frame runs every holder once in array order,
 * runFrames repeats that a given number of times, and reset resets all of them. The runner itself
 * keeps only the shared GlobalEvents that it passes to each script.
 */
namespace com.alrania.engine.script
{
	using com.alrania.engine.gameobject;
	using GlobalEvents = com.alrania.engine.script.util.GlobalEvents;

	public class ScriptRunner
	{
		public GlobalEvents globalEvents;

		public ScriptRunner(GlobalEvents globalEvents)
		{
			this.globalEvents = globalEvents;
		}

		public void runFrame(GameObject gameObject)
		{
			for (int i = 0; i < gameObject.scriptHolder.Length; i++)
			{
				gameObject.scriptHolder[i].runOnce(this, gameObject);
			}
		}

		public void runFrames(GameObject gameObject, int numFrames)
		{
			for (int i = 0; i < numFrames; i++)
			{
				runFrame(gameObject);
			}
		}

		public void reset(GameObject gameObject)
		{
			for (int i = 0; i < gameObject.scriptHolder.Length; i++)
			{
				gameObject.scriptHolder[i].reset();
			}
		}
	}

}
