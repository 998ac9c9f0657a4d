/*
 * Loads a layered tile grid from a resource stream and uses it to draw scrolling layers, to look
 * up tiles and their properties, and to spawn obstacles. The stream holds the width, height, tile
 * size and layer count, then each layer row by row, then one property record per tile number. Each
 * frame, the public draw scales the camera position by the layer's parallax factors in
 * setBackgroundLayerData and lets the engine callback veto or adjust the layer. It then walks one
 * screen of tiles plus one row and column, and the private draw wraps repeated edges, picks a
 * depth and cuts the tile from the tileset. layerProperties starts empty, so setlayerProperties
 * must run before drawing or world-position lookups. backgroundLayerData, position and tmpPos are
 * scratch objects shared by every call.
 */
using System;
using com.alrania.engine.util;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.obstacles;
using com.alrania.engine.obstacles;
namespace com.alrania.engine.background
{
	using Stream = com.alrania.engine.adapters.Stream;
	using Resources = com.alrania.engine.adapters.Resources;
	using Image2D = com.alrania.engine.adapters.Image2D;
	using EngineCallback = com.alrania.engine.gameadapters.EngineCallback;

	public class Map
	{
		/// <summary>
		/// Indexed [layer][x][y]. A cell value of 0 is empty, and a value n refers to
		/// tileProperties[n - 1] and to tileset cell n - 1.
		/// </summary>
		public int[][][] map;

		public int screenWidthInTiles;
		public int screenHeightInTiles;

		public int tileWidth;
		public int tileHeight;

		public LayerProperties[] layerProperties;
		public int widthInTiles;
		public int heightInTiles;

		public const int EMPTY_TILE = 0;
		public const int STAND_TILE = 1;
		public const int DIE_TILE = 2;
		public const int STOP_TILE = 4;
		public const int WATER_TILE = 32;

		/// <summary>
		/// Property codes, one per tile number. Code 8 carries an int in tilePropertyValues0 and
		/// code 16 carries a name in tilePropertyValuesAsText. The single-bit constants above are
		/// tested with a mask in getTilePropertyForStandingLayer.
		/// </summary>
		public int[] tileProperties;
		public int[] tilePropertyValues0;

		public string[] tilePropertyValuesAsText;

		public const int NO_OBSTACLE_LAYER = -1;

		public int standingLayer = 3;
		
		V2 backgroundSize;

		public EngineCallback engineCallback;

		public string filename;

		BackgroundLayerData backgroundLayerData;
		V2 position;

		private ZSortStrategy zSortStrategy;
		private int zSortStrategyLayer;

		private int obstacleLayer = NO_OBSTACLE_LAYER;

		V2 tmpPos;

		public Map(Resources resources, string filename, int screenWidthInTiles, int screenHeightInTiles, EngineCallback engineCallback)
		{
			layerProperties = new LayerProperties[0];
			backgroundSize = new V2();
			backgroundLayerData = new BackgroundLayerData();
			position = new V2();
			tmpPos = new V2();
			this.engineCallback = engineCallback;
			this.filename = filename;
			// An empty filename leaves map null and sets the tile size to 1 so divisions by the
			// tile size stay defined. The getTileProperty* lookups that check for a null map then
			// return 0.
			if ("".Equals(filename))
			{
				this.tileWidth = 1;
				this.tileHeight = 1;
				return ;
			}

			Stream stream = resources.startStream(filename);

			widthInTiles = stream.readInt();
			heightInTiles = stream.readInt();

			tileWidth = stream.readInt();
			tileHeight = stream.readInt();

			int numLayers = stream.readInt();
			map = new int[numLayers][][];

			for (int z = 0; z < numLayers; z++)
			{
				map[z] = new int[widthInTiles][];
				for (int x = 0; x < widthInTiles; x++)
				{
					map[z][x] = new int[heightInTiles];
				}
			}

			// The file stores each layer row by row (y outer, x inner), so this loop transposes it
			// into the [x][y] layout allocated above.
			for (int z = 0; z < numLayers; z++)
			{
				for (int y = 0; y < heightInTiles; y++)
				{
					for (int x = 0; x < widthInTiles; x++)
					{
						map[z][x][y] = stream.readInt();
					}
				}
			}

			// Only codes 8 and 16 are followed by a payload in the stream. Any other code is read
			// as a bare int, which keeps the stream position aligned for the next record.
			int numTileProperties = stream.readInt();
			tileProperties = new int[numTileProperties];
			tilePropertyValues0 = new int[numTileProperties];
			tilePropertyValuesAsText = new string[numTileProperties];
			for (int i = 0; i < numTileProperties; i++)
			{
				tileProperties[i] = stream.readInt();
				if (tileProperties[i] == 8)
				{
					tilePropertyValues0[i] = stream.readInt();
				}
				else if (tileProperties[i] == 16)
				{
					tilePropertyValuesAsText[i] = stream.readString();
				}
			}

			stream.close();

			this.screenWidthInTiles = screenWidthInTiles;
			this.screenHeightInTiles = screenHeightInTiles;

			// Cached pixel size of the map, for example 40 tiles × 16 px = 640 wide.
			backgroundSize.x = getWidth();
			backgroundSize.y = getHeight();
		}

