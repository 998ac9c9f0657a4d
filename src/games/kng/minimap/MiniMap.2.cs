using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.scene;
using com.alrania.engine.util;

namespace com.alrania.games.kng.minimap {
	public class MiniMap {
		MiniMapArray miniMapArray = new MiniMapArray(16, 15);
		
		/// <summary>
		/// Maps every reachable room by a depth-first walk, starting from world 0 room 0 at cell
		/// (5, 13) of a 16 by 15 grid.
		/// </summary>
		public MiniMap(Rooms rooms, Engine engine, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf) {
			RoomConnections startRoom = rooms.getRoom(0, 0);
			V2int pos = new V2int();
			pos.x = 5;
			pos.y = 13;
			mapRoom(pos, startRoom, 0, 0, -1, -1, engine, rooms, gameObjectInitsToKeepTrackOf);
		}
		
		private void mapRoom(V2int pos, RoomConnections r, int world, int room, int fromWorld, int fromRoom, Engine engine, Rooms rooms, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf) {
			V2int tmp = new V2int();

			// Each visited room's scene is preloaded to get its background size, which sets how
			// many cells it covers.
			int sceneNo = engine.preloadScene(rooms.getSceneFilenameFor(world, room), gameObjectInitsToKeepTrackOf);
			Map map = engine.getSceneMap(sceneNo);

			// setRoom returns true for a cell that is already filled. Stopping there ends cycles
			// in the room graph.
			if (miniMapArray.setRoom(pos.x, pos.y, map.getBackgroundSize(), world, room)) {
				// Already been set. Finish this path
				return;
			}

			for (int i = 0; i < r.getNumberOfConnections(); i++) {
				RoomConnection rc = r.getConnection(i);
				// Skips the connection that leads straight back to the room we came from.
				if (rc.toRoom != fromRoom || rc.toWorld != fromWorld) {
					tmp.x = pos.x + rc.fromScreenX;
					tmp.y = pos.y + rc.fromScreenY;
					miniMapArray.setExit(tmp.x, tmp.y, rc.direction);
					
					getNewPos(tmp, rc);
					
					RoomConnections newRoomRc = rooms.getRoom(rc.toWorld, rc.toRoom);
					mapRoom(tmp, newRoomRc, rc.toWorld, rc.toRoom, world, room, engine, rooms, gameObjectInitsToKeepTrackOf);
				}
			}
		}

		/// <summary>
		/// Steps one cell past the exit in its direction (0 up, 1 down, 2 left, 3 right), then
		/// subtracts the entry screen offset so tmp becomes the new room's origin cell.
		/// </summary>
		private void getNewPos(V2int tmp, RoomConnection rc) {
			if (rc.direction == 0) {
				tmp.y--;
			}
			if (rc.direction == 1) {
				tmp.y++;
			}
			if (rc.direction == 2) {
				tmp.x--;
			}
			if (rc.direction == 3) {
				tmp.x++;
			}
			
			tmp.x -= rc.toScreenX;
			tmp.y -= rc.toScreenY;
		}

		public void playerPosCheck(V2 position, int world, int room) {
			miniMapArray.playerPosCheck(position, world, room);
		}

		public void draw(Image2D miniMapImage) {
			miniMapArray.draw(miniMapImage);
		}

		public void drawPlayerPos(V2 position, int world, int room, Image2D miniMapImage) {
			miniMapArray.drawPlayerPos(position, world, room, miniMapImage);
		}
	}
}
