/*
 * A shop item that sells the Uzi for a fixed 250 coins at every level, with a pickup image from
 * the engine's image collection. Its description ends with the number 320, added after the text.
 * Buying subtracts the cost from the player's coins without checking the balance, then equips the
 * player's Uzi weapon.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games.zombie.shop.items
{
	public class Uzi : ShopItem
	{
		private CharacterIntArray name;
		private CharacterIntArray description;
		private int cost;
		private Image2D image;
		
		public Uzi(Engine e)
		{
			this.name = new CharacterIntArray("Uzi");
			this.description = new CharacterIntArray("Fast Fire. Ammo: ", 5);
			this.description.add(320);
			this.cost = 250;
			this.image = e.imageCollection.getImage("uzi_pickup.png");
		}
		
		public virtual int getCost(int level)
		{
			return this.cost;
		}
		
		public virtual Image2D getImage(int level)
		{
			return this.image;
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
			player.coins -= this.cost;
			player.setWeapon(player.uziWeapon);
		}
		
		public virtual bool isExitItem()
		{
			return false;
		}
		
		public virtual int getType()
		{
			return 1;
		}
	}
}