		/// <summary>
		/// Scales the camera position by the layer's parallax factors and truncates it, so 100 ×
		/// 0.5 gives 50. Alpha and colour are reset to white on every call so that a change the
		/// callback made for one layer does not carry over to the next.
		/// </summary>
		void setBackgroundLayerData(int xx, int yy, int layerIndex)
		{
			xx = (int) (xx * (this.layerProperties[layerIndex].positionMultiplicatorX));
			yy = (int) (yy * (this.layerProperties[layerIndex].positionMultiplicatorY));

			this.backgroundLayerData.pos[0] = xx;
			this.backgroundLayerData.pos[1] = yy;
			this.backgroundLayerData.layerIndex = layerIndex;
			this.backgroundLayerData.alpha = 1;
			this.backgroundLayerData.color.r = 1;
			this.backgroundLayerData.color.g = 1;
			this.backgroundLayerData.color.b = 1;
		}

		public void draw(int xx, int yy, float z, int layerIndex, Image2D tileSet)
		{
			setBackgroundLayerData(xx, yy, layerIndex);

			// The callback may refuse the layer or rewrite its position, alpha and colour, which
			// is why the position is read back from backgroundLayerData afterwards.
			if (!engineCallback.willDrawLayer(this.backgroundLayerData))
			{
				return;
			}

			xx = this.backgroundLayerData.pos[0];
			yy = this.backgroundLayerData.pos[1];

			// Splits the pixel scroll into a tile index and an offset within the tile. C# % keeps
			// the sign, so -5 with 16-px tiles first gives index 0 and offset -5, and the fix
			// below turns this into index -1 and offset 11.
			int xxi = xx / tileWidth;
			int yyi = yy / tileHeight;
			xx = xx % tileWidth;
			yy = yy % tileHeight;

			if (xx < 0)
			{
				xxi--;
				xx += tileWidth;
			}

			if (yy < 0)
			{
				yyi--;
				yy += tileHeight;
			}

			// One extra row and column cover the partly visible tiles at the far edges when the
			// offset is non-zero.
			for (int y = yyi; y < (yyi + screenHeightInTiles + 1); y++)
			{
				for (int x = xxi; x < (xxi + screenWidthInTiles + 1); x++)
				{
					// Screen position of the tile: with offset 11 and 16-px tiles, the first
					// column lands at -11 and the next at 5.
					position.x = (-xx + ((x - xxi) * tileWidth));
					position.y = (-yy + ((y - yyi) * tileHeight));

					draw(position, x, y, z + layerProperties[layerIndex].z, layerIndex, tileSet, this.backgroundLayerData.alpha, this.backgroundLayerData.color);
				}
			}
		}

		public void activateZSort(ZSortStrategy zSortStrategy, int zSortStrategyLayer)
		{
			this.zSortStrategy = zSortStrategy;
			this.zSortStrategyLayer = zSortStrategyLayer;
		}

