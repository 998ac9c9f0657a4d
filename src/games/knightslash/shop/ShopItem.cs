/*
 * One purchasable row in a shop: draws its icon and name and, when its button fires, asks the Shop
 * to charge the price. A successful purchase dims the item to alpha 0.25, and activate restores
 * full alpha. The item's own alpha multiplies the alpha passed to draw.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.util;
using com.alrania.games.kng;
namespace com.alrania.games.knightslash.shop
{
	public class ShopItem : ButtonActionReceiver
	{
		private ColorFormatedText name;
		private int price;
		private Image2D icon;
		private int id;
		private float alpha = 1f;
		private Shop shop;
		public ShopItem(Shop shop, int id, string name, int price, Image2D icon)
		{
			this.name = new ColorFormatedText(name);
			this.price = price;
			this.icon = icon;
			this.id = id;
			this.shop = shop;
		}
		public void draw(int x, int y, Font font, float alpha)
		{
			this.icon.draw((float)(x - 24), (float)(y - 8), (float)(-this.icon.getWidth() / 2), (float)(-this.icon.getHeight() / 2), 0f, 1, 1, alpha * this.alpha, 1f, 1f, 4f, 1f, 1f, 1f, false);
			font.drawAnchoredText(x + 48, y, this.name.getColoredText(), 1, Font.BLACK, alpha * this.alpha, 0);
		}
		/// <summary>
		/// The button id is not used; the item's own id and price go to the Shop.
		/// </summary>
		public bool buttonPressed(int id)
		{
			if (this.shop.bought(this.id, this.price))
			{
				this.deActivate();
				return true;
			}
			return false;
		}
		public void activate()
		{
			this.alpha = 1f;
		}
		public void deActivate()
		{
			this.alpha = 0.25f;
		}
	}
}
