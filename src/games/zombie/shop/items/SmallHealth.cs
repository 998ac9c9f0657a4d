/*
 * A shop item that sells a small health refill. Its name, description, price and image are the
 * same at every level. Buying it takes the price from the player's coins and adds 1 energy.
 */
using com.alrania.engine;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
namespace com.alrania.games.zombie.shop.items
{
    public class SmallHealth : ShopItem
    {
        private CharacterIntArray name;
        private CharacterIntArray description;
        private int cost;
        private Image2D image;

        public SmallHealth(Engine e)
        {
            name = new CharacterIntArray("Health 1");
            description = new CharacterIntArray("Restores some health.");
            // The price is fixed at 200, and getCost ignores the level.
            cost = 200;
            image = e.imageCollection.getImage("small_health_a1.png");
        }

        /// <summary>
        /// The level argument is ignored here and in the other getters.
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
            // Takes the coins first and then raises the energy by 1.
            player.coins -= cost;
            player.increaseEnergy(1);
        }

        /// <summary>
        /// Returns false for this item.
        /// </summary>
        public bool isExitItem()
        {
            return false;
        }

        public int getType()
        {
            return 2;
        }
    }
}