		/// <summary>
		/// Indices outside the map are dropped unless repeatEdge set this direction. The START edge
		/// maps negative indices into [0, numTiles), and the END edge shifts indices past the end
		/// back by numTiles.
		/// </summary>
		private void draw(V2 position, int x, int y, float z, int layerIndex, Image2D tileSet, float alpha, EngineColor color)
		{
			if ((x < 0) || (x >= map[0].Length))
			{
				if (this.direction == HORIZONTAL)
				{
					if ((x < 0) && (this.edge == START))
					{
						if (x <= -this.numTiles)
						{
							// Worked example with numTiles 4: x = -4 takes this branch and gives
							// -4 + 4 × (1 + 0) = 0, and x = -5 gives -5 + 4 × 2 = 3. The other
							// branch handles -1 to -3, so -1 + 4 × 1 = 3.
							x += (this.numTiles * (1 + ((-x - 1) / this.numTiles)));
						}
						else
						{
							x += (this.numTiles * (1 + (-x / this.numTiles)));
						}
					}
					else if ((x >= map[0].Length) && (this.edge == END))
					{
						x -= this.numTiles;
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
			}

			if ((y < 0) || (y >= map[0][0].Length))
			{
				if (this.direction == VERTICAL)
				{
					if ((y < 0) && (this.edge == START))
					{
						if (y <= -this.numTiles)
						{
							y += (this.numTiles * (1 + ((-y - 1) / this.numTiles)));
						}
						else
						{
							y += (this.numTiles * (1 + (-y / this.numTiles)));
						}
					}
					else if ((y >= map[0][0].Length) && (this.edge == END))
					{
						y -= this.numTiles;
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
			}

			// Subtracting one gives both the tileset cell and the property index. Cell values 0
			// and 1 draw nothing.
			int nr = map[layerIndex][x][y] - 1;

			if (nr <= 0)
			{
				// nothing to draw
				return;
			}

			// A code-8 tile on the z-sort layer gets its depth from the strategy. The depth is
			// taken at a point 16 px below the tile's top plus the tile's int value, so y 32 with
			// value 4 is sampled at 52.
			if (this.tileProperties[nr] == 8)
			{
				if ((this.zSortStrategy != null) && (this.zSortStrategyLayer == layerIndex))
				{
					tmpPos.x = position.x;
					tmpPos.y = position.y + 16;
					tmpPos.y += this.tilePropertyValues0[nr];

					z = this.zSortStrategy.getZFor(tmpPos);
				}
			}

			// The tileset is read as a row-major grid of tile-sized cells. At 128 px wide with
			// 16-px tiles there are 8 per row, so nr 10 comes from column 2, row 1, at source (32,
			// 16).
			int maxWidth = (tileSet.getWidth() / tileWidth);
			int tileSetX = (nr) % maxWidth;
			int tileSetY = (nr) / maxWidth;
			tileSet.draw(position.x, position.y, z, tileSetX * tileWidth, tileSetY * tileHeight, tileWidth, tileHeight, color.r, color.g, color.b, alpha);
		}

		public void setlayerProperties(LayerProperties[] layerProperties)
		{
			this.layerProperties = layerProperties;
		}

		/// <summary>
		/// Counts the configured layer properties, not the layers loaded into map.
		/// </summary>
		public int getNumLayers()
		{
			return this.layerProperties.Length;
		}

		public int getWidth()
		{
			return tileWidth * map[0].Length;
		}

		public int getTileWidth()
		{
			return tileWidth;
		}

		public int getHeight()
		{
			return tileHeight * map[0][0].Length;
		}

		public int getTileHeight()
		{
			return tileHeight;
		}

		/// <summary>
		/// Coordinates are clamped to the nearest edge tile rather than rejected. The layer index
		/// is not checked.
		/// </summary>
		public int getTileFor(int layer, int x, int y)
		{
			if (x < 0)
			{
				x = 0;
			}

			if (x >= map[0].Length)
			{
				x = map[0].Length - 1;
			}

			if (y < 0)
			{
				y = 0;
			}

			if (y >= map[0][0].Length)
			{
				y = map[0][0].Length - 1;
			}

			return map[layer][x][y];
		}

		public int getTileForWorldPosition(int layer, float x, float y)
		{
			// Removes the camera scroll and reapplies this layer's parallax scroll. With x 200,
			// camera 100 and factor 0.5 this gives 150, which is tile 9 at 16 px. The int cast
			// truncates toward zero.
			float xx = x - engineCallback.getBackgroundPosition().x + engineCallback.getBackgroundPosition().x * this.layerProperties[layer].positionMultiplicatorX;
			float yy = y - engineCallback.getBackgroundPosition().y + engineCallback.getBackgroundPosition().y * this.layerProperties[layer].positionMultiplicatorY;
			float xxx = xx / tileWidth;
			float yyy = yy / tileHeight;

			return getTileFor(layer, (int) xxx, (int) yyy);
		}

		public int getTilePropertyWithWorldPosition(int layer, float x, float y)
		{
			// Layers without a LayerProperties entry report property 0.
			if (layer >= this.layerProperties.Length)
			{
				return 0;
			}
			float xx = x - engineCallback.getBackgroundPosition().x + engineCallback.getBackgroundPosition().x * this.layerProperties[layer].positionMultiplicatorX;
			float yy = y - engineCallback.getBackgroundPosition().y + engineCallback.getBackgroundPosition().y * this.layerProperties[layer].positionMultiplicatorY;
			float xxx = xx / tileWidth;
			float yyy = yy / tileHeight;

			return getTilePropertyFor(layer, (int) xxx, (int) yyy);
		}

		/// <summary>
		/// Returns the whole property code, unmasked. It returns 0 when the map is absent, the
		/// position is outside the map, or the cell value is 0 or 1.
		/// </summary>
		public int getTilePropertyFor(int layer, int x, int y)
		{
			if (map == null)
			{
				return 0;
			}

			if (layer >= map.Length)
			{
				return 0;
			}

			if ((x < 0) || (x >= map[0].Length))
			{
				return 0;
			}

			if ((y < 0) || (y >= map[0][0].Length))
			{
				return 0;
			}

			int nr = map[layer][x][y];

			if (nr <= 1)
			{
				return 0;
			}

			return tileProperties[nr - 1];
		}

		/// <summary>
		/// Returns the int payload of code-8 tiles. Other codes leave 0 in this array.
		/// </summary>
		public int getTilePropertyValueFor(int layer, int x, int y)
		{
			if (map == null)
			{
				return 0;
			}

			if (layer >= map.Length)
			{
				return 0;
			}

			if ((x < 0) || (x >= map[0].Length))
			{
				return 0;
			}

			if ((y < 0) || (y >= map[0][0].Length))
			{
				return 0;
			}

			int nr = map[layer][x][y];

			if (nr <= 1)
			{
				return 0;
			}

			return tilePropertyValues0[nr - 1];
		}

		/// <summary>
		/// Unlike the other world-position lookups, this one applies no parallax and only divides
		/// by the tile size.
		/// </summary>
		public int getTilePropertyForStandingLayerWithWorldPosition(float x, float y, int tileProperty)
		{
			float xx = x / tileWidth;
			float yy = y / tileHeight;

			return getTilePropertyForStandingLayer((int) xx, (int) yy, tileProperty);
		}

		public int getTilePropertyForStandingLayer(int x, int y, int tileProperty)
		{
			if (map == null)
			{
				return 0;
			}

			if ((x < 0) || (x >= map[0].Length))
			{
				return 0;
			}

			if ((y < 0) || (y >= map[0][0].Length))
			{
				return 0;
			}

			int nr = map[standingLayer][x][y];

			if (nr == EMPTY_TILE)
			{
				return 0;
			}

			// Masks the code with the requested bits, so any nonzero result means at least one of
			// those bits is set.
			return (tileProperties[nr - 1] & tileProperty);
		}

		/// <summary>
		/// Scans from the bottom row up to row 1 and returns the pixel top of the first STAND tile
		/// found in the standing layer. yy follows the row: with 15 rows of 16 px, the scan starts
		/// at 224. It returns -1 when no row matches.
		/// </summary>
		public float getLowestStandableForXPosition(float x)
		{
			int xx = (int) x / tileWidth;
			float yy = (heightInTiles - 1) * tileHeight;

			for (int y = heightInTiles - 1; y > 0; y--)
			{
				if (getTilePropertyForStandingLayer(xx, y, Map.STAND_TILE) == Map.STAND_TILE)
				{
					return yy;
				}
				else
				{
					yy -= tileHeight;
				}
			}
			return -1;
		}

		/// <summary>
		/// Cells past the right and bottom edges are cut off. Negative starts are not clipped.
		/// </summary>
		public void fillArea(int layer, V2int pos, V2int size, int tileNumber)
		{
			for (int x = pos.x; x < pos.x + size.x; x++)
			{
				if (x >= widthInTiles)
				{
					break;
				}
				for (int y = pos.y; y < pos.y + size.y; y++)
				{
					if (y >= heightInTiles)
					{
						break;
					}
					map[layer][x][y] = tileNumber;
				}
			}
		}

		/// <summary>
		/// Copies cell values between layers at the same x and y, without clipping.
		/// </summary>
		public void copyArea(int fromLayer, int toLayer, V2int pos, V2int size)
		{
			for (int x = pos.x; x < pos.x + size.x; x++)
			{
				for (int y = pos.y; y < pos.y + size.y; y++)
				{
					map[toLayer][x][y] = map[fromLayer][x][y];
				}
			}
		}

		public V2 getBackgroundSize()
		{
			return backgroundSize;
		}

		public void setObstacleLayer(int layer)
		{
			obstacleLayer = layer;
		}

		/// <summary>
		/// Walks the obstacle layer in the same screen-sized window as draw, but without consulting
		/// willDrawLayer. It does nothing until setObstacleLayer picks a layer.
		/// </summary>
		public void checkAndAddObstacles(V2 cameraPosition, ObstacleHandler obstacleHandler, ObstacleCollection obstacles)
		{
			if (obstacleLayer == NO_OBSTACLE_LAYER)
			{
				return ;
			}

			setBackgroundLayerData((int) cameraPosition.x, (int) cameraPosition.y, obstacleLayer);

			int xx = this.backgroundLayerData.pos[0];
			int yy = this.backgroundLayerData.pos[1];

			int xxi = xx / tileWidth;
			int yyi = yy / tileHeight;
			xx = xx % tileWidth;
			yy = yy % tileHeight;

			for (int y = yyi; y < (yyi + screenHeightInTiles + 1); y++)
			{
				for (int x = xxi; x < (xxi + screenWidthInTiles + 1); x++)
				{
					position.x = (-xx + ((x - xxi) * tileWidth));
					position.y = (-yy + ((y - yyi) * tileHeight));

					checkAndAddObstacle(position, x, y, obstacleHandler, obstacleLayer, obstacles);
				}
			}
		}

		private void checkAndAddObstacle(V2 position, int x, int y, ObstacleHandler obstacleHandler, int obstacleLayer, ObstacleCollection obstacles)
		{
			if ((x < 0) || (x >= map[0].Length))
			{
				return;
			}

			if ((y < 0) || (y >= map[0][0].Length))
			{
				return;
			}

			int nr = map[obstacleLayer][x][y] - 1;

			if (nr <= 0)
			{
				return ;
			}

			// Only code-16 tiles spawn obstacles. The tile's text names the obstacle, which is
			// placed at the tile's screen position.
			if (this.tileProperties[nr] == 16)
			{
				obstacleHandler.add(position, obstacles.get(tilePropertyValuesAsText[nr]));
			}
		}

		/// <summary>
		/// Writes the raw cell value with no bounds check.
		/// </summary>
		public void setTile(int layer, int x, int y, int tileNumber)
		{
			this.map[layer][x][y] = tileNumber;
		}

		public const int HORIZONTAL = 1;
		public const int VERTICAL = 2;

		public const int START = 1;
		public const int END = 2;

		private int edge;
		private int direction;
		private int numTiles;

		/// <summary>
		/// Only one edge and one direction repeat at a time. Until this is called both fields are
		/// 0, which matches none of the constants, so out-of-range tiles are dropped.
		/// </summary>
		public virtual void  repeatEdge(int edge, int direction, int numTiles)
		{
			this.edge = edge;
			this.direction = direction;
			this.numTiles = numTiles;
		}
	}
}
