/*
 * Holds an on/off flag and a padding vector; init copies both from another instance.
 */
namespace com.alrania.engine.util
{
	public class Clipping
	{
		private bool active;
		private V2 padding;
		
		public Clipping()
		{
			padding = new V2();
		}
		
		public void init(Clipping clipping)
		{
			active = clipping.active;
			padding.init(clipping.padding);
		}
	}
}
