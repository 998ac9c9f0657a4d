/*
 * Lets the player bind three gameplay actions (plant seed, jump, change seed) to input buttons,
 * pushes each choice into the Florist, and stores the bindings through the resource store. The
 * constructor loads the saved bindings. activate resets the cursor. update moves the cursor among
 * four rows and rebinds the selected row. draw renders each label with the glyph of its bound
 * button. When a button is taken from another action, that action falls back to button 6 and the
 * Florist's binding for it is cleared to -1. update returns true only when the player leaves
 * through the last row.
 */
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.util;

namespace com.alrania.games.flowers{
	public class ControlConfigScreen{
		Font font;
		Font font16h;
		Florist player;
		
		Font fontSpecial;
		
		int fire = 8;
		int jump = 4;
		int change = 5;
		/// <summary>
		/// Selected row: 0 plant seed, 1 jump, 2 change seed, 3 back; update clamps it to 0..3.
		/// </summary>
		int currentRow;
		
		/// <summary>
		/// Indexed by input button; holds the buttonTexts slot for that button's glyph, or -1 for a
		/// button that cannot be bound.
		/// </summary>
		int[] buttonMap = new int[15];
		
		string[] buttonTexts = new string[7];
		
		Flash selectColor = new Flash(1f,0f,1f);
		
		public bool active;
		
		public ControlConfigScreen (Font font, Font font16h, Font fontSpecial, Florist player) {
			this.font = font;
			this.font16h = font16h;
			this.player = player;
			this.fontSpecial = fontSpecial;
			
			for(int i = 0;i<15;i++){
				buttonMap[i] = -1;
			}
			buttonMap[4] = 0;
			buttonMap[5] = 1;
			buttonMap[8] = 2;
			buttonMap[9] = 3;
			buttonMap[12] = 4;
			buttonMap[13] = 5;
			//white is 6
			buttonMap[6] = 6;
			
			buttonTexts[0] = "01";
			buttonTexts[1] = "23";
			buttonTexts[2] = "45";
			buttonTexts[3] = "67";
			buttonTexts[4] = "lm";
			buttonTexts[5] = "jk";
			buttonTexts[6] = "no";
			
			string fireResource = com.alrania.engine.adapters.StaticHolder.resources.loadString("firebutton");
			string changeResource = com.alrania.engine.adapters.StaticHolder.resources.loadString("changebutton");
			string jumpResource = com.alrania.engine.adapters.StaticHolder.resources.loadString("jumpbutton");
			
			// A stored value is used only if it parses above zero; otherwise the field default
			// stays and is still pushed to the player.
			int fireNum = com.alrania.engine.adapters.StaticHolder.resources.parseIntFromString(fireResource);
			if(fireNum > 0){
				this.fire = fireNum;
				player.fireButton = fireNum;
			} else {
				player.fireButton = fire;
			}
			
			int changeNum = com.alrania.engine.adapters.StaticHolder.resources.parseIntFromString(changeResource);
			if(changeNum > 0){
				this.change = changeNum;
				player.fastChangeButton = changeNum;
			} else {
				player.fastChangeButton = change;
			}
			
			int jumpNum = com.alrania.engine.adapters.StaticHolder.resources.parseIntFromString(jumpResource);
			if(jumpNum > 0){
				this.jump = jumpNum;
				player.jumpButton = jumpNum;
			} else {
				player.jumpButton = jump;
			}
		}
		
		public bool update(WindowInputHelper input){
			if(input.isPressedUnrepeated(1)){
				currentRow++;
				if(currentRow > 3){
					currentRow = 3;
				}
			}
			if(input.isPressedUnrepeated(0)){
				currentRow--;
				if(currentRow < 0){
					currentRow = 0;
				}
			}
			// Button 4 on the back row closes the screen, saves all three bindings as strings and
			// returns true so the caller knows the screen was left.
			if(input.isPressedUnrepeated(4) && currentRow == 3){
				active = false;
				com.alrania.engine.adapters.StaticHolder.resources.saveString(fire+"","firebutton");
				com.alrania.engine.adapters.StaticHolder.resources.saveString(jump+"","jumpbutton");
				com.alrania.engine.adapters.StaticHolder.resources.saveString(change+"","changebutton");
				return true;
			}
			int button = input.getFirstPressedUnrepeatButton();
			
			// Unmapped buttons are ignored. Example: pressing button 9 on row 1 binds jump to 9;
			// if fire was 9, fire becomes 6 and the player's fire binding becomes -1.
			if(button < 0 || buttonMap[button] == -1){
				//do nothing because not a valid gameplay button
			} else {
				if(currentRow == 0){
					player.fireButton = button;
					if(jump == button){
						jump = 6; //white
						player.jumpButton = -1;
					}
					if(change == button){
						change = 6;
						player.fastChangeButton = -1;
					}
					fire = button;
				}
				if(currentRow == 2){
					player.fastChangeButton = button;
					if(fire == button){
						fire = 6; //set white
						player.fireButton = -1;
					}
					if(jump == button){
						jump = 6;
						player.jumpButton = -1;
					}
					change = button;
				}
				if(currentRow == 1){
					player.jumpButton = button;
					if(fire == button){
						fire = 6; //set white
						player.fireButton = -1;
					}
					if(change == button){
						change = 6;
						player.fastChangeButton = -1;
					}
					jump = button;
				}
			}
			selectColor.update();
			return false;
		}
		public void draw(){
			int x = 140;
			int y = 80;
			EngineColor c = Font.BLACK;
			if(currentRow == 0){
				c = selectColor.getColor();
			}
			font.drawText(x,y,"Plant Seed: ",Font.RIGHT,c,Font.WHITE);
			// The glyph is looked up through buttonMap, so every bound value must have a
			// non-negative entry there.
			fontSpecial.drawText(x+80,y,buttonTexts[buttonMap[fire]],Font.LEFT,Font.BLACK,Font.WHITE);
			c = Font.BLACK;
			if(currentRow == 1){
				c = selectColor.getColor();
			}
			font.drawText(x,y+10,"Jump: ",Font.RIGHT,c,Font.WHITE);
			fontSpecial.drawText(x+80,y+10,buttonTexts[buttonMap[jump]],Font.LEFT,Font.BLACK,Font.WHITE);
			c = Font.BLACK;
			if(currentRow == 2){
				c = selectColor.getColor();
			}
			font.drawText(x,y+20,"Change Seed: ",Font.RIGHT,c,Font.WHITE);
			fontSpecial.drawText(x+80,y+20,buttonTexts[buttonMap[change]],Font.LEFT,Font.BLACK,Font.WHITE);
			c = Font.BLACK;
			if(currentRow == 3){
				c = selectColor.getColor();
			}
			font.drawText(x+10,y+30,"Back",Font.RIGHT,c,Font.WHITE);
		}
		
		/// <summary>
		/// Call before showing the screen so the cursor starts on the first row.
		/// </summary>
		public void activate(){
			this.currentRow = 0;
			active = true;
		}
	}
}
