namespace com.alrania.engine.scene {
	/// <summary>
	/// Names of object templates to track. Names are compared by exact match, a null name (a group
	/// object's) matches none, and adding beyond capacity throws.
	/// </summary>
	public class GameObjectInitsToKeepTrackOf {
		private int index;
		private string[] names;
		public GameObjectInitsToKeepTrackOf(int capacity) {
			this.names = new string[capacity];
		}
		public void add(string name) {
			this.names[this.index++] = name;
		}
		public bool shouldTrack(string name) {
			for (int i = 0; i < this.index; i++) {
				if (string.Equals(name, this.names[i])) {
					return true;
				}
			}
			return false;
		}
	}
}
