/*
 * A reward with a type and value; addReward takes text and a value and returns a string.
 */
using System.Runtime;
namespace com.alrania.games.beaststg.missions
{
	public interface MissionAward
	{
		string addReward(string txts, int value);
		int getValue();
		int getType();
	}
}
