/*
 * A shop entry whose cost, image, name and description depend on a level, with a type, an exit
 * flag and an action run on the buying player.
 */
using System.Runtime;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
namespace com.alrania.games.zombie.shop
{
	public interface ShopItem
	{
		int getType();
		bool isExitItem();
		int getCost(int level);
		Image2D getImage(int level);
		CharacterIntArray getName(int level);
		CharacterIntArray getDescription(int level);
		void playerBought(Player player);
	}
}
