/*
 * Builds a grid mini map of a network of rooms and draws only the cells the player has visited.
 * MiniMap's constructor walks the rooms depth first from world 0 room 0 at cell (5,13), preloading
 * each room's scene to learn its size in screens of 352 by 192 pixels and claiming that many cells
 * through MiniMapArray. Exits are marked on the cell each connection leaves from. Each cell holds
 * a tile index chosen by its place within a multi-screen room; playerPosCheck adds 16 to a cell to
 * mark it visited, and draw shows only tiles of 16 or more. Room start cells are kept per world
 * and room so positions can be mapped back to cells.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.scene;
using com.alrania.engine.util;
using System;
namespace com.alrania.games.kng.minimap {
	/// <summary>
	/// One grid cell: a tile index and a bitmask of the directions in which it has exits.
	/// </summary>
	public class MiniMapTile {
		private int tile;
		private int exits;
		public void setTile(int tile) {
			this.tile = tile;
		}
		public int getTile() {
			return tile;
		}
		public void addExit(int direction) {
			// Bits are OR-ed in, so adding the same direction twice changes nothing.
			exits |= RoomConnection.DIRECTIONS_BINARY[direction];
		}
		public void drawExits(int x, int y, Image2D miniMapImage) {
			// Direction 0 puts the marker 4 pixels above the cell origin, 1 below, 2 to the left
			// and 3 to the right.
			if ((exits & RoomConnection.DIRECTIONS_BINARY[0]) != 0) {
				miniMapImage.draw(x, y - 4, 5, 0, 8, 8, 8, 1, 1, 1, 1);
			}
			if ((exits & RoomConnection.DIRECTIONS_BINARY[1]) != 0) {
				miniMapImage.draw(x, y + 4, 5, 0, 8, 8, 8, 1, 1, 1, 1);
			}
			if ((exits & RoomConnection.DIRECTIONS_BINARY[2]) != 0) {
				miniMapImage.draw(x - 4, y, 5, 0, 8, 8, 8, 1, 1, 1, 1);
			}
			if ((exits & RoomConnection.DIRECTIONS_BINARY[3]) != 0) {
				miniMapImage.draw(x + 4, y, 5, 0, 8, 8, 8, 1, 1, 1, 1);
			}
		}
	}
	public class MiniMapArray {
		/// <summary>
		/// The grid is 44 cells wide and 24 high, one cell per screen.
		/// </summary>
		private int w = 44;
		private int h = 24;
		/// <summary>
		/// Tile tables: large rooms are looked up by [row][column] position (first, middle, last),
		/// tall rooms by row position and wide rooms by column position; single-screen rooms get
		/// tile 0.
		/// </summary>
		private int[][] largeRoomTiles;
		private int[] tallRoomTiles;
		private int[] wideRoomTiles;
		private MiniMapTile[][] map;
		private MiniMapTile nullTile = new MiniMapTile();
		private V2int[][] roomStarts;
		private String[] hexTab = { "A", "B", "C", "D", "E", "F" };
		private float playerPosAlpha;
		private float playerPosDir = 0.04f;
		public MiniMapArray(int maxNumberOfWorlds, int maxNumberOfRooms) {
			largeRoomTiles = new int[3][];
			largeRoomTiles[0] = new int[3];
			largeRoomTiles[1] = new int[3];
			largeRoomTiles[2] = new int[3];
			largeRoomTiles[0][0] = 3;
			largeRoomTiles[0][1] = 7;
			largeRoomTiles[0][2] = 6;
			largeRoomTiles[1][0] = 11;
			largeRoomTiles[1][1] = 15;
			largeRoomTiles[1][2] = 14;
			largeRoomTiles[2][0] = 9;
			largeRoomTiles[2][1] = 13;
			largeRoomTiles[2][2] = 12;
			tallRoomTiles = new int[3];
			tallRoomTiles[0] = 2;
			tallRoomTiles[1] = 10;
			tallRoomTiles[2] = 8;
			wideRoomTiles = new int[3];
			wideRoomTiles[0] = 1;
			wideRoomTiles[1] = 5;
			wideRoomTiles[2] = 4;
			map = new MiniMapTile[w][];
			for (int i = 0; i < w; i++) {
				map[i] = new MiniMapTile[h];
			}
			roomStarts = new V2int[maxNumberOfWorlds][];
			for (int i = 0; i < maxNumberOfWorlds; i++) {
				roomStarts[i] = new V2int[maxNumberOfRooms];
			}
		}
		public void setExit(int x, int y, int direction) {
			map[x][y].addExit(direction);
		}
		public bool setRoom(int x, int y, V2 backgroundSize, int world, int room) {
			roomStarts[world][room] = new V2int();
			roomStarts[world][room].x = x;
			roomStarts[world][room].y = y;
			// Room size in whole screens: a 704 by 384 background covers 2 by 2 cells.
			int w = (int)backgroundSize.x / 352;
			int h = (int)backgroundSize.y / 192;
			for (int i = x; i < x + w; i++) {
				for (int j = y; j < y + h; j++) {
					// Returns true as soon as any cell of the footprint is already filled; mapRoom
					// treats that as an already mapped room and ends that branch.
					if (map[i][j] != null) {
						return true;
					}
					(map[i][j] = new MiniMapTile()).setTile(calculateTile(i - x, j - y, w, h));
				}
			}
			return false;
		}
		/// <summary>
		/// Example: in a 3 by 2 room, cell (1,1) is a middle column and the last row, so x = 1 and
		/// y = 2, giving largeRoomTiles[2][1] = 13.
		/// </summary>
		private int calculateTile(int i, int j, int w, int h) {
			if (h > 1) {
				int x, y;
				if (w > 1) {
					x = 1;
					y = 1;
					if (i == w - 1) {
						x = 2;
					}
					else if (i == 0) {
						x = 0;
					}
					if (j == h - 1) {
						y = 2;
					}
					else if (j == 0) {
						y = 0;
					}
					return largeRoomTiles[y][x];
				}
				// A room one screen wide but several tall uses 2 at the top, 10 in the middle and
				// 8 at the bottom.
				int type = 1;
				if (j == h - 1) {
					type = 2;
				}
				else if (j == 0) {
					type = 0;
				}
				return tallRoomTiles[type];
			}
			else {
				if (w > 1) {
					// A room one screen high but several wide uses 1 at the left, 5 in the middle
					// and 4 at the right.
					int type = 1;
					if (i == w - 1) {
						type = 2;
					}
					else if (i == 0) {
						type = 0;
					}
					return wideRoomTiles[type];
				}
			}
			return 0;

		}
		private MiniMapTile getTile(int x, int y) {
			if (map[x][y] == null) {
				return nullTile;
			}
			return map[x][y];
		}
		public void print() {
			for (int j = 0; j < h; j++) {
				for (int i = 0; i < w; i++) {
					int tile = getTile(i, j).getTile();
				}
			}
		}
		/// <summary>
		/// Two passes, so every exit marker is drawn over all room tiles; only visited cells (tile
		/// of 16 or more) are drawn, with 16 removed to find the 8-pixel column in the image.
		/// </summary>
		public void draw(Image2D miniMapImage) {
			int x = 0;
			int y = 0;
			for (int j = 0; j < h; j++) {
				for (int i = 0; i < w; i++) {
					MiniMapTile mmt = getTile(i, j);
					if (mmt != nullTile) {
						int tile = mmt.getTile();
						if (tile >= 16) {
							tile -= 16;
							x = i * 8;
							y = j * 8;
							miniMapImage.draw(x, y, 5, tile * 8, 0, 8, 8, 1, 1, 1, 1);
						}
					}
				}
			}
			for (int j = 0; j < h; j++) {
				for (int i = 0; i < w; i++) {
					MiniMapTile mmt = getTile(i, j);
					if (mmt != nullTile) {
						int tile = mmt.getTile();
						if (tile >= 16) {
							tile -= 16;
							x = i * 8;
							y = j * 8;
							mmt.drawExits(x, y, miniMapImage);
						}
					}
				}
			}
		}
		/// <summary>
		/// The cell is the room's start plus whole screens of the position: (400, 50) in a room
		/// starting at (5,13) gives cell (6,13). A cell is marked visited once by adding 16.
		/// </summary>
		public void playerPosCheck(V2 position, int world, int room) {
			int x = roomStarts[world][room].x;
			int y = roomStarts[world][room].y;
			x += ((int)(position.x + 0) / 352);
			y += ((int)(position.y + 0) / 192);
			if (map[x][y] != null && getTile(x, y).getTile() < 16) {
				map[x][y].setTile(getTile(x, y).getTile() + 16);
			}
			// The player marker's alpha moves 0.04 per call and bounces between 0 and 1, so it
			// blinks only while this method is called each frame.
			playerPosAlpha += playerPosDir;
			if (playerPosAlpha > 1.0f) {
				playerPosAlpha = 1.0f;
				playerPosDir *= -1;
			}
			if (playerPosAlpha < 0.0f) {
				playerPosAlpha = 0;
				playerPosDir *= -1;
			}
		}
		public void drawPlayerPos(V2 position, int world, int room, Image2D miniMapImage) {
			int x = roomStarts[world][room].x;
			int y = roomStarts[world][room].y;
			x += ((int)(position.x + 0) / 352);
			y += ((int)(position.y + 0) / 192);
			// The 16 by 16 marker is offset one pixel up and left of the cell's 8-pixel position.
			miniMapImage.draw(x * 8 - 1, y * 8 - 1, 5, 128, 0, 16, 16, 1, 1, 1, playerPosAlpha);

		}
	}

	public class MiniMap {
		/// <summary>
		/// Room starts are kept for up to 16 worlds of 15 rooms each.
		/// </summary>
		MiniMapArray miniMapArray = new MiniMapArray(16, 15);
		
		public MiniMap(Rooms rooms, Engine engine, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf) {
			RoomConnections startRoom = rooms.getRoom(0, 0);
			V2int pos = new V2int();
			pos.x = 5;
			pos.y = 13;
			mapRoom(pos, startRoom, 0, 0, -1, -1, engine, rooms, gameObjectInitsToKeepTrackOf);
		}
		
		private void mapRoom(V2int pos, RoomConnections r, int world, int room, int fromWorld, int fromRoom, Engine engine, Rooms rooms, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf) {
			V2int tmp = new V2int();

			// The scene is preloaded here only to read its background size.
			int sceneNo = engine.preloadScene(rooms.getSceneFilenameFor(world, room), gameObjectInitsToKeepTrackOf);
			Map map = engine.getSceneMap(sceneNo);

			if (miniMapArray.setRoom(pos.x, pos.y, map.getBackgroundSize(), world, room)) {
				// Already been set. Finish this path
				return;
			}

			for (int i = 0; i < r.getNumberOfConnections(); i++) {
				RoomConnection rc = r.getConnection(i);
				// The connection back to the room just left is skipped; other loops end when
				// setRoom finds the target's cells already filled.
				if (rc.toRoom != fromRoom || rc.toWorld != fromWorld) {
					// The exit cell is the room's start plus the screen offset the connection
					// leaves from.
					tmp.x = pos.x + rc.fromScreenX;
					tmp.y = pos.y + rc.fromScreenY;
					miniMapArray.setExit(tmp.x, tmp.y, rc.direction);
					
					// Steps one cell in the connection's direction, then removes the target's
					// screen offset: exit (7,13), direction 3 and target offset (0,1) give target
					// start (8,12).
					getNewPos(tmp, rc);
					
					RoomConnections newRoomRc = rooms.getRoom(rc.toWorld, rc.toRoom);
					mapRoom(tmp, newRoomRc, rc.toWorld, rc.toRoom, world, room, engine, rooms, gameObjectInitsToKeepTrackOf);
				}
			}
		}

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
