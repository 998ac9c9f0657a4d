/*
 * Runs the game's shop state. The constructor builds every shop item and the ShopScreen once, and
 * init runs each time the state is entered. init resets the scene to the shop, updates it once,
 * and rebuilds the list of offered items from the player's current state and coins. update hands
 * input to the ShopScreen and switches to state 2 with the saved result once the screen reports it
 * is finished.
 */
using com.alrania.engine;
using com.alrania.engine.util;
using com.alrania.games.zombie.shop;

namespace com.alrania.games.zombie.states {
    public class ZombieStateShop : ZombieState {

        private ShopScreen shopScreen;

        private Zombie zombie;

        private Player player;

        private ShopItem meleeCharge;
        private ShopItem shopItemMaxMultiplier;
        private ShopItem shopItemAmmo;
        private ShopItem shopItemUzi;
        private ShopItem shopItemShotgun;
        private ShopItem shopItemSmallHealth;
        private ShopItem shopItemDone;
        private ShopItem shopItemLargeHealth;

        private ZSortStrategy zSort;

        /// <summary>
        /// Set by init and passed on unchanged when the shop closes.
        /// </summary>
        private com.alrania.games.zombie.states.ZombieStateResult result;

        private com.alrania.engine.font.Font font1;

        public ZombieStateShop(Zombie zombie, Engine e, Player player, ZSortStrategy zSort) {
            this.zSort = zSort;
            this.player = player;
            this.zombie = zombie;

            font1 = e.getFontCollection().getFont("font_6x10.png");
            com.alrania.engine.font.Font font2 = e.getFontCollection().getFont("font_dialog.png");

            meleeCharge = new com.alrania.games.zombie.shop.items.MeleeCharge(e);
            shopItemMaxMultiplier = new com.alrania.games.zombie.shop.items.MaxMultiplier(e);
            shopItemAmmo = new com.alrania.games.zombie.shop.items.Ammo(e);
            shopItemUzi = new com.alrania.games.zombie.shop.items.Uzi(e);
            shopItemShotgun = new com.alrania.games.zombie.shop.items.Shotgun(e);
            shopItemSmallHealth = new com.alrania.games.zombie.shop.items.SmallHealth(e);
            shopItemLargeHealth = new com.alrania.games.zombie.shop.items.LargeHealth(e);
            shopItemDone = new com.alrania.games.zombie.shop.items.Done(e);
            com.alrania.engine.adapters.Image2D text_square = e.imageCollection.getImage("unsourced/white32x32.png");
            com.alrania.engine.adapters.Image2D shopItemBkg = e.imageCollection.getImage("shop_item_bkg.png");
            com.alrania.engine.adapters.Image2D shopDoneItemBkg = e.imageCollection.getImage("shop_done_item_bkg.png");
            com.alrania.engine.adapters.Image2D shopDescriptionBkg = e.imageCollection.getImage("shop_description_bkg.png");
            com.alrania.engine.adapters.Image2D shopArrow = e.imageCollection.getImage("shop_arrow.png");
            shopScreen = new ShopScreen(e, 30, font1, font2, text_square, shopItemBkg, shopDoneItemBkg, shopDescriptionBkg, shopArrow);
        }

        public void update(ZombieStateManager stateManager, Engine engine, com.alrania.engine.input.WindowInputHelper[] InputAdapters) {
            // A false return from the ShopScreen ends the shop. The result handed on is the one
            // given to the last init.
            if (!shopScreen.update(player, InputAdapters[0])) {
                stateManager.change(2, result);
            }
        }

        public void init(Engine engine, com.alrania.games.zombie.states.ZombieStateResult result) {
            this.result = result;
            // A value of 1 at index 2 makes the player run its continue reset before the shop is
            // built.
            if (result.get(2) == 1) {
                player.clearAtContinue(zombie);
            }
            // Coins are read once here; every affordability check below compares against this
            // value.
            int credits = player.coins;

            zombie.position.x = 0;
            // Objects and particles are cleared before the shop scene loads, so nothing from the
            // previous scene remains.
            engine.gameObjectManager.clearAll();
            engine.particleEffectManager.clearAll();
            engine.loadAndShowScene("shop.s2d", new com.alrania.engine.scene.GameObjectInitsToKeepTrackOf(1));
            engine.gameObjectManager.activateZSort(zSort);
            engine.getScene().getMap().activateZSort(zSort, 2);
            // One scene and object update places everything before the first shop frame is drawn.
            engine.getScene().update(engine.gameObjectManager, 1);
            engine.gameObjectManager.update(engine.getObstacleHandler(), zombie.getBackgroundPosition(), engine.getScene().getCameraSize(), engine.getScene().getClippingArea(), engine.getScene().getMap());

            // The list is emptied first, so items from an earlier visit don't pile up. The done
            // item is always added first, whatever the player can afford.
            shopScreen.clearAllItems();
            shopScreen.addItem(shopItemDone, 0);
            // Both health items are offered only while energy is not full.
            if (!player.hasFullEnergy()) {
                checkAndAdd(credits, shopItemSmallHealth);
                checkAndAdd(credits, shopItemLargeHealth);
            }
            if (player.hasEquipedWeapon() && !player.hasFullAmmo()) {
                checkAndAdd(credits, shopItemAmmo);
            }
            // A weapon is offered only when it is not the one already held.
            if (player.currentWeapon != player.uziWeapon) {
                checkAndAdd(credits, shopItemUzi);
            }
            if (player.currentWeapon != player.shotgunWeapon) {
                checkAndAdd(credits, shopItemShotgun);
            }
            if (!player.isMultiplierMax()) {
                checkAndAdd(credits, shopItemMaxMultiplier);
            }
            // Always considered, limited only by cost.
            checkAndAdd(credits, meleeCharge);
            // Called after all items are added.
            shopScreen.init();
        }

        private void checkAndAdd(int credits, ShopItem item) {
            // Checks only the level-0 cost. With 300 coins, Ammo at 250 is offered and LargeHealth
            // at 500 is not.
            if (credits >= item.getCost(0)) {
                shopScreen.addItem(item, 0);
            }
        }

        public void draw(Engine engine) {
            float shopOffsetX = 240;
            float shopOffsetY = 48;
            shopScreen.draw(player, engine, shopOffsetX, shopOffsetY);
        }

        public void actionFired(ZombieStateManager stateManager, Engine engine, string action, string parameter, int controllerIndex) {

        }
    }
}
