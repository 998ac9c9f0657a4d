/*
 * Plain data holder grouping a timer, its float maximum, a position and a score.
 */
using com.alrania.engine.util;

namespace com.alrania.games.twintigershark {
	public class PointsView {
		public int pointsViewTime;
		public float pointsViewTimeMax;
		public V2 pointsViewPosition = new V2();
		public int pointsViewScore;
	}
}
