/*
 * Keeps a fixed-size list of map layer numbers and reports whether any of them has a tile at a
 * world position, which decides shadow drawing.
 */
using System;
using com.alrania.engine;

namespace com.alrania.engine.background {
	public class LayerList {
		int[] layers;
		int index;

		public LayerList(int capacity) {
			layers = new int[capacity];
		}

		/// <summary>
		/// There is no bounds check, so adding more entries than the capacity throws
		/// IndexOutOfRangeException; clear only resets the count.
		/// </summary>
		public void add(Int32 layerNumber) {
			layers[index++] = layerNumber;
		}

		public bool canDrawShadow(Map map, float x, float y) {
			for ( int i = 0; i < index; i++ ) {
				// Tile values above zero count as present, and the first hit ends the search.
				if ( map.getTileForWorldPosition(layers[i], x, y) > 0 ) {
					return true;
				}
			}
			return false;
		}

		public void clear() {
			index = 0;
		}
	}
}
