/*
 * Tracks a door in a tile map that opens when the matching dragon orb number arrives. get4x4
 * builds a door at a room and tile position, and openIfOrb marks it open. removeTilesIfOpen then
 * clears the door's tiles and starts the door animation once.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.kng
{
    public class DoorState
    {
        private bool opened;
        private bool animated;
        private int room;
        private int dragonOrbNumber = -1;
        private V2int tilePosition = new V2int();
        private V2int doorSizeInTiles = new V2int();

        public DoorState()
        {
        }

        /// <summary>
        /// Builds a new door of 2 by 2 tiles. The instance it is called on is left unchanged.
        /// </summary>
        public DoorState get4x4(int room, int x, int y, int orbNumber)
        {
            DoorState doorState = new DoorState();
            doorState.doorSizeInTiles.x = 2;
            doorState.doorSizeInTiles.y = 2;
            doorState.dragonOrbNumber = orbNumber;
            doorState.room = room;
            doorState.tilePosition.x = x;
            doorState.tilePosition.y = y;
            return doorState;
        }


        /// <summary>
        /// Doors start with orb number -1, so a door not built by get4x4 matches only orb number
        /// -1.
        /// </summary>
        public void openIfOrb(int orbNumber)
        {
            if (dragonOrbNumber == orbNumber)
            {
                opened = true;
            }
        }

        public void removeTilesIfOpen(Engine engine, GameObject doorAnimation, Script doorAnimationScript)
        {
            if (!opened) return;
            int standingLayer = engine.getScene().getMap().standingLayer;
            // Clears the door area on layer standingLayer + 2 and copies layer standingLayer + 1
            // over the standing layer. This repeats on every call while the door is open, but the
            // animation is added only once.
            engine.getScene().getMap().fillArea(standingLayer + 2, tilePosition, doorSizeInTiles, 0);
            engine.getScene().getMap().copyArea(standingLayer +1, standingLayer, tilePosition, doorSizeInTiles);
            if (animated) return;
            animated = true;
            // Tile coordinates are multiplied by 16 for the animation position; for example, tile
            // (3, 5) gives (48, 80).
            doorAnimation.position.x = tilePosition.x * 16;
            doorAnimation.position.y = tilePosition.y * 16;
            engine.gameObjectManager.addObject(4, doorAnimation, doorAnimationScript);
        }

    }
}
