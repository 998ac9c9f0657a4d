/*
 * Holds three float coordinates; init overwrites them with another vector's values.
 */
namespace com.alrania.engine.util {
	public class V3 {
		public float x;
		public float y;
		public float z;
		public void init(V3 copy){
			this.x = copy.x;
			this.y = copy.y;
			this.z = copy.z;
		}
	}
}
