/*
 * Describes a link from a screen in one room and world to a screen in another, in one of four
 * directions, and can register the reverse link.
 */
namespace com.alrania.games.kng
{
    public class RoomConnection
    {
        public const int UP = 0;
        public const int DOWN = 1;
        public const int LEFT = 2;
        public const int RIGHT = 3;
        /// <summary>
        /// Holds one bit per direction index (1, 2, 4, 8). Every constructor call refills it, so it
        /// stays all zero until the first RoomConnection is created.
        /// </summary>
        public static int[] DIRECTIONS_BINARY = new int[4];

        public int fromWorld;
        public int fromRoom;
        public int fromScreenX;
        public int fromScreenY;
        public int direction;
        public int toRoom;
        public int toWorld;
        public int toScreenX;
        public int toScreenY;

        public RoomConnection()
        {
            DIRECTIONS_BINARY[0] = 1;
            DIRECTIONS_BINARY[1] = 2;
            DIRECTIONS_BINARY[2] = 4;
            DIRECTIONS_BINARY[3] = 8;
        }

        /// <summary>
        /// Adds the reverse link with the opposite direction: UP gives DOWN, LEFT and RIGHT swap,
        /// and DOWN keeps the starting value 0, which is UP.
        /// </summary>
        public void setEntrance(RoomConnections roomConnections)
        {
            int dir = 0;
            if (direction == UP)
            {
                dir = DOWN;
            }
            else if (direction == LEFT)
            {
                dir = RIGHT;
            }
            else if (direction == RIGHT)
            {
                dir = LEFT;
            }

            roomConnections.add(dir, toRoom, toScreenX, toScreenY, fromWorld, fromRoom, fromScreenX, fromScreenY);
        }
    }
}
