/*
 * Tests whether a position lies inside an obstacle placed at another position.
 */
using System.Runtime;
using com.alrania.engine.util;
namespace com.alrania.engine.obstacles
{
	public interface ObstacleArea
	{
		bool isWithinObstacle(V2 position, V2 obstaclePosition);
	}
}
