/*
 * A modal shop overlay offering four items, each with a Buy button, plus a Done button. Items and
 * buttons are registered once in the constructor. show positions the buttons and disables the
 * armour and sword rows if the knight already owns them. draw renders the dimmed backdrop, the
 * panel, the item rows and the message popup, in that order. bought takes coins and grants the
 * item, and any press on the shop's own button closes it and deactivates every button.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.knightslash.popup;

namespace com.alrania.games.knightslash.shop
{
    public class Shop : ButtonActionReceiver
    {
        /// <summary>
        /// x is the panel's horizontal centre: with width 500 the background spans 150 to 650.
        /// </summary>
        private int x = 400;
        private int y = 60;
        private int spacing = 70;
        private int width = 500;
        /// <summary>
        /// Counts the items added, then serves as the loop bound for buttons and rows.
        /// </summary>
        private int index;

        private NinePatchBackground bkg;
        private Font font;
        private Buttons buttons;
        private ShopItem[] items = new ShopItem[10];
        private bool active;
        private KnightSlash main;
        private SingelRowPopup popup;
        private FadedSquare fadedSquare;

        private ColorFormatedText noCoins = new ColorFormatedText("Not Enough Coins!");
        private ColorFormatedText keyPurchaseText = new ColorFormatedText("You Bought a Key!");
        private ColorFormatedText swordPurchaseText = new ColorFormatedText("You Bought a Golden Sword!");
        private ColorFormatedText armourPurchaseText = new ColorFormatedText("You Bought a Golden Armour!");
        private ColorFormatedText heartPurchaseText = new ColorFormatedText("You Bought a Life!");

        public Shop(KnightSlash main, Engine engine, Buttons buttons, Font font, FadedSquare fadedSquare)
        {
            this.fadedSquare = fadedSquare;
            this.main = main;
            Image2D key = engine.imageCollection.getImage("shop_key.png");
            Image2D armour = engine.imageCollection.getImage("shop_armour.png");
            Image2D sword = engine.imageCollection.getImage("shop_sword.png");
            Image2D heart = engine.imageCollection.getImage("shop_heart.png");
            bkg = new NinePatchBackground(engine.imageCollection.getImage("popup_9p.png"), "", 1);
            this.popup = new SingelRowPopup(new NinePatchBackground(engine.imageCollection.getImage("singlerowpopup_9p.png"), "", 1), font, engine.interpolationCollection);
            // The numeric argument lines up with the ids handled in bought. Armour is 2 and Sword
            // is 1, so array slot and id differ for those two items.
            items[index++] = new ShopItem(this, 0, "Key.......<255,255,0>100", 100, key);
            items[index++] = new ShopItem(this, 2, "Armour....<255,255,0>250", 250, armour);
            items[index++] = new ShopItem(this, 1, "Sword.....<255,255,0>500", 500, sword);
            items[index++] = new ShopItem(this, 3, "Life......<255,255,0>750", 750, heart);
			int i;
			// Each Buy button id equals its item's array slot, 0 to 3. The Done button uses id 99
			// so it cannot collide with them.
			for (i = 0; i < index; i++) {
				buttons.add (i, "Buy", true);
			}
			buttons.add (99, "Done", false);
            this.font = font;
            this.buttons = buttons;
        }

        public void show()
        {
            active = true;
            // Row i sits at y + 48 + 70 * i, so row 3 is at 318, and every Buy button is at x +
            // 160 = 560.
            int startY = y + 48;
			int i = 0;
			for (; i < index; i++) {
				buttons.activate (i, x + 200 - 64 + 24, startY + spacing * i, items [i]);
			}
			// Done is the only button whose receiver is this Shop, so buttonPressed here is
			// reached through it.
			buttons.activate (99, x, y + 400 - 64, this);
            // Rows 1 and 2 are re-enabled on every show. The ownership checks below then disable
            // them again, so state from an earlier visit does not linger.
            items[1].activate();
            items[2].activate();

            if (main.getSlashGame().getKnightBoy().hasGoldBody)
            {
                items[1].deActivate();
                buttons.deActivate(1);
            }
            if (main.getSlashGame().getKnightBoy().hasGoldSword)
            {
                items[2].deActivate();
                buttons.deActivate(2);
            }
        }

        public void draw()
        {
            if (!active)
            {
                return;
            }
            fadedSquare.draw();
            // The panel is 500x400 at depth 4 and 75% opacity. The popup is drawn last so it
            // appears on top of the rows.
            bkg.draw(x - width / 2, y, 4, width, 400, .75f);
			int i = 0;
			for (; i < index; i++) {
				items[i].draw (x - 180, y + 48 + spacing * i, font, 1f);
			}

            this.popup.draw();
        }

        public void update()
        {
            this.popup.update();
        }

        public bool buttonPressed(int id)
        {
            // Whichever id arrives, the shop closes.
            setActive(false);
            return true;
        }

        public bool bought(int id, int price)
        {
            // When drawCoins returns false, only the not-enough-coins popup appears and nothing is
            // granted.
            if (main.getSlashGame().drawCoins(price))
            {
                if (id == 0)
                {
                    main.getSlashGame().addKey();
                    this.popup.set(keyPurchaseText.getColoredText(), 400, 20, 30);
                    return false;
                }
                else if (id == 1)
                {
                    main.getSlashGame().getKnightBoy().setGoldSword();
                    this.popup.set(swordPurchaseText.getColoredText(), 400, 20, 30);
                    // Sword and armour return true, while key and life return false. True marks
                    // the two purchases that can only be made once.
                    return true;
                }
                else if (id == 2)
                {
                    main.getSlashGame().getKnightBoy().setGoldBody();
                    this.popup.set(armourPurchaseText.getColoredText(), 400, 20, 30);
                    return true;
                }
                else if (id == 3)
                {
                    main.getSlashGame().addLife();
                    this.popup.set(heartPurchaseText.getColoredText(), 400, 20, 30);
                    return false;
                }
            }
            else
            {
                this.popup.set(noCoins.getColoredText(), 400, 20, 30);
            }
            return false;
        }

        public bool isActive()
        {
            return active;
        }

        public void setActive(bool b)
        {
            // Deactivating only goes one way: setActive(true) does not re-enable buttons, so show
            // must be called to bring them back.
            active = b;
            if (!active)
            {
                for (int i = 0; i < index; i++)
                {
                    buttons.deActivate(i);
                }
                buttons.deActivate(99);
            }
        }
    }
}
