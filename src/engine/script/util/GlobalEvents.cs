/*
 * Holds state shared by the scripts of a runner: five float event slots addressed by index, a
 * camera-move flag, and the camera position, which is read live from the engine callback on each
 * call.
 */
using com.alrania.engine.gameadapters;
using com.alrania.engine.util;

namespace com.alrania.engine.script.util
{
	public class GlobalEvents
	{
		private float[] evnts;
		public EngineCallback engineCallback;
		public bool cameraMove = true;

		public GlobalEvents(EngineCallback engineCallback)
		{
			this.engineCallback = engineCallback;
			evnts = new float[5];
		}

		public float getCameraX(){
			return engineCallback.getBackgroundPosition().x;
		}

		public float getCameraY(){
			return engineCallback.getBackgroundPosition().y;
		}
		
		/// <summary>
		/// Zeroes every event slot and switches camera movement back on.
		/// </summary>
		public void reset(){
			for (int i = 0; i < evnts.Length; i++) {
				evnts[i] = 0;
			}
			cameraMove = true;
		}
		
		/// <summary>
		/// Valid indexes are 0 to 4, which Property's EVENT_0 to EVENT_4 use; any other index
		/// throws IndexOutOfRangeException.
		/// </summary>
		public void setEvent(int evnt, float value){
			this.evnts[evnt] = value;
		}
		
		public float getEvent(int evnt){
			return this.evnts[evnt];
		}

		public V2 getCamera(){
			return engineCallback.getBackgroundPosition();
		}
	}
}
