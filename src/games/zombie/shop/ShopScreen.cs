/*
 * Runs a scrolling shop list. Items are placed into holders built in the constructor; update moves
 * the selection and handles purchases with sounds, and draw renders the rows, the arrows and the
 * description. update returns false only when the exit item is chosen. init resets the selection,
 * and clearAllItems followed by addItem calls refills the list while reusing the holders.
 */
namespace com.alrania.games.zombie.shop
{
	using StaticHolder = com.alrania.engine.adapters.StaticHolder;
	using FadedSquare = com.alrania.engine.util.FadedSquare;
	using Engine = com.alrania.engine.Engine;
	using Font = com.alrania.engine.font.Font;
	using Image2D = com.alrania.engine.adapters.Image2D;
	using SoundAdapter = com.alrania.engine.adapters.SoundAdapter;
	using WindowInputHelper = com.alrania.engine.input.WindowInputHelper;
	using CharacterIntArray = com.alrania.engine.util.CharacterIntArray;
	using V2 = com.alrania.engine.util.V2;
	using V4 = com.alrania.engine.util.V4;

	public class ShopScreen
	{
		public const int AMMO = 0;
		public const int WEAPON = 1;
		public const int HEALTH = 2;
		public const int CONSUMABLE = 3;

		/// <summary>
		/// Row pitch in pixels. Together with numItemsOnScreen it sets the visible window and the
		/// scroll targets.
		/// </summary>
		private int itemHeightIncludingPadding = 40;
		private int numItemsOnScreen = 3;


		private ShopItemHolder[] shopItems;
		private int index;
		private int selectedIndex;
		private Font font2;
		private int width;
		private Font font1;
		private V2 bkgPos = new V2();
		private Image2D descBkgImage;
		private Image2D arrowImage;
		private float arrowMoveX;
		private float arrowMoveXCounter;
		private FadedSquare fadedSquare;
		private float scrollToY;
		private SoundAdapter updown;
		private SoundAdapter select;
		private SoundAdapter error;
		private float scrollY;

		public ShopScreen(Engine e, int maxItems, Font font1, Font font2, Image2D whiteImage, Image2D holderBkgImage, Image2D doneBkgImage, Image2D descBkgImage, Image2D arrowImage)
		{
			this.font1 = font1;
			this.font2 = font2;
			updown = e.soundEffectCollection.get("sounds/pioh.wav");
			select = e.soundEffectCollection.get("sounds/beoooow.wav");
			error = e.soundEffectCollection.get("sounds/ping.wav");
			width = holderBkgImage.getWidth();
			this.descBkgImage = descBkgImage;
			this.arrowImage = arrowImage;
			V4 tmp = new V4();
			// Centres the fade area on a width of 480 with 16 pixels extra on each side; a width
			// of 200 gives x0 124 and x1 356.
			tmp.x0 = 480 / 2 - width / 2 - 16;
			tmp.x1 = 480 / 2 + width / 2 + 16;
			tmp.y0 = 0;
			tmp.y1 = 270;
			fadedSquare = new FadedSquare(whiteImage, tmp, 0.5f, 4.0f);
			shopItems = new ShopItemHolder[maxItems];
			// Slot 0 uses the done background and every other slot uses the holder background, so
			// the first item added gets that look.
			shopItems[0] = new ShopItemHolder(doneBkgImage, font1, font2);

			for(int i = 1; i < maxItems; i++)
			{
				shopItems[i] = new ShopItemHolder(holderBkgImage, font1, font2);
			}
		}

		public virtual void addItem(ShopItem item, int level)
		{
			// index counts the items added, so no more than maxItems may be added between clears.
			shopItems[index++].setItem(item, level);
		}

		public virtual void init()
		{
			selectedIndex = 0;
			scrollToY = 0;
		}

