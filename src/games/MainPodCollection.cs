/*
 * Keeps up to three pods that follow the player object, reusing a fixed pool of three MainPod
 * instances instead of allocating new ones. A single template GameObject, loaded from the
 * properties named by podName, is placed relative to the player before each pod is set. Each slot
 * gets its own offset from xPos and yPos. update, fire and stopFire forward only to active slots,
 * and clear deactivates them so the slots can be filled again.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games
{
	public class MainPodCollection
	{
		private string podName;
		private GameObject mainPodInit;
		
		/// <summary>
		/// The slot index also picks the offsets in xPos and yPos, so all three arrays must keep
		/// the same length.
		/// </summary>
		private MainPod[] mainPod = new MainPod[3];
		private float[] xPos = new float[] { -8, -12, -16 };
		private float[] yPos = new float[] { -38, -46, -54 };
		private Script script;
		
		public MainPodCollection(string podName, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			this.podName = podName;
			mainPodInit = new GameObject();
			mainPodInit.setProperties(gameObjectPropertiesCollection.get(podName));
			mainPod[0] = new MainPod();
			mainPod[1] = new MainPod();
			mainPod[2] = new MainPod();
			script = new Script();
		}

		public int numberOfActivePods()
		{
			int r = 0;
			for(int a = 0; a < mainPod.Length; a++)
			{
				if(mainPod[a].active)
					r++;
			}
			return r;
		}

		public void addMainPod(Engine engine, GameObject mainGubbe)
		{
			// The spawn point is offset by (-16, -48) from the player; a player at (100, 200) puts
			// the template at (84, 152).
			mainPodInit.position.x = mainGubbe.position.x - 16;
			mainPodInit.position.y = mainGubbe.position.y - 48;
			mainPodInit.movement.speed = 1;
			mainPodInit.movement.angle = 0;
			// Only the first inactive slot is filled, and the method then returns, so one call
			// adds at most one pod; with all three active it does nothing.
			for(int a = 0; a < mainPod.Length; a++)
			{
				if(!mainPod[a].active)
				{
					mainPod[a].set(engine, podName, mainPodInit, script, xPos[a], yPos[a]);
					return;
				}
			}
		}
		
		public void clear()
		{
			for (int a = 0; a < mainPod.Length; a++)
			{
				if(mainPod[a].active)
					mainPod[a].deActivate();
			}
		}
		
		public void update(GameObject mainGubbe)
		{
			for (int a = 0; a < mainPod.Length; a++)
			{
				if (mainPod[a].active)
					mainPod[a].update(mainGubbe);
			}
		}
		
		public void fire(float mirror)
		{
			for (int a = 0; a < mainPod.Length; a++)
			{
				if (mainPod[a].active)
					mainPod[a].fire(mirror);
			}
		}
		
		public void stopFire()
		{
			for (int a = 0; a < mainPod.Length; a++)
			{
				if (mainPod[a].active)
					mainPod[a].stopFire();
			}
		}
		
		public void reCreate(Engine engine, GameObject mainGubbe)
		{
			// The spawn setup matches addMainPod, but every active slot is set again in place,
			// keeping each pod's slot and offset.
			mainPodInit.position.x = mainGubbe.position.x - 16;
			mainPodInit.position.y = mainGubbe.position.y - 48;
			mainPodInit.movement.speed = 1;
			mainPodInit.movement.angle = 0;
			for(int a = 0; a < mainPod.Length; a++)
			{
				if(mainPod[a].active)
					mainPod[a].set(engine, podName, mainPodInit, script, xPos[a], yPos[a]);
			}
		}
	}
}
