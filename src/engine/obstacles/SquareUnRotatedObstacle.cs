/*
 * Tests whether a point lies inside an axis-aligned box centred at (x, y) plus the obstacle
 * position, with w and h as half-sizes.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.obstacles
{
	public class SquareUnRotatedObstacle : ObstacleArea
	{
		public float x;
		public float y;
		
		public float w;
		public float h;

		/// <summary>
		/// Edges count as inside. Example: y 0, obstacle y 10 and h 5 accept pos.y from 5 to 15
		/// inclusive.
		/// </summary>
		public bool isWithinObstacle(V2 pos, V2 obstaclePosition){
			if (pos.y < y+obstaclePosition.y - h || pos.y > y+obstaclePosition.y + h) {
				return false;
			}
			if (pos.x < x+obstaclePosition.x - w || pos.x > x+obstaclePosition.x + w) {
				return false;
			}
			return true;
			
		}
	}
}
