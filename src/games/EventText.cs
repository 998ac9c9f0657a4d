/*
 * Plain mutable record of an active flag, text index, integer flag, position, scale and alpha.
 */
namespace com.alrania.games {
	public class EventText {
		public bool active;
		public int textIndex;
		public bool integer;
		public float x;
		public float y;
		public float scale;
		public float alpha;
		public EventText() {
		}
	}
}
