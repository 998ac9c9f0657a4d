/*
 * A shop item with a flat price of 750 coins; when bought it takes the coins and calls
 * setMaxMultiplier on the player. Its type is CONSUMABLE, so ShopScreen's availability check hides
 * it only when the player cannot afford it.
 */
namespace com.alrania.games.zombie.shop.items
{
	using com.alrania.games.zombie.shop;

	using Engine = com.alrania.engine.Engine;
	using Image2D = com.alrania.engine.adapters.Image2D;
	using CharacterIntArray = com.alrania.engine.util.CharacterIntArray;

	public class MaxMultiplier : ShopItem
	{
		private CharacterIntArray name;
		private CharacterIntArray description;
		private int cost;
		private Image2D image;

		public MaxMultiplier(Engine e)
		{
			name = new CharacterIntArray("Score Boost");
			description = new CharacterIntArray("Max multiplier, x16.");
			cost = 750;
			image = e.imageCollection.getImage("coin_gold_a0.png");
		}

		/// <summary>
		/// None of the getters use the level argument, so the price, image and text are the same at
		/// every level.
		/// </summary>
		public virtual int getCost(int level)
		{
			return cost;
		}

		public virtual Image2D getImage(int level)
		{
			return image;
		}

		public virtual CharacterIntArray getName(int level)
		{
			return name;
		}

		public virtual CharacterIntArray getDescription(int level)
		{
			return description;
		}

		public virtual void playerBought(Player player)
		{
			player.coins -= cost;
			player.setMaxMultiplier();
		}

		public virtual bool isExitItem()
		{
			return false;
		}

		public virtual int getType()
		{
			return ShopScreen.CONSUMABLE;
		}
	}
}
