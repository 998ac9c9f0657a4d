/*
 * Plain holder for one background layer's index, two-element integer position, alpha and color.
 */
namespace com.alrania.engine.util
{
	public class BackgroundLayerData
	{
		public int layerIndex;
		public int[] pos;
		public float alpha;
		public EngineColor color;
		
		public BackgroundLayerData(){
			this.color = new EngineColor();
			this.pos = new int[2];
		}
		
	}
}
