/*
 * Volume menu with three rows, sfx, music and Back. Levels run 0 to 5 and reach the engine as
 * level / 5, so 3 gives 0.6. Construction loads stored levels, keeping 3 and 5 when none are
 * stored, and applies them. activate shows the menu, update handles one frame of input and returns
 * true once it closes, and draw renders labels and bars.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.util;
namespace com.alrania.games.twintigershark
{
	public class VolumeConfigScreen
	{
		private Font font;
				
		private CharacterIntArray cia = new CharacterIntArray(10);
				
		private int currentRow = 0;
				
		public bool active;
				
		private int sfxVol = 3;
				
		private int musicVol = 5;
				
		private Flash selectColor = new Flash(1, 0, 1);
		
		public VolumeConfigScreen(Font font)
		{
			this.font = font;
			
			// load settings
			String sfx = StaticHolder.resources.loadString("tts_sfxVolume");
			String music = StaticHolder.resources.loadString("tts_musicVolume");
			
			if ((sfx != null) && (!"".Equals(sfx)))
			{
				sfxVol = StaticHolder.resources.parseIntFromString(sfx);
			}
			
			if ((music != null) && (!"".Equals(music)))
			{
				musicVol = StaticHolder.resources.parseIntFromString(music);
			}
			
			// Apply setting to volume
			StaticHolder.resources.setVolume(true, ((float) sfxVol) / 5);
			StaticHolder.resources.setVolume(false, ((float) musicVol) / 5);
		}
		
		public bool update(WindowInputHelper input)
		{
			// Button 1 moves to the next row and button 0 to the previous one, clamped to rows 0
			// to 2. Buttons 2 and 3 lower or raise the selected level within 0 to 5 and apply it
			// at once.
			if (input.isPressedUnrepeated(1))
			{
				currentRow++;
				if (currentRow > 2)
				{
					currentRow = 2;
				}
			}
			if (input.isPressedUnrepeated(0))
			{
				currentRow--;
				if (currentRow < 0)
				{
					currentRow = 0;
				}
			}
			if (input.isPressedUnrepeated(2))
			{
				if (currentRow == 0)
				{
					sfxVol--;
					if (sfxVol < 0)
					{
						sfxVol = 0;
					}
					StaticHolder.resources.setVolume(true, ((float) sfxVol) / 5);
				}
				else if (currentRow == 1)
				{
					musicVol--;
					if (musicVol < 0)
					{
						musicVol = 0;
					}
					StaticHolder.resources.setVolume(false, ((float) musicVol) / 5);
				}
			}
			if (input.isPressedUnrepeated(3))
			{
				if (currentRow == 0)
				{
					sfxVol++;
					if (sfxVol > 5)
					{
						sfxVol = 5;
					}
					StaticHolder.resources.setVolume(true, ((float) sfxVol) / 5);
				}
				else if (currentRow == 1)
				{
					musicVol++;
					if (musicVol > 5)
					{
						musicVol = 5;
					}
					StaticHolder.resources.setVolume(false, ((float) musicVol) / 5);
				}
			}
			// Closing happens through button 4 on Back or button 5 from any row. Either way it
			// clears active and stores both levels as strings, and the flash is not advanced that
			// frame.
			if (input.isPressedUnrepeated(4))
			{
				if (currentRow == 2)
				{
					active = false;
					
					// Save volume
					StaticHolder.resources.saveString((sfxVol) + "","tts_sfxVolume");
					StaticHolder.resources.saveString((musicVol) + "","tts_musicVolume");
					
					return true;
				}
			}
			if (input.isPressedUnrepeated(5))
			{
				active = false;
				
				// Save volume
				StaticHolder.resources.saveString((sfxVol) + "","tts_sfxVolume");
				StaticHolder.resources.saveString((musicVol) + "","tts_musicVolume");
				
				return true;
			}
			selectColor.update();
			return false;
		}
		
		public void draw()
		{
			EngineColor c = Font.BLACK;
			if (currentRow == 0)
			{
				c = selectColor.getColor();
			}
			font.drawText(70, 280, "Sfx: ", 3, c, Font.WHITE);
			cia.reset();
			// Each bar has five glyphs: code 129 for each level reached and 130 for the rest, so
			// level 3 gives 129, 129, 129, 130, 130.
			for (int i = 0; i < 5; i++)
			{
				if (sfxVol > i)
				{
					cia.addUnicodeCharacter(129);
				}
				else
				{
					cia.addUnicodeCharacter(130);
				}
			}
			font.drawText(110, 280, cia, 0, Font.BLACK, Font.WHITE, 1);
			c = Font.BLACK;
			if (currentRow == 1)
			{
				c = selectColor.getColor();
			}
			font.drawText(70, 290, "Music: ", 3, c, Font.WHITE);
			cia.reset();
			for (int j = 0; j < 5; j++)
			{
				if (musicVol > j)
				{
					cia.addUnicodeCharacter(129);
				}
				else
				{
					cia.addUnicodeCharacter(130);
				}
			}
			font.drawText(110, 290, cia, 0, Font.BLACK, Font.WHITE, 1);
			c = Font.BLACK;
			if (currentRow == 2)
			{
				c = selectColor.getColor();
			}
			font.drawText(80, 300, "Back", 3, c, Font.WHITE);
		}
		
		public void activate()
		{
			currentRow = 0;
			active = true;
		}
	}
}
