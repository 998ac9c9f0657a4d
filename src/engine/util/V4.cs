/*
 * Holds four floats; the int constructor widens its arguments.
 */
namespace com.alrania.engine.util
{

	public class V4
	{
	
		public float x0, y0, x1, y1;
	
		public V4(int i, int j, int k, int l)
		{
			x0 = i;
			y0 = j;
			x1 = k;
			y1 = l;
		}
	
		public V4()
		{
		}
	}

}
