 /*
  * Keeps fixed-size tables of maps and tileset images, loading each filename once and handing back
  * its slot index so other code refers to them by number. addMap and addTileset scan only the
  * filled slots for a matching filename before creating a new entry, so adding the same file twice
  * returns the same index. getMap turns index -1 or an empty slot into a shared 1x1 placeholder
  * map. update and draw take a Map object and a tileset index, so callers resolve these through
  * getMap and addTileset first.
  */
 using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.obstacles;
using com.alrania.engine.obstacles;
using com.alrania.engine.util;
namespace com.alrania.engine.background
{
	public class BackgroundMapCollection
	{
		private const int MAX_NUM_MAPS = 100;
		
		private const int MAX_NUM_TILESETS = 10;
		
		private AdapterCollection adapterCollection;
		
		private Map[] maps;
		
		private int currentMapIndex;
		
		private string[] tileSetFilename;
		
		private Image2D[] tileSets;
		
		private int currentTilesetIndex;
		
		public int screenWidthInTiles;
		
		public int screenHeightInTiles;
		
		private EngineCallback engineCallback;
		
		private Map nullMap;
		
		public BackgroundMapCollection(EngineCallback engineCallback, AdapterCollection adapterCollection, V2 screenSizeInTiles)
		{
			
			tileSetFilename = new string[MAX_NUM_TILESETS];
			tileSets = new Image2D[MAX_NUM_TILESETS];
			this.maps = new Map[MAX_NUM_MAPS];
			this.adapterCollection = adapterCollection;
			this.screenWidthInTiles = (int) screenSizeInTiles.x;
			this.screenHeightInTiles = (int) screenSizeInTiles.y;
			this.engineCallback = engineCallback;
			// Placeholder with an empty filename and a 1x1 size, returned by getMap so callers get
			// a Map rather than null.
			this.nullMap = new Map(adapterCollection.getResources(), "", 1, 1, engineCallback);
		}
		
		public virtual int addMap(string filename)
		{
			// Only slots below currentMapIndex are searched: after addMap("a") and addMap("b"), a
			// second addMap("a") returns 0. Capacity is MAX_NUM_MAPS entries.
			for (int i = 0; i < this.currentMapIndex; i++)
			{
				if (filename.Equals(this.maps[i].filename))
				{
					return i;
				}
			}
			this.maps[currentMapIndex++] = new Map(adapterCollection.getResources(), filename, screenWidthInTiles, screenHeightInTiles, engineCallback);
			return this.currentMapIndex - 1;
		}
		
		public virtual int addTileset(string filename)
		{
			for (int i = 0; i < this.currentTilesetIndex; i++)
			{
				if (filename.Equals(this.tileSetFilename[i]))
				{
					return i;
				}
			}
			this.tileSetFilename[currentTilesetIndex] = filename;
			this.tileSets[currentTilesetIndex++] = adapterCollection.getImage2DFactory().create(filename);
			return this.currentTilesetIndex - 1;
		}
		
		public virtual Map getMap(int mapIndex)
		{
			// Only -1 is treated as "no map"; any other index must lie within 0 to MAX_NUM_MAPS -
			// 1.
			if (mapIndex == - 1 || maps[mapIndex] == null)
			{
				return nullMap;
			}
			return maps[mapIndex];
		}
		
		public virtual void update(Map map, V2 cameraPosition, ObstacleHandler obstacleHandler, ObstacleCollection obstacles)
		{
			map.checkAndAddObstacles(cameraPosition, obstacleHandler, obstacles);
		}
		
		public virtual void draw(Map map, int tileIndex, V2 pos)
		{
			// Every layer is drawn at the same position with the same tileset, starting from layer
			// 0, so higher layers are drawn after lower ones.
			for (int i = 0; i < map.getNumLayers(); i++)
			{
				map.draw((int) pos.x, (int) pos.y, 0, i, tileSets[tileIndex]);
			}
		}
	}
}
