/*
 * Builds a fixed map of named rooms and the connections between them, and tracks which room is
 * current. Rooms are stored in one flat array at slot world * 15 + room, with a test room kept at
 * slot 99. walkedOutTheDoor turns the player's position into a screen cell of 352x192 pixels and
 * looks up the connection for the exit direction. It then switches world and room through
 * setNewRoom, which clears all game objects, loads the room's scene file and opens its doors. It
 * finally places the player just inside the matching edge of the target screen. Destroying a
 * dragon orb notifies every room and then reopens the doors of the current one.
 */
using System;
using com.alrania.games.kng;
using com.alrania.engine.util;
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.scene;



namespace com.alrania.games.kng
{
    public class Rooms
    {
        public int currentWorld = 0;
        public int currentRoom = 0;
        /// <summary>
        /// Only some of the 190 slots are filled. Every other slot stays null.
        /// </summary>
        private int numberOfRooms = 190;
        private RoomConnections[] rooms;
        private GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf;
        private Script doorAnimationScript;
        /// <summary>
        /// A single door animation object and script are reused for every room's openDoors call.
        /// </summary>
        private GameObject doorAnimation = new GameObject();
        public const int NUM_ROOMS_PER_WORLD = 15;
        public const int WORLD_0 = 0;
        /// <summary>
        /// Each WORLD_n constant is the base slot of world n, n * 15; for example WORLD_2 = 30.
        /// </summary>
        public const int WORLD_1 = 15;
        public const int WORLD_2 = 30;
        public const int WORLD_3 = 45;
        public const int WORLD_4 = 60;
        public const int WORLD_5 = 75;

