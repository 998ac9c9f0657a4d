/*
 * A free shop entry that leaves the shop. It costs 0 at every level, has no image, does nothing
 * when bought, and reports isExitItem as true with type -1, unlike items that grant something. Its
 * name and description are built once and returned for every level.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.games.zombie.shop;

namespace com.alrania.games.zombie.shop.items
{
	public class Done : ShopItem
	{
		private CharacterIntArray name;
		private CharacterIntArray description;
		
		public Done(Engine e)
		{
			this.name = new CharacterIntArray("Exit Shop");
			this.description = new CharacterIntArray("Play next stage.");
		}
		
		public virtual int getCost(int level)
		{
			return 0;
		}
		
		public virtual Image2D getImage(int level)
		{
			return null;
		}
		
		public virtual CharacterIntArray getName(int level)
		{
			return this.name;
		}
		
		public virtual CharacterIntArray getDescription(int level)
		{
			return this.description;
		}
		
		public virtual void  playerBought(Player player)
		{
		}
		
		public virtual bool isExitItem()
		{
			return true;
		}
		
		public virtual int getType()
		{
			return - 1;
		}
	}
}
