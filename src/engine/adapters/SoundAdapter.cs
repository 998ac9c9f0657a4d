/*
 * Controls one sound: play with a priority and loop flag, stop and pause.
 */
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface SoundAdapter
	{
		void play(int priority, bool loop);
		void stop();
		void pause();
	}
}