        public Rooms(Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection, GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf)
        {
            DoorState doorState = new DoorState();
            this.gameObjectInitsToKeepTrackOf = gameObjectInitsToKeepTrackOf;
            this.rooms = new RoomConnections[this.numberOfRooms];

            // The third constructor argument matches the array slot in every room created here.
            rooms[99] = new RoomConnections("Test Room", 0, 99, 0);

            rooms[0] = new RoomConnections("Castle Entrance", 1, 0, 1);
            rooms[1] = new RoomConnections("Main Hall", 4, 1, 2);
            rooms[2] = new RoomConnections("Main Hall Staircase", 2, 2, 0);
            rooms[3] = new RoomConnections("Main Hall Cellar", 2, 3, 0);
            rooms[4] = new RoomConnections("West Staircase", 3, 4, 1);
            rooms[5] = new RoomConnections("West Tower", 1, 5, 0);
            rooms[6] = new RoomConnections("West Tower Garden", 2, 6, 1);
            rooms[7] = new RoomConnections("Center Tower Staircase", 4, 7, 2);
            rooms[8] = new RoomConnections("Center Tower Lower", 3, 8, 0);
            rooms[9] = new RoomConnections("Ballroom Staircase", 2, 9, 0);
            rooms[10] = new RoomConnections("Ballroom", 1, 10, 0);
            rooms[11] = new RoomConnections("Golden Shrine", 1, 11, 0);
            rooms[12] = new RoomConnections("Cave Entrance", 3, 12, 1);
            rooms[13] = new RoomConnections("East Tower Staircase", 2, 13, 0);
            rooms[14] = new RoomConnections("East Tower", 1, 14, 1);

            // The first argument to get4x4 is the index of the room that receives the door.
            rooms[0].addDoor(doorState.get4x4(0, 39, 8, 8));
            rooms[1].addDoor(doorState.get4x4(1, 52, 10, 0));
            rooms[1].addDoor(doorState.get4x4(1, 8, 0, 1));
            rooms[4].addDoor(doorState.get4x4(4, 20, 6, 2));
            rooms[6].addDoor(doorState.get4x4(6, 13, 20, 3));
            rooms[7].addDoor(doorState.get4x4(7, 20, 20, 4));
            rooms[7].addDoor(doorState.get4x4(7, 20, 44, 5));
            rooms[12].addDoor(doorState.get4x4(12, 64, 8, 6));
            rooms[14].addDoor(doorState.get4x4(14, 20, 6, 7));

            // add returns the new connection, and setEntrance is chained onto it. In every call
            // the fifth and sixth add arguments match the world and room of the slot given to
            // setEntrance. For example, add(..., 1, 1, ...) with rooms[16] = 1 * 15 + 1.
            rooms[1].add(2, 0, 0, 0, 0, 0, 1, 0).setEntrance(rooms[0]);
            rooms[1].add(0, 0, 0, 0, 0, 4, 0, 1).setEntrance(rooms[4]);
            rooms[1].add(3, 0, 4, 0, 0, 2, 0, 1).setEntrance(rooms[2]);
            rooms[1].add(1, 0, 2, 0, 0, 3, 0, 0).setEntrance(rooms[3]);

            rooms[2].add(2, 0, 0, 2, 0, 3, 2, 0).setEntrance(rooms[3]);
            rooms[4].add(0, 0, 0, 0, 0, 5, 1, 1).setEntrance(rooms[5]);
            rooms[4].add(3, 0, 0, 0, 0, 6, 0, 0).setEntrance(rooms[6]);
            rooms[6].add(3, 0, 2, 1, 0, 7, 0, 4).setEntrance(rooms[7]);
            rooms[7].add(0, 0, 0, 0, 0, 8, 1, 0).setEntrance(rooms[8]);
            rooms[7].add(3, 0, 0, 1, 0, 12, 0, 0).setEntrance(rooms[12]);
            rooms[8].add(0, 0, 0, 0, 0, 9, 0, 2).setEntrance(rooms[9]);
            rooms[8].add(0, 0, 2, 0, 0, 11, 1, 0).setEntrance(rooms[11]);
            rooms[9].add(3, 0, 0, 0, 0, 10, 0, 0).setEntrance(rooms[10]);

            rooms[12].add(0, 0, 2, 0, 0, 13, 0, 0).setEntrance(rooms[13]);
            rooms[13].add(0, 0, 0, 0, 0, 14, 1, 0).setEntrance(rooms[14]);

            rooms[15] = new RoomConnections("Caverns", 4, 15, 0);
            rooms[16] = new RoomConnections("Rune of Rebirth", 3, 16, 0);
            rooms[17] = new RoomConnections("Cave", 4, 17, 0);
            rooms[18] = new RoomConnections("Lower Cave", 2, 18, 0);
            rooms[19] = new RoomConnections("Wuverns Entrance", 2, 19, 0);
            rooms[20] = new RoomConnections("Wyverns Den", 2, 20, 0);
            rooms[21] = new RoomConnections("Upper Cave", 2, 21, 0);
            rooms[22] = new RoomConnections("East Cave", 3, 22, 0);
            rooms[23] = new RoomConnections("Lower East Cave", 3, 23, 0);
            rooms[24] = new RoomConnections("Sewer Entrance", 3, 24, 0);
            rooms[25] = new RoomConnections("East Mines", 2, 25, 0);
            rooms[26] = new RoomConnections("West Mines", 3, 26, 0);

            // World 1 rooms link back into world 0 through fifth argument 0, as here to room 12
            // and below from room 26 to room 7.
            rooms[15].add(2, 1, 0, 0, 0, 12, 2, 0).setEntrance(rooms[12]);
            rooms[15].add(1, 1, 1, 0, 1, 1, 1, 0).setEntrance(rooms[16]);
            rooms[15].add(3, 1, 1, 0, 1, 2, 0, 0).setEntrance(rooms[17]);
            rooms[15].add(0, 1, 0, 0, 1, 6, 0, 0).setEntrance(rooms[21]);
            rooms[16].add(3, 1, 1, 0, 1, 2, 0, 1).setEntrance(rooms[17]);
            rooms[17].add(3, 1, 0, 1, 1, 3, 0, 0).setEntrance(rooms[18]);
            rooms[17].add(3, 1, 0, 0, 1, 5, 0, 0).setEntrance(rooms[20]);
            rooms[18].add(0, 1, 2, 0, 1, 4, 1, 0).setEntrance(rooms[19]);
            rooms[19].add(2, 1, 0, 0, 1, 5, 0, 0).setEntrance(rooms[20]);
            rooms[21].add(1, 1, 6, 0, 1, 7, 0, 0).setEntrance(rooms[22]);
            rooms[22].add(1, 1, 0, 0, 1, 8, 0, 0).setEntrance(rooms[23]);
            rooms[23].add(1, 1, 1, 0, 1, 9, 1, 0).setEntrance(rooms[24]);
            rooms[24].add(2, 1, 0, 0, 1, 10, 4, 0).setEntrance(rooms[25]);
            rooms[25].add(2, 1, 0, 0, 1, 11, 3, 0).setEntrance(rooms[26]);
            rooms[26].add(2, 1, 0, 0, 0, 7, 0, 3).setEntrance(rooms[7]);
            rooms[26].add(0, 1, 3, 0, 1, 1, 0, 0).setEntrance(rooms[16]);

            rooms[WORLD_2] = new RoomConnections("Sewers", 4, WORLD_2, 0);
            // Slot 24 is world 1, room 9 (1 * 15 + 9), matching the fifth and sixth arguments.
            rooms[WORLD_2].add(2, 2, 0, 0, 1, 9, 1, 0).setEntrance(rooms[24]);

            // Both are loaded once here and handed to openDoors whenever a room is entered or an
            // orb is destroyed.
            doorAnimationScript = engine.getScriptCollection().get("door_animation_1.txt");
            doorAnimation.setProperties(gameObjectPropertiesCollection.get("door_animation.g2d"));
        }

