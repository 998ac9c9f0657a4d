/*
 * Mission award that appends a "Bonus +5X" reward line after two newlines. It ignores value,
 * returns 0 from getValue and reports type 2.
 */
using com.alrania.games.beaststg.missions;

namespace com.alrania.games.beaststg.missions.awards
{
	public class BonusXAward : MissionAward
	{
		public string addReward(string txts, int value)
		{
			txts += "\n\n<255,192,0>Reward: <255,255,0>Bonus +5X";
			return txts;
		}
		
		public int getValue()
		{
			return 0;
		}
		
		public int getType()
		{
			return 2;
		}
	}
}