		public virtual bool update(Player player, WindowInputHelper inputAdapters)
		{
			arrowMoveXCounter += 15;
			// The counter grows by 15 each frame, and the sine swings the arrows up to 5 pixels
			// each way.
			arrowMoveX = StaticHolder.math.sin(arrowMoveXCounter) * 5;

			// Input 0 moves the selection toward index 0 and input 1 moves it away, within
			// 0..index-1; the sound plays only if the selection moved.
			if(inputAdapters.isPressedUnrepeated(0))
			{
			  if(selectedIndex>0)
			  {
				 selectedIndex--;
				 updown.play(1, false);
			  }
			}
			if(inputAdapters.isPressedUnrepeated(1))
			{
			  if(selectedIndex < (index-1))
			  {
				 selectedIndex++;
				 updown.play(1, false);
			  }
			}

			if(inputAdapters.isPressedUnrepeated(4))
			{
				if(shopItems[selectedIndex].getItem().isExitItem())
				{
					return false;
				}
				else
				{
					if(shopItems[selectedIndex].playerBought(player))
					{
						// After a purchase every row is checked again, and a weapon purchase also
						// affects the weapon and ammo rows.
						checkIfItemsShouldStillBeAvailable(player, shopItems[selectedIndex].getItem().getType() == WEAPON);
						select.play(1, false);
					}
					else
					{
						error.play(1, false);
					}
				}
			}

			calculateScrollY();

			return true;
		}

		/// <summary>
		/// Marks unbought items unavailable when they cost more than the player's coins at level 0,
		/// when they are weapons or ammo after a weapon was just bought and one is equipped, or
		/// when they are health and energy is full. Nothing here makes an item available again.
		/// </summary>
		private void checkIfItemsShouldStillBeAvailable(Player player, bool justBoughtWeapon)
		{
			for (int i = 0; i < index; i++)
			{
				if(shopItems[i].getItem().getCost(0) > player.coins || (justBoughtWeapon && player.hasEquipedWeapon() && (shopItems[i].getItem().getType() == WEAPON || shopItems[i].getItem().getType() == AMMO)) || (player.hasFullEnergy() && shopItems[i].getItem().getType() == HEALTH))
				{
					if(!shopItems[i].isItemBought())
					{
						shopItems[i].setUnavailable();
					}
				}
			}
		}

		/// <summary>
		/// The target keeps the selected row inside the visible rows; selectedIndex 4 gives -(4 - 3
		/// + 1) × 40 = -80. scrollY moves 2 pixels per call toward the target, so it lands exactly
		/// on multiples of 40.
		/// </summary>
		private void calculateScrollY()
		{
			scrollToY = 0;
			if(selectedIndex >= numItemsOnScreen)
			{
				scrollToY = -(selectedIndex-numItemsOnScreen+1)*itemHeightIncludingPadding;
			}

			if(scrollY > scrollToY)
			{
				scrollY -= 2;
			}
			if(scrollY < scrollToY)
			{
				scrollY += 2;
			}
		}

		public virtual void draw(Player player, Engine e, float x, float y)
		{
			fadedSquare.draw();
			player.drawHud(e, font1, bkgPos);

			float xx = x;
			float yy = y;

			x -= width / 2;
			y += 25;

			y += scrollY;

			for (int i = 0; i < index; i++)
			{
				float alpha = 1;
				// Rows outside the window, which starts at yy + 24 and spans numItemsOnScreen
				// rows, are drawn at 0.3 alpha.
				if (y < yy + 24 || y >= yy + 24 + itemHeightIncludingPadding * numItemsOnScreen)
				{
					alpha = 0.3f;
				}
				shopItems[i].draw(e, x, y, alpha);
				if (selectedIndex == i)
				{
					// One arrow on each side of the selected row, pushed outward by arrowMoveX.
					// The right arrow passes -1 where the left one passes 1.
					arrowImage.draw(x - 20 - arrowMoveX, y + 16, 0, 0, 0, 1, 1, 1.0F, 1.0F, 1.0F, 5.0F, 1, 1, 1, false);
					arrowImage.draw(x + 20 + arrowMoveX + width, y + 16, 0, 0, 0, -1, 1, 1.0F, 1.0F, 1.0F, 5.0F, 1, 1, 1, false);
				}
				y += itemHeightIncludingPadding;
			}

			// The description box sits at a fixed y. The text uses x, which by now has been
			// shifted left by half the width, while the box uses the original x.
			float yyy = 206;
			descBkgImage.draw(xx, yyy+descBkgImage.getHeight()/2, 0, 0, 0, 1, 1, 1.0F, 1.0F, 1.0F, 5.0F, 1, 1, 1, false);
			yyy += 8;
			font2.drawAnchoredText((int)x, (int)yyy, shopItems[selectedIndex].getItem().getName(0), 1, Font.BLACK, Font.WHITE, 1, 0);
			yyy += 16;
			font1.drawAnchoredText((int)x, (int)yyy, shopItems[selectedIndex].getItem().getDescription(0), 1, Font.BLACK, Font.WHITE, 1, 0);
		}

		public virtual void clearAllItems()
		{
			index = 0;
		}
	}
}
