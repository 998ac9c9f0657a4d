/*
 * Manages up to six escort planes tied to a main plane. add fills slots in order with fixed
 * offsets and starts a countdown. update ticks that countdown, sends the planes away when it
 * reaches zero, and updates every filled slot, while fire shoots from each plane not yet leaving.
 * index is the number of filled slots, and every loop stops there.
 */
using com.alrania.games.knightslash;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine;
namespace com.alrania.games.twintigershark
{
	public class HelperPlanes
	{

		private int index;
		private WeaponStraight weapon;
		/// <summary>
		/// Offsets from the main plane in mirrored pairs: slots 0-1, 2-3 and 4-5 differ only in the
		/// sign of x.
		/// </summary>
		private V2[] planePositions = new V2[6];
		private HelperPlane[] helperPlanes = new HelperPlane[6];
		/// <summary>
		/// Updates left before the planes leave; 0 means no countdown is running.
		/// </summary>
		private int planesTime;
		private TwinTigerShark tts;

		public HelperPlanes(Engine engine, WeaponStraight weapon, TwinTigerShark tts)
		{
			this.helperPlanes[0] = new HelperPlane(engine, tts);
			this.helperPlanes[1] = new HelperPlane(engine, tts);
			this.helperPlanes[2] = new HelperPlane(engine, tts);
			this.helperPlanes[3] = new HelperPlane(engine, tts);
			this.helperPlanes[4] = new HelperPlane(engine, tts);
			this.helperPlanes[5] = new HelperPlane(engine, tts);
			this.planePositions[0] = new V2();
			this.planePositions[1] = new V2();
			this.planePositions[2] = new V2();
			this.planePositions[3] = new V2();
			this.planePositions[4] = new V2();
			this.planePositions[5] = new V2();
			this.planePositions[0].x = (float)(-34);
			this.planePositions[0].y = (float)(277);
			this.planePositions[1].x = (float)(34);
			this.planePositions[1].y = (float)(277);
			this.planePositions[2].x = (float)(-68);
			this.planePositions[2].y = (float)(312);
			this.planePositions[3].x = (float)(68);
			this.planePositions[3].y = (float)(312);
			this.planePositions[4].x = (float)(-49);
			this.planePositions[4].y = (float)(242);
			this.planePositions[5].x = (float)(49);
			this.planePositions[5].y = (float)(242);
			this.weapon = weapon;
			this.tts = tts;
		}

		/// <summary>
		/// Fills the next slot; the public add resets index first, so at most six slots are filled.
		/// </summary>
		private void add(GameObject mainPlaneObject, int num)
		{
			this.helperPlanes[this.index++].init(mainPlaneObject, this.planePositions[num].x, this.planePositions[num].y);
		}

		public void clear()
		{
			for (int index = 0; index < this.index; index++)
			{
				this.helperPlanes[index].clear();
			}
			this.index = 0;
		}

		public void update()
		{
			if (this.planesTime > 0)
			{
				this.planesTime--;
				// Reaching exactly zero triggers setLeaving once; later updates leave planesTime
				// at 0.
				if (this.planesTime == 0)
				{
					this.setLeaving();
				}
			}
			for (int a = 0; a < this.index; a++)
			{
				this.helperPlanes[a].update();
			}
		}

		public void fire(V2 bkgPos)
		{
			for (int a = 0; a < this.index; a++)
			{
				if (this.helperPlanes[a].leaving == false)
				{
					// Each shot starts from the plane's own object with velocity (0, -4).
					this.weapon.fireSingleShot(this.helperPlanes[a].getGameObject(), 0f, -4f, bkgPos);
				}
			}
		}

		public int getNumActiveHelperPlanes()
		{
			int num = 0;
			for (int x = 0; x < this.index; x++)
			{
				if (this.helperPlanes[x].isActive())
				{
					num++;
				}
			}
			return num;
		}

		public int getMaxBurstOnScreen()
		{
			return 3;
		}

		/// <summary>
		/// killAll must run before index is reset, since it visits only slots below the old index.
		/// Two planes stay for 1200 updates; when tts.currentLoop is 0, all six come and stay for
		/// 1800.
		/// </summary>
		public void add(GameObject mainPlaneObject)
		{
			this.killAll();
			this.index = 0;
			this.add(mainPlaneObject, 0);
			this.add(mainPlaneObject, 1);
			this.planesTime = 1200;
			if (this.tts.currentLoop == 0)
			{
				this.add(mainPlaneObject, 2);
				this.add(mainPlaneObject, 3);
				this.add(mainPlaneObject, 4);
				this.add(mainPlaneObject, 5);
				this.planesTime = 1800;
			}
		}

		public void killAll()
		{
			for (int x = 0; x < this.index; x++)
			{
				if (this.helperPlanes[x].isActive())
				{
					this.helperPlanes[x].kill();
				}
			}
		}

		public void setLeaving()
		{
			for (int a = 0; a < this.index; a++)
			{
				if (this.helperPlanes[a].isActive())
				{
					this.helperPlanes[a].setLeaving();
				}
			}
		}

		/// <summary>
		/// Returns null when no filled slot is active.
		/// </summary>
		public GameObject getFirstActiveHelperPlaneGameObject()
		{
			for (int a = 0; a < this.index; a++)
			{
				if (this.helperPlanes[a].isActive())
				{
					return this.helperPlanes[a].getGameObject();
				}
			}
			return null;
		}

	}
}
