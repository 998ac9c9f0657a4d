using com.alrania.engine.font;
using com.alrania.engine.util;
using com.alrania.engine.adapters;

namespace com.alrania.games.zombie.shop
{
	/// <summary>
	/// A holder for a shop item instance
	/// </summary>
	public class ShopItemHolder
	{
		public const int ITEM_ITEM = 0, ITEM_DONE = 1;
		
		private ShopItem item;
		
		/// <summary>
		/// Ten characters hold "$" plus up to 9 digits.
		/// </summary>
		private CharacterIntArray cost = new CharacterIntArray (10);
		
		private int level;
		
		private Font font1, font2;
		
		private Image2D backgroundImage;
		
		private int w, h;
		
		private bool isBought;
		
		private bool unavailable;
		
		private EngineColor textColor;
		
		/// <summary>
		/// Create the instance of a ShopItemHolder and provide an image and two fonts for drawing.
		/// </summary>
		/// <param name='backgroundImage'>
		/// Background image.
		/// </param>
		/// <param name='font1'>
		/// Font1, to draw name and image.
		/// </param>
		/// <param name='font2'>
		/// Font2, to draw cost and image.
		/// </param>
		public ShopItemHolder (Image2D backgroundImage, Font font1, Font font2)
		{
			this.font1 = font1;
			this.font2 = font2;
			
			this.backgroundImage = backgroundImage;
			
			w = backgroundImage.getWidth();
			h = backgroundImage.getHeight();
		}
		
		/// <summary>
		/// Sets an item for this holder
		/// </summary>
		/// <param name='item'>
		/// Item.
		/// </param>
		public void setItem (ShopItem item, int level)
		{
			// Assigning an item clears the bought and unavailable flags.
			this.item = item;
			this.level = level;
			
			isBought = false;
			unavailable = false;
		}
		
		
		/// <summary>
		/// Returns the item of this holder
		/// </summary>
		public ShopItem getItem ()
		{
			return item;
		}
		
		/// <summary>
		/// Draws the item at the x and y coordinates with the defined alpha.
		/// </summary>
		/// <param name='e'>
		/// An Engine reference.
		/// </param>
		/// <param name='x'>
		/// X position.
		/// </param>
		/// <param name='y'>
		/// Y position.
		/// </param>
		/// <param name='alpha'>
		/// Alpha.
		/// </param>
		public void draw (com.alrania.engine.Engine e, float x, float y, float alpha)
		{
			// Exit items show only their name, centred on the background.
			if (item.isExitItem())
			{
				drawAsExitItem (e, x, y, alpha);
				return;
			}
			textColor = Font.WHITE;
			if (unavailable)
			{
				textColor = Font.DARK_GRAY;
			}
			float tx = x;
			float ty = y;
			
			//draw background
			backgroundImage.draw (tx + w/2, ty + h / 2, 0, 0, 0, 1, 1, alpha, 1, 1, 5, 1, 1, 1, false);
			
			//draw name
			tx += 8;
			ty += 6;
			
			font1.drawAnchoredText ((int) tx, (int) ty, item.getName(level), 1, Font.BLACK, textColor, alpha, 0);
			
			//draw cost
			cost.reset();
			cost.add ("$");
			cost.add (item.getCost (level));
			
			// The cost is anchored 17 px in from the right edge of the background.
			tx = (x+w - 17);
			ty = y + 16 - font2.characterHeight/2;
			
			if (isBought)
			{
				font2.drawAnchoredText ((int) tx, (int) ty, "SOLD", 1, Font.BLACK, Font.DARK_RED, alpha, 2);
			}
			else
			{
				font2.drawAnchoredText ((int) tx, (int) ty, cost, 1, Font.BLACK, textColor, alpha, 2);
			}
			
			//draw icon
			tx = x+w - 56;
			ty = y+16;
			
			// The icon is tinted with the text colour, so unavailable items appear dark gray.
			item.getImage (level).draw (tx, ty, 0, 0, 0, 1, 1, alpha, 1, 1, 5, textColor.r, textColor.g, textColor.b, false);
		}
		
		/// <summary>
		/// Draws the holder as a exit item.
		/// </summary>
		/// <param name='e'>
		/// An Engine reference.
		/// </param>
		/// <param name='x'>
		/// X position.
		/// </param>
		/// <param name='y'>
		/// Y position.
		/// </param>
		/// <param name='alpha'>
		/// Alpha.
		/// </param>
		private void drawAsExitItem (com.alrania.engine.Engine e, float x, float y, float alpha)
		{
			float tx = x;
			float ty = y;
			
			//draw background
			backgroundImage.draw (tx + w/2, ty + h / 2, 0, 0, 0, 1, 1, alpha, 1, 1, 5, 1, 1, 1, false);
			
			//draw name
			tx = x + backgroundImage.getWidth() / 2 ;
			ty = (y + backgroundImage.getHeight() / 2) - font1.characterHeight/2;

			font1.drawAnchoredText ((int) tx, (int) ty, item.getName(level), 1, Font.BLACK, Font.WHITE, alpha, 2);
		}
		
		
		/// <summary>
		/// Tries to purchase an upgrade with this holder.
		/// </summary>
		/// <returns>
		/// true, if the upgrade was purchased.
		/// </returns>
		/// <param name='player'>
		/// Player.
		/// </param>
		public bool playerBought (Player player)
		{
			// A purchase needs the holder not yet bought, available, and enough coins for the cost
			// at the holder's level.
			if (!isBought && !unavailable && player.coins >= getItem().getCost(level))
			{
				getItem().playerBought (player);
				
				isBought = true;
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Sets the item unavailable.
		/// </summary>
		public void setUnavailable ()
		{
			unavailable = true;
		}
		
		
		/// <summary>
		/// Determines whether this instance is item bought.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is item bought; otherwise, <c>false</c>.
		/// </returns>
		public bool isItemBought ()
		{
			return isBought;
		}
	}
}
