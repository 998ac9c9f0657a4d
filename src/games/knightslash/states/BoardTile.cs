/*
 * Holds one board cell: an opening bitmask built up by fixType, a visibility flag with a
 * fade-and-grow reveal, stage looks and number, and an optional board piece object. draw shows
 * only the vignette while the tile is hidden or has no image. Otherwise it draws the image at the
 * current alpha and scale, followed by the vignette. getSaveText and setData turn the state into
 * and out of one line of ;-separated text.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;

namespace com.alrania.games.knightslash.states
{
	public class BoardTile
	{
		private int type;
		private Image2D image;
		private Image2D vignette;
		private bool visible;
		private int stageLooks;
		private int stageNumber;
		private GameObject boardPieceObject;
		/// <summary>
		/// scale and alpha both run from 0 to 1 during the reveal.
		/// </summary>
		private float scale = 1;
		public float alpha = 1;

		public BoardTile (Image2D vignette)
		{
			this.vignette = vignette;
			image = null;
			visible = false;
		}

		public void setImage (Image2D image)
		{
			this.image = image;
		}

		public bool setVisibleIfCanMove (int type)
		{
			// Already visible tiles return false and keep their animation state.
			if (visible) {
				return false;
			}
			if (canMove (type)) {
				visible = true;
				alpha = 0;
				scale = 0;
				return true;
			}
			return false;
		}

		public bool canMove (int type)
		{
			// All bits of type must be set. A tile of type 5 (1|4) allows 1 and 4 but not 2, and
			// type 0 always passes.
			if ((this.type & type) == type) {
				return true;
			}
			return false;
		}

		public void draw (float x, float y)
		{
			if (image == null || !visible) {
				vignette.draw (x, y,0f, 0, 0, 1, 1, 1f, 1f, 1f, 2f, 1f, 1f, 1f, false);
				return;
			}
			image.draw (x, y,0f, 0, 0, 1, 1, alpha, scale, scale, 2f, 1f, 1f, 1f, false);
			vignette.draw (x, y,0f, 0, 0, 1, 1, 1f, 1f, 1f, 2.1f, 1f, 1f, 1f, false);
		}

		public void update ()
		{
			// Both grow by 0.05 per frame, reaching 1 after about 20 updates, and are then clamped
			// to exactly 1.
			if (alpha < 1) {
				alpha += 0.05f;
				scale += 0.05f;
			} else {
				alpha = 1;
				scale = 1;
			}
		}

		public void fixType (int i)
		{
			type |= i;
		}

		public int getType ()
		{
			return type;
		}

		public void setVisible (bool b)
		{
			visible = b;
		}

		public bool isVisible ()
		{
			return visible;
		}

		public int getStageLooks ()
		{
			return stageLooks;
		}

		public void setStageLooks (int stageLooks)
		{
			this.stageLooks = stageLooks;
		}

		public int getStageNumber ()
		{
			return stageNumber;
		}

		public void setStageNumber (int stage)
		{
			stageNumber = stage;
		}

		public void setBoardPieceObject (GameObject boardPieceObject)
		{
			this.boardPieceObject = boardPieceObject;
		}

		public void removeBoardPieceObject ()
		{
			if (boardPieceObject != null) {
				// The piece object is deactivated before the reference is dropped.
				boardPieceObject.active = false;
			}
			boardPieceObject = null;
		}

		public void reset ()
		{
			// reset restores alpha but leaves scale, stage looks and stage number unchanged.
			type = 0;
			boardPieceObject = null;
			alpha = 1;
			visible = false;
			image = null;
		}

		public String getSaveText ()
		{
			// Five ;-separated fields ending in a newline; setData reads them back by position.
			return type + ";" + alpha + ";" + visible + ";" + stageLooks + ";" + stageNumber+"\n";
		}

		public void setData (String[] tileData)
		{
			type=StaticHolder.resources.parseIntFromString(tileData[0]);
			alpha=StaticHolder.resources.parseFloatFromString(tileData[1]);
			visible=("true".Equals(tileData[2]));
			stageLooks=StaticHolder.resources.parseIntFromString(tileData[3]);
			stageNumber=StaticHolder.resources.parseIntFromString(tileData[4]);
		}
	}
}
