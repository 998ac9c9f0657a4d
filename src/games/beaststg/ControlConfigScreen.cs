/*
 * ControlConfigScreen is a three-row menu (shoot, bomb, back) for choosing which buttons fire and
 * bomb. The constructor reads saved choices, keeps them when they parse to a positive number and
 * otherwise uses 4 and 8, and pushes the result to the player. update moves between rows, assigns
 * the first newly pressed assignable button to the selected action, and in the back row saves both
 * choices and shows the return window. draw shows each chosen button's glyph text through
 * buttonMap and buttonTexts.
 */
namespace com.alrania.games.beaststg
{
	using com.alrania.engine;
	using com.alrania.engine.adapters;
	using com.alrania.engine.font;
	using com.alrania.engine.input;
	using com.alrania.engine.util;
	using com.alrania.engine.windowsystem;
	
	public class ControlConfigScreen
	{
		
		private Font font;
		
		private Font font16h;
		
		private Player player;
		
		private Font fontSpecial;
		
		private int fire = 4;
		
		private int bomb = 8;
		
		/// <summary>
		/// Maps a button number to an index in buttonTexts. Only buttons 4, 5, 6, 8, 9, 12 and 13
		/// map to an index; every other button maps to -1 and cannot be assigned.
		/// </summary>
		private int[] buttonMap = new int[15];
		
		private string[] buttonTexts = new string[7];
		
		private Flash selectColor = new Flash(1, 0, 1);
		
		private int currentRow;
		
		public bool active;
		
		private WindowComponent returnWindow;
		
		public ControlConfigScreen(Font font, Font font16h, Font fontSpecial, Player player)
		{
			this.font = font;
			this.font16h = font16h;
			this.player = player;
			this.fontSpecial = fontSpecial;
			for (int i = 0; i < 15; i++)
			{
				buttonMap[i] = - 1;
			}
			buttonMap[4] = 0;
			buttonMap[5] = 1;
			buttonMap[8] = 2;
			buttonMap[9] = 3;
			buttonMap[12] = 4;
			buttonMap[13] = 5;
			buttonMap[6] = 6;
			buttonTexts[0] = "01";
			buttonTexts[1] = "23";
			buttonTexts[2] = "45";
			buttonTexts[3] = "67";
			buttonTexts[4] = "lm";
			buttonTexts[5] = "jk";
			buttonTexts[6] = "no";
			string s0 = StaticHolder.resources.loadString("firebutton");
			string s1 = StaticHolder.resources.loadString("bombbutton");
			int sd0 = StaticHolder.resources.parseIntFromString(s0);
			if (sd0 > 0)
			{
				this.fire = sd0;
				player.fireButton = sd0;
			}
			else
			{
				player.fireButton = this.fire;
			}
			int sd1 = StaticHolder.resources.parseIntFromString(s1);
			if (sd1 > 0)
			{
				this.bomb = sd1;
				player.bombButton = sd1;
			}
			else
			{
				player.bombButton = this.bomb;
			}
		}
		
		public bool update(WindowInputHelper input, Engine engine)
		{
			// Button 1 moves down and button 0 moves up, clamped to rows 0 to 2.
			if (input.isPressedUnrepeated(1))
			{
				this.currentRow++;
				if (this.currentRow > 2)
				{
					this.currentRow = 2;
				}
			}
			if (input.isPressedUnrepeated(0))
			{
				this.currentRow--;
				if (this.currentRow < 0)
				{
					this.currentRow = 0;
				}
			}
			// Leaving is checked before assignment. It returns true so the caller knows the screen
			// has closed.
			if (input.isPressedUnrepeated(4) && this.currentRow == 2)
			{
				this.active = false;
				StaticHolder.resources.saveString(this.fire.ToString(), "firebutton");
				StaticHolder.resources.saveString(this.bomb.ToString(), "bombbutton");
				engine.windowCollection.showWindow(this.returnWindow);
				return true;
			}
			int button = input.getFirstPressedUnrepeatButton();
			// In the back row neither branch runs, so a press there assigns nothing.
			if (button >= 0 && this.buttonMap[button] != - 1)
			{
				if (this.currentRow == 0)
				{
					player.fireButton = button;
					// Taking the bomb's button for fire clears the player's bomb button to -1, so
					// the same button does not drive both actions. The screen then shows button 6
					// for bomb.
					if (this.bomb == button)
					{
						this.bomb = 6;
						player.bombButton = - 1;
					}
					this.fire = button;
				}
				if (this.currentRow == 1)
				{
					player.bombButton = button;
					if (this.fire == button)
					{
						this.fire = 6;
						player.fireButton = - 1;
					}
					this.bomb = button;
				}
			}
			this.selectColor.update();
			return false;
		}
		
		public virtual void draw()
		{
			EngineColor bc;
			{
				bc = Font.BLACK;
				if (this.currentRow == 0)
				{
					bc = this.selectColor.getColor();
				}
				this.font.drawText(70, 280, "Shoot: ", 3, bc, Font.WHITE);
				// The chosen button picks its glyph text in two steps: button 4 maps to index 0,
				// which selects buttonTexts[0].
				this.fontSpecial.drawText(110, 280, this.buttonTexts[this.buttonMap[this.fire]], 0, Font.BLACK, Font.WHITE);
				bc = Font.BLACK;
				if (this.currentRow == 1)
				{
					bc = this.selectColor.getColor();
				}
				this.font.drawText(70, 290, "Bomb: ", 3, bc, Font.WHITE);
				this.fontSpecial.drawText(110, 290, this.buttonTexts[this.buttonMap[this.bomb]], 0, Font.BLACK, Font.WHITE);
				bc = Font.BLACK;
				if (this.currentRow == 2)
				{
					bc = this.selectColor.getColor();
				}
				this.font.drawText(80, 300, "Back", 3, bc, Font.WHITE);
			}
		}
		
		/// <summary>
		/// Starts on the shoot row and remembers which window to show when the menu is left.
		/// </summary>
		public virtual void activate(WindowComponent returnWindow)
		{
			this.returnWindow = returnWindow;
			this.currentRow = 0;
			this.active = true;
		}
	}
}
