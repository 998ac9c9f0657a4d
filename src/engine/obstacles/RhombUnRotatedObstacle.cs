/*
 * Hit-tests a point against a parallelogram with a horizontal top and bottom, offset by the
 * obstacle's position.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.obstacles
{
	public class RhombUnRotatedObstacle:ObstacleArea
	{
		public float x0;
		public float y0;
		public float x1;
		public float y1;
		public float width;
		public bool isWithinObstacle(V2 pos , V2 obstaclePosition)
		{
			if(pos.y < y0 + obstaclePosition.y || pos.y > y1 + obstaclePosition.y){
				return false;
			}
			// With x0 0 and x1 10 over 20 rows the slope is 0.5, so 8 rows down the inside spans 4
			// to 4 + width, ends excluded.
			float slope = (x1 - x0) / (y1 - y0);
			float d = pos.y - (obstaclePosition.y + y0);
			float currentWidthOrigin = d * slope;

			if(pos.x > currentWidthOrigin + obstaclePosition.x + x0 && pos.x < (currentWidthOrigin + width + obstaclePosition.x + x0)  ){
				return true;
			}else{
				return false;
			}
		}
	}
}
