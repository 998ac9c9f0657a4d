using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.flowers{
	/// <summary>
	/// Door slots are indexed by key number, so capacity must exceed the highest key number used;
	/// empty slots stay null.
	/// </summary>
	public class StageDoors{
		
		Door[] doors;
		public StageDoors(int capacity, V2int doorSize){
			this.doors = new Door[capacity];
			this.doorSize = doorSize;
		}
		
		V2int doorSize;
		
		public void closeAll(Engine e){
			for(int i = 0;i<doors.Length;i++){
				if(doors[i] != null){
					doors[i].close(e);
				}
			}
		}
		
		public void add(int keyNumber, int x, int y){
			this.doors[keyNumber] = new Door(x,y);
		}
		
		/// <summary>
		/// Starts at the slot for keyNumber and steps to the next closed door if it is already
		/// open, so a repeated key opens the following door. Returns -1 if no later closed door
		/// exists.
		/// </summary>
		int openDoor(int keyNumber, Engine e, GameObject doorAnimation, Script script){
			int i = keyNumber;
			while(i < doors.Length && (doors[i] == null || doors[i].isOpen())){
				i++;
			}
			if(i >= doors.Length){
				return -1;
			}
			this.doors[i].clear(e,doorSize);
			// Tile to pixel at 16 per tile, e.g. tile (3,2) puts the animation at (54,32).
			doorAnimation.position.x = doors[i].position.x*16+6;
			doorAnimation.position.y = doors[i].position.y*16;
			doorAnimation.z = 0;
			e.gameObjectManager.addObject(0, doorAnimation, script);
			return i;
		}
		
		public void getWorldPosAndOpenDoor(Engine e, int keyNumber, V2 pos, GameObject doorAnimation, Script script){
			int realKeyNumber = openDoor(keyNumber,e, doorAnimation, script);
			if(realKeyNumber < 0){
				return;
			}
			pos.x = doors[realKeyNumber].position.x*16+6;
			// One tile below the door's top, e.g. tile y 2 gives 48.
			pos.y = doors[realKeyNumber].position.y*16+16;
		}
	}
}
