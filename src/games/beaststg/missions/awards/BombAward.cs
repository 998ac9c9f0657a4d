/*
 * Mission award that appends a "2 Bombs" reward line, marked with angle-bracket tags, after two
 * newlines. It ignores value, returns 0 from getValue and reports type 3.
 */
using com.alrania.games.beaststg.missions;

namespace com.alrania.games.beaststg.missions.awards
{
	public class BombAward : MissionAward
	{
		public string addReward(string txts, int value)
		{
			txts += "\n\n<255,192,0>Reward: <255,255,0>2 Bombs";
			return txts;
		}
		
		public int getValue()
		{
			return 0;
		}
		
		public int getType()
		{
			return 3;
		}
	}
}
