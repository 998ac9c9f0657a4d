/*
 * Runs a small menu where the player rebinds the fire and bomb buttons. It has three rows: fire,
 * bomb and back. Saved bindings are loaded in the constructor and written to the player at once.
 * Each update moves between rows, assigns the first newly pressed allowed button to the selected
 * action, and saves both bindings when back is confirmed. draw highlights the selected row with a
 * flashing color and shows each binding's label.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.util;

namespace com.alrania.games.twintigershark
{
public class ControlConfigScreen
{
	private Font font;
	private int fire = 4;
	private int bomb = 8;
	private Font font16h;
	private Player player;
	/// <summary>
	/// Maps a button number to a label index; -1 marks buttons that cannot be bound. Only buttons
	/// 4, 5, 8, 9, 12 and 13 are allowed.
	/// </summary>
	private int[] buttonMap = new int[15];
	private string[] buttonTexts = new string[6];
	private Font fontSpecial;
	private Flash selectColor = new Flash(1f, 0f, 1f);
	private int currentRow;
	public bool active;

	public ControlConfigScreen(Font font, Font font16h, Font fontSpecial, Player player)
	{
		this.font = font;
		this.font16h = font16h;
		this.player = player;
		this.fontSpecial = fontSpecial;

		for (int loop0 = 0; loop0 < 15; loop0++)
		{
			this.buttonMap[loop0] = - 1;
		}

		this.buttonMap[4] = 0;
		this.buttonMap[5] = 1;
		this.buttonMap[8] = 2;
		this.buttonMap[9] = 3;
		this.buttonMap[12] = 4;
		this.buttonMap[13] = 5;

		this.buttonTexts[0] = "01";
		this.buttonTexts[1] = "23";
		this.buttonTexts[2] = "45";
		this.buttonTexts[3] = "67";
		this.buttonTexts[4] = "lm";
		this.buttonTexts[5] = "jk";

		string str = StaticHolder.resources.loadString("tts_firebutton");

		string str2 = StaticHolder.resources.loadString("tts_bombbutton");

		int intFromString = StaticHolder.resources.parseIntFromString(str);

		// Saved values above zero replace the defaults, 4 for fire and 8 for bomb; either way the
		// player gets the binding.
		if (intFromString > 0)
		{
			this.fire = intFromString;
			player.fireButton = intFromString;
		}
		else
		{
			player.fireButton = this.fire;
		}

		int intFromString2 = StaticHolder.resources.parseIntFromString(str2);

		if (intFromString2 > 0)
		{
			this.bomb = intFromString2;
			player.bombButton = intFromString2;
		}
		else
		{
			player.bombButton = this.bomb;
		}
	}

	public bool update(WindowInputHelper input)
	{
		if (input.isPressedUnrepeated(WindowInputHelper.DOWN))
		{
			this.currentRow++;

			// The selected row is clamped to 0 to 2, without wrapping.
			if (this.currentRow > 2)
			{
				this.currentRow = 2;
			}
		}

		if (input.isPressedUnrepeated(WindowInputHelper.UP))
		{
			this.currentRow--;

			if (this.currentRow < 0)
			{
				this.currentRow = 0;
			}
		}

		// Confirming on the back row ends the menu and saves both bindings as text; true tells the
		// caller the menu closed.
		if (input.isPressedUnrepeated(WindowInputHelper.FIRE_1) && this.currentRow == 2)
		{
			this.active = false;

			StaticHolder.resources.saveString("" + this.fire, "tts_firebutton");
			StaticHolder.resources.saveString("" + this.bomb, "tts_bombbutton");

			return true;
		}

		int firstPressedUnrepeatButton = input.getFirstPressedUnrepeatButton();

		// Only allowed buttons are bound, and an action cannot take the other action's button.
		// Example: fire 4, bomb 8, bomb row selected, pressing 4 is ignored.
		if (firstPressedUnrepeatButton >= 0 && this.buttonMap[firstPressedUnrepeatButton] != - 1)
		{
			if (this.currentRow == 0 && this.bomb != firstPressedUnrepeatButton)
			{
				this.fire = firstPressedUnrepeatButton;
				this.player.fireButton = this.fire;
			}

			if (this.currentRow == 1 && this.fire != firstPressedUnrepeatButton)
			{
				this.bomb = firstPressedUnrepeatButton;
				this.player.bombButton = this.bomb;
			}
		}

		this.selectColor.update();

		return false;
	}

	public void draw()
	{
		EngineColor textColorNormal = Font.BLACK;

		if (this.currentRow == 0)
		{
			textColorNormal = this.selectColor.getColor();
		}

		this.font.drawText(70, 280, "Shoot: ", 3, textColorNormal, Font.WHITE);

		// The label is found through buttonMap, so the bound button must be one of the allowed
		// ones.
		this.fontSpecial.drawText(110, 280, this.buttonTexts[this.buttonMap[this.fire]], 0, Font.BLACK, Font.WHITE);

		textColorNormal = Font.BLACK;

		if (this.currentRow == 1)
		{
			textColorNormal = this.selectColor.getColor();
		}

		this.font.drawText(70, 290, "Bomb: ", 3, textColorNormal, Font.WHITE);

		this.fontSpecial.drawText(110, 290, this.buttonTexts[this.buttonMap[this.bomb]], 0, Font.BLACK, Font.WHITE);

		textColorNormal = Font.BLACK;

		if (this.currentRow == 2)
		{
			textColorNormal = this.selectColor.getColor();
		}

		this.font.drawText(80, 300, "Back", 3, textColorNormal, Font.WHITE);
	}

	public void activate()
	{
		// Reopening always starts on the fire row.
		this.currentRow = 0;
		this.active = true;
	}
}
}
