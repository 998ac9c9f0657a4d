/*
 * A shop item that refills the player's ammunition for a fixed 250 coins, whatever level is passed
 * in. Name, description and image are created once in the constructor and shared by every getter
 * call.
 */
namespace com.alrania.games.zombie.shop.items {
    public class Ammo : ShopItem {

        private com.alrania.engine.util.CharacterIntArray name;
        private com.alrania.engine.util.CharacterIntArray description;
        private int cost;

        private com.alrania.engine.adapters.Image2D image;

        public Ammo(com.alrania.engine.Engine e) {
            name = new com.alrania.engine.util.CharacterIntArray("Ammo Clip");
            description = new com.alrania.engine.util.CharacterIntArray("Full ammunition for weapon.");
            cost = 250;
            image = e.imageCollection.getImage("ammo_1_a1.png");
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
        /// Subtracts the cost without checking the balance; ZombieStateShop offers the item only
        /// when the player's coins cover getCost(0).
        /// </summary>
        public void playerBought(Player player) {
            player.coins -= cost;
            player.refillAmmo();
        }

        public bool isExitItem() {
            return false;
        }

        public int getType() {
            return 0;
        }

    }
}
