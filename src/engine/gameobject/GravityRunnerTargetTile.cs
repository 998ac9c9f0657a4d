/*
 * Answers tile-map questions for a gravity runner target by converting world coordinates to tile
 * indices through the Map given to setMap, which must be set before any other method is called.
 */
using com.alrania.engine.background;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject
{
    public class GravityRunnerTargetTile : GravityRunnerTarget
    {
        private Map map;
        private float yDiff;
        private int impactProperty;

        public void setMap(Map map)
        {
            this.map = map;
        }

        /// <summary>
        /// True when the point's tile row is the map's last row, or when isOnlyDeadlyBelow finds no
        /// qualifying tile beneath it in that column.
        /// </summary>
        public bool setStandingAtBottom(float x, float y)
        {
            float xx = x / map.tileWidth;
            float yy = y / map.tileHeight;

            //if in the bottom row of the map
            if ((int)yy == map.heightInTiles - 1)
            {
                return true;
            }
            else if (isOnlyDeadlyBelow((int)xx, (int)yy, map))
            {
                return true;
            }
            return false;
        }

        private bool isOnlyDeadlyBelow(int xx, int yy, Map map)
        {
            // Scans every row below yy in column xx, and a standing-layer property of 1 anywhere
            // ends the scan with false.
            for (int i = yy + 1; i < map.heightInTiles; i++)
            {
                int t = map.getTilePropertyForStandingLayer(xx, i, 1);
                if (t == 1)
                {
                    return false;
                }
            }

            return true;
        }

        public int getImpactProperty(float x, float y)
        {
            float xx = x / map.tileWidth;
            float yy = y / map.tileHeight;
            return map.getTilePropertyFor(map.standingLayer, (int)xx, (int)yy);
        }

        public float getYDiff(float y, V2 cameraPosition)
        {
            // Offset of y inside its tile row: with tileHeight 32 and y 70, the row is 2 and the
            // result is 70 - 64 = 6.
            float yy = y / map.tileHeight;
            return y - (int)yy * map.tileHeight;
        }
    }
}
