/*
 * Points reward of type 0 that holds its value and appends a colored reward line with a given
 * point count to mission text.
 */
namespace com.alrania.games.beaststg.missions.awards {
	public class ScoreAward : MissionAward {
		int value;
		public ScoreAward(int value) {
			this.value = value;
		}

		public string addReward(string txts, int value) {
			txts += "\n\n<255,192,0>Reward: <255,255,0>"+value+" pts";
			return txts;
		}

		public int getValue() {
			return value;
		}

		public int getType() {
			return 0;
		}
	}
}
