/*
 * Defines a shop entry selling a sword recharge upgrade at a flat price. Its name, description,
 * cost and icon are built once in the constructor and returned unchanged for every level. Buying
 * it deducts the cost from the player's coins and then calls the player's melee recharge increase.
 */
using com.alrania.games.zombie.shop;
using com.alrania.engine.util;
using com.alrania.engine.adapters;

namespace com.alrania.games.zombie.shop.items
{
    public class MeleeCharge : ShopItem
    {
        CharacterIntArray name;
        CharacterIntArray description;
        int cost;
        Image2D image;

        public MeleeCharge(com.alrania.engine.Engine e)
        {
            name = new CharacterIntArray("Sword Boost");
            description = new CharacterIntArray("Decreases sword recharge time.");
            cost = 900;
            image = e.imageCollection.getImage("melee_charge_icon.png");
        }

        /// <summary>
        /// The level argument is ignored here and by the other getters, so the price stays 900 at
        /// every level.
        /// </summary>
        public int getCost(int level)
        {
            return cost;
        }

        public Image2D getImage(int level)
        {
            return image;
        }

        public CharacterIntArray getName(int level)
        {
            return name;
        }

        public CharacterIntArray getDescription(int level)
        {
            return description;
        }

        public void playerBought(Player player)
        {
            player.coins -= cost;
            player.increaseMeleeRecharge();
        }

        /**
         * 
         * @return false if this object is not the exit
         */
        public bool isExitItem()
        {
            // Always false, so this item is never reported as the shop's exit.
            return false;
        }

        public int getType()
        {
            return 3;
        }
    }
}
