/*
 * Opens a closed-off boss room. It copies two 1 by 12 map columns, at x 0 and x 21, from the layer
 * above the standing layer into the standing layer. It then fills the same columns on the layer
 * two above the standing layer with 0.
 */
using com.alrania.engine.util;

namespace com.alrania.games.kng
{
	public class BossUtils
	{
		private V2int leftPos = new V2int();
		private V2int leftSize = new V2int();
		private V2int rightPos = new V2int();
		private V2int rightSize = new V2int();
		
		public BossUtils()
		{
			leftPos.x = 0;
			leftPos.y = 0;
			leftSize.x = 1;
			leftSize.y = 12;
			rightPos.x = 21;
			rightPos.y = 0;
			rightSize.x = 1;
			rightSize.y = 12;
		}
		
		public void openClosedOffRoom(com.alrania.engine.Engine engine)
		{
			int layer = engine.getScene().getMap().standingLayer;
			// The map is fetched from the scene again for each call; all four operations use the
			// same column rectangles.
			engine.getScene().getMap().copyArea(layer + 1, layer, leftPos, leftSize);			
			engine.getScene().getMap().copyArea(layer + 1, layer, rightPos, rightSize);
			engine.getScene().getMap().fillArea(layer + 2, leftPos, leftSize, 0);
			engine.getScene().getMap().fillArea(layer + 2, rightPos, rightSize, 0);			
		}
	}
}
