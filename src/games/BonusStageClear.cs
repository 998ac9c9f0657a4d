/*
 * On stage clear, sets the stage transition counter to 360 and plays the musicGain track once
 * without looping. It only plays if that track was already loaded into the music collection.
 */
using com.alrania.engine;

namespace com.alrania.games
{
	public class BonusStageClear : StageClearListener
	{
		public void action(Oscar oscar, Engine engine)
		{
			oscar.stageTransitionCounter = 360;
			engine.musicCollection.play(oscar.musicGain, false);
		}
	}
}
