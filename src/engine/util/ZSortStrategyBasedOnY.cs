/*
 * Maps a position's y linearly to depth: y 0 gives 0, and y equal to yMax gives zMax minus zMin.
 */
namespace com.alrania.engine.util {
	public class ZSortStrategyBasedOnY : ZSortStrategy {
		float yMax, zMin, zMax;
		
		public ZSortStrategyBasedOnY(float yMax, float zMin, float zMax) {
			this.yMax = yMax;
			this.zMin = zMin;
			this.zMax = zMax;
		}
		
		public float getZFor(V2 position) {
			return position.y/yMax*(zMax-zMin);
		}
		
	}
}
