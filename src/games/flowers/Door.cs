/*
 * Removes a door from tile layer 4 of the current scene's map and can put it back. clear saves the
 * tile at the door's position and the tile below it, then fills the door area with tile 0. close
 * marks the door shut and writes those two saved tiles back, leaving the map alone if clear never
 * ran.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using Microsoft.Xna.Framework.Graphics;
using com.alrania.engine.util;

namespace com.alrania.games.flowers {
    public class Door {
        public V2int position = new V2int();
        private bool hasBackup = false;
        private bool cleared = false;
        private int[] backup = new int[2];

        public Door(int x, int y) {
            position.x = x;
            position.y = y;
        }

        public void clear(Engine e, V2int doorSize) {
            hasBackup = true;
            backup[0] = e.getScene().getMap().getTileFor(4, position.x, position.y);
            backup[1] = e.getScene().getMap().getTileFor(4, position.x, position.y + 1);
            cleared = true;
            e.getScene().getMap().fillArea(4, position, doorSize, 0);
        }

        public bool isOpen() {
            return cleared;
        }

        public void close(Engine e) {
            cleared = false;
            if (!hasBackup) {
                return;
            }
            e.getScene().getMap().setTile(4, position.x, position.y, backup[0]);
            e.getScene().getMap().setTile(4, position.x, position.y + 1, backup[1]);
        }



    }

}
