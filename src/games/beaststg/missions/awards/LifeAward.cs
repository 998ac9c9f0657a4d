/*
 * An award that appends a fixed reward line with colour markup to mission text, reports a value of
 * 0 and returns type code 1.
 */
namespace com.alrania.games.beaststg.missions.awards
{
    public class LifeAward:MissionAward
    {
        private const int TYPE_LIFE = 1;

        public string addReward(string txts,int value)
        {
            txts += "\n\n<255,192,0>Reward: <255,255,0>1 UP";
            return txts;
        }

        public int getValue()
        {
            return 0;
        }

        public int getType()
        {
            return TYPE_LIFE;
        }
    }
}