        public RoomConnections getRoom(int w, int r)
        {
            // Example: getRoom(1, 2) returns slot 17, "Cave". An unfilled slot returns null, and
            // world or room values outside the array throw.
            return rooms[NUM_ROOMS_PER_WORLD * w + r];
        }

        public void walkedOutTheDoor(Engine engine, int direction, V2 backgroundPosition, GameObject mainObject, GameObject mainObjectInit, Script script)
        {
            // Position and facing are read before the room switch and used only to place the
            // player afterwards.
            float x = mainObject.position.x;
            float y = mainObject.position.y;
            float mirroredX = mainObject.mirrored.x;

            // Dividing by the screen size gives the screen cell inside the current room. For
            // example x = 400, y = 100 gives cell (1, 0).
            RoomConnection connection = this.rooms[this.getRoomNumberInArray()].getConnectionFor(direction, (int)x / 352, (int)y / 192);
            this.currentWorld = connection.toWorld;
            this.setNewRoom(connection.toRoom, engine);
            // The background moves to the top-left corner of the target screen cell.
            backgroundPosition.x = connection.toScreenX * 352;
            backgroundPosition.y = connection.toScreenY * 192;

            // Directions 3 and 2 put the player 16 pixels inside the left or right edge and keep
            // the offset within the screen: y = 250 keeps 250 % 192 = 58. Directions 1 and 0 do
            // the same for the top and bottom edges, with 192 - 16 = 176. Any other direction
            // leaves the position unchanged.
            if (direction == 3)
            {
                mainObjectInit.position.x = backgroundPosition.x + 16;
                mainObjectInit.position.y = backgroundPosition.y + (int)y % 192;
            }
            else if (direction == 2)
            {
                mainObjectInit.position.x = backgroundPosition.x + 352 - 16;
                mainObjectInit.position.y = backgroundPosition.y + (int)y % 192;
            }
            else if (direction == 1)
            {
                mainObjectInit.position.x = backgroundPosition.x + (int)x % 352;
                mainObjectInit.position.y = backgroundPosition.y + 16;
            }
            else if (direction == 0)
            {
                mainObjectInit.position.x = backgroundPosition.x + (int)x % 352;
                mainObjectInit.position.y = backgroundPosition.y + 192 - 16;
            }
            // Facing carries over, whatever the direction.
            mainObjectInit.mirrored.x = mirroredX;
        }

        public void setNewRoom(int room, Engine engine)
        {
            this.currentRoom = room;
            // Room 99 forces world 99, so getRoomNumberInArray returns slot 99 and the scene file
            // becomes "room_99_9.s2d" (99 % 15 = 9).
            if (room == 99)
            {
                currentWorld = 99;
            }

            // currentRoom and currentWorld must be set before this line, because both the filename
            // and the door lookup below read them.
            String nameFile = getSceneFilenameFor(currentWorld, room);
            // Objects are cleared before the new scene loads, so nothing from the previous room is
            // left alongside the new one.
            engine.gameObjectManager.clearAll();//All previous world gameobjects etc... is removed
            engine.loadAndShowScene(nameFile, gameObjectInitsToKeepTrackOf);
            rooms[getRoomNumberInArray()].openDoors(engine, doorAnimation, doorAnimationScript);
        }

        public String getSceneFilenameFor(int world, int room)
        {
            // The room is reduced modulo 15 to its number within the world. For example world 1,
            // room 2 gives "room_1_2.s2d", and room 17 would also give "_2".
            return "room_" + world + "_" + (room % Rooms.NUM_ROOMS_PER_WORLD) + ".s2d";
        }

        public String getRoomName()
        {
            return rooms[getRoomNumberInArray()].getName();
        }

        public void openDoorWithNumber(int number)
        {
            // Null slots are skipped, and every filled room is told about the orb number, not just
            // the current one.
            for (int i = 0; i < rooms.Length; i++)
            {
                if (rooms[i] != null)
                {
                    rooms[i].dragonOrbDestroyed(number);
                }
            }
        }

        public void dragonOrbDestroyed(int orbNumber, Engine engine)
        {
            // The order is: all rooms react to the orb number, the current room is marked as
            // having its orb destroyed, and only then are its doors reopened with the shared
            // animation.
            openDoorWithNumber(orbNumber);
            rooms[getRoomNumberInArray()].markRoomForHavingAnOrbThatIsDestroyed();
            rooms[getRoomNumberInArray()].openDoors(engine, doorAnimation, doorAnimationScript);
        }

        public int getRoomNumberInArray()
        {
            // Test room 99 is stored directly in slot 99.
            if (this.currentRoom == 99)
            {
                return 99;
            }
            // Example: world 1, room 9 gives 9 + 15 = slot 24, "Sewer Entrance".
            return this.currentRoom + this.currentWorld * Rooms.NUM_ROOMS_PER_WORLD;
        }
    }
}
