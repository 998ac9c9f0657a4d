/*
 * Reports whether a position lies within a circular obstacle: the radius is compared with the size
 * of a reused vector set from the position and the obstacle position, and an equal value counts as
 * outside.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.obstacles
{
	public class CircleObstacle : ObstacleArea
	{
		private float radius;
		private V2 tmp;
		
		public CircleObstacle(float radius)
		{
			this.radius = radius;
			tmp = new V2();
		}
		
		public bool isWithinObstacle(V2 position, V2 obstaclePosition)
		{
			tmp.set(position, obstaclePosition);
			return radius > tmp.size();
		}
	}
}
