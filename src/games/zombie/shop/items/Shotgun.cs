/*
 * Shop entry for the shotgun. Every getter ignores the level, so each level shows the same name,
 * image, cost of 500 and type 1. The description is built once, as the fixed text followed by the
 * number 320.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games.zombie.shop.items
{
    public class Shotgun : ShopItem
    {
        private CharacterIntArray name;
        private CharacterIntArray description;
        private int cost = 500;
        private Image2D image;

        public Shotgun(Engine e)
        {
            name = new CharacterIntArray("Shotgun");
            description = new CharacterIntArray("Spread Fire. Ammo: ", 5);
            description.add(320);
            image = e.imageCollection.getImage("shotgun_pickup.png");
        }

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

        /// <summary>
        /// Deducts the flat cost from the player's coins and equips the player's own shotgun weapon
        /// object.
        /// </summary>
        public void playerBought(Player player)
        {
            player.coins -= cost;
            player.setWeapon(player.shotgunWeapon);
        }

        public bool isExitItem()
        {
            return false;
        }

        public int getType()
        {
            return 1;
        }
    }
}
