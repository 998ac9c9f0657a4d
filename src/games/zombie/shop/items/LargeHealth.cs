/*
 * A shop item that sets the player's energy back to its default for a fixed 500 coins, ignoring
 * the level argument. Its text and image are loaded once in the constructor, and buying it deducts
 * the cost before restoring the energy.
 */
namespace com.alrania.games.zombie.shop.items {
    public class LargeHealth : ShopItem {

        private com.alrania.engine.util.CharacterIntArray name;
        private com.alrania.engine.util.CharacterIntArray description;
        private int cost;

        private com.alrania.engine.adapters.Image2D image;

        public LargeHealth(com.alrania.engine.Engine e) {
            name = new com.alrania.engine.util.CharacterIntArray("Health 2");
            description = new com.alrania.engine.util.CharacterIntArray("Restores all health.");
            cost = 500;
            image = e.imageCollection.getImage("large_health_a1.png");
        }

        public int getCost(int level) {
            return cost;
        }

        public com.alrania.engine.adapters.Image2D getImage(int level) {
            return image;
        }

        public com.alrania.engine.util.CharacterIntArray getName(int level) {
            return name;
        }

        public com.alrania.engine.util.CharacterIntArray getDescription(int level) {
            return description;
        }

        /// <summary>
        /// No balance check here; ZombieStateShop lists the item only when coins are at least 500,
        /// and only while energy is not full.
        /// </summary>
        public void playerBought(Player player) {
            player.coins -= cost;
            player.setEnergy(player.defaultEnergy);
        }

        public bool isExitItem() {
            return false;
        }

        public int getType() {
            return 2;
        }

    }
}
