/*
 * A mission award of type 4 and value 0 whose reward adds a coloured "Bonus X Held" line to the
 * given text.
 */
namespace com.alrania.games.beaststg.missions.awards
{
	public class BonusHeldAward : MissionAward
	{
		public virtual string addReward(string txts, int value)
		{
			txts += "\n\n<255,192,0>Reward: <255,255,0>Bonus X Held";
			return txts;
		}
		
		public virtual int getValue()
		{
			return 0;
		}
		
		public virtual int getType()
		{
			return 4;
		}
	}
}
