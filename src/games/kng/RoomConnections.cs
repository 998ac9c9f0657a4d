/*
 * Holds one room's exits and doors. The add method fills exits in order into a fixed array, and
 * getConnectionFor returns the first exit whose direction and screen coordinates match. Doors are
 * registered with addDoor, and both dragonOrbDestroyed and openDoors act only on the doors added
 * so far. The destroyed-orb flag can be set but is never cleared here.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.adapters;


namespace com.alrania.games.kng
{
    public class RoomConnections
	{
		private int currentIndex;
		private int doorIndex;
		private RoomConnection[] roomConnections;
		private int roomNumber;
		private DoorState[] doorState;
		private bool orbIsInRoomAndIsDestroyed;
		private string name;

		public RoomConnections(string name, int numExits, int roomNumber, int numDoors)
		{
			this.roomConnections = new RoomConnection[numExits];
			// Stored modulo 15, so room 17 becomes 2, and every exit added later records this
			// reduced value as fromRoom.
			this.roomNumber = roomNumber % 15;
			this.name = name;
			// With zero doors the array stays null, so addDoor must not be called; the door loops
			// run zero times because doorIndex stays 0.
			if (numDoors > 0)
			{
				this.doorState = new DoorState[numDoors];
			}
		}

		/// <summary>
		/// Each call uses the next slot, so more than numExits calls throw
		/// IndexOutOfRangeException. The new entry is returned so the caller can set further
		/// fields.
		/// </summary>
		public virtual RoomConnection add(int dir, int worldNumber, int fromX, int fromY, int toWorld, int toRoom, int toX, int toY)
		{
			this.roomConnections[this.currentIndex] = new RoomConnection();
			this.roomConnections[this.currentIndex].direction = dir;
			this.roomConnections[this.currentIndex].fromWorld = worldNumber;
			this.roomConnections[this.currentIndex].fromRoom = this.roomNumber;
			this.roomConnections[this.currentIndex].fromScreenX = fromX;
			this.roomConnections[this.currentIndex].fromScreenY = fromY;
			this.roomConnections[this.currentIndex].toWorld = toWorld;
			this.roomConnections[this.currentIndex].toRoom = toRoom;
			this.roomConnections[this.currentIndex].toScreenX = toX;
			this.roomConnections[this.currentIndex].toScreenY = toY;
			this.currentIndex++;
			return this.roomConnections[this.currentIndex - 1];
		}

		/// <summary>
		/// Matches must agree on all three values; when several do, the earliest added wins, and
		/// null means no exit fits.
		/// </summary>
		public virtual RoomConnection getConnectionFor(int direction, int screenX, int screenY)
		{
			// Scans only the exits added so far, up to currentIndex, so unfilled slots are skipped.
			for (int i = 0; i < this.currentIndex; i++)
			{
				if (this.roomConnections[i].direction == direction)
				{
					if (this.roomConnections[i].fromScreenX == screenX)
					{
						if (this.roomConnections[i].fromScreenY == screenY)
						{
							return this.roomConnections[i];
						}
					}
				}
			}
			return null;
		}

		public virtual void addDoor(DoorState doorState)
		{
			// Doors are stored in call order; adding more than numDoors overruns the array.
			this.doorState[this.doorIndex++] = doorState;
		}

		/// <summary>
		/// Every registered door is given the orb number and decides for itself through openIfOrb.
		/// </summary>
		public virtual void dragonOrbDestroyed(int orbNumber)
		{
			for (int i = 0; i < this.doorIndex; i++)
			{
				doorState[i].openIfOrb(orbNumber);
			}
		}

		public virtual void openDoors(Engine engine, GameObject doorAnimation, Script doorAnimationScript)
		{
			for (int i = 0; i < this.doorIndex; i++)
			{
				this.doorState[i].removeTilesIfOpen(engine, doorAnimation, doorAnimationScript);
			}
		}

		public virtual void markRoomForHavingAnOrbThatIsDestroyed()
		{
			this.orbIsInRoomAndIsDestroyed = true;
		}

		public virtual bool isOrbDestroyed()
		{
			return this.orbIsInRoomAndIsDestroyed;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual int getNumberOfConnections()
		{
			return this.currentIndex;
		}

		/// <summary>
		/// Valid for i below getNumberOfConnections; higher indices give a null slot or throw.
		/// </summary>
		public virtual RoomConnection getConnection(int i)
		{
			return this.roomConnections[i];
		}
	}
}
