/*
 * Game state in which the player chooses between the blue ship (selection 0) and the red ship
 * (selection 1). init clears the game objects, loads the scene and places both ships from the
 * player's shared template. Each frame the chosen ship rises to highestY while the other sinks 32
 * units below it, and the chosen ship fires a power-0 preview volley every fifth frame. Confirming
 * writes the choice into the result and changes to the map state.
 */
namespace com.alrania.games.beaststg.states
{
 using com.alrania.engine.util;
 using com.alrania.engine.input;
	using com.alrania.engine;
	using com.alrania.engine.adapters;
	using com.alrania.engine.statehandling;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script.util;
	using com.alrania.engine.scene;
	using com.alrania.engine.windowsystem;
	using com.alrania.engine.font;

	using com.alrania.games.beaststg;
	using com.alrania.games.beaststg.wingmates;
	
	
	public class ShipSelect : State
	{
		private StateResult result = new StateResult(5);

		private CommonBackground commonBackground;
		private Player player;

		private GameObject mainObjectBlue;
		private GameObject mainObjectRed;

		/// <summary>
		/// Passed to loadAndShowScene together with the scene name.
		/// </summary>
		private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
		private com.alrania.engine.script.Script nullScript = new com.alrania.engine.script.Script();

		private Font font;
		private Font font16;

		private NinePatchBackground bkg;
		private Image2D hudBkg;

		/// <summary>
		/// Counts frames for the preview fire; it is not reset in init, so the firing rhythm
		/// carries over between visits.
		/// </summary>
		private int fireCounter;

		private float arrowScale = 1.0f;

		private NavigationArrowsHandler arrowHandler;
		private SoundAdapter changeSound;
		private SoundAdapter moveSound;

		private int selected;

		/// <summary>
		/// Y of the raised, selected ship; the other ship settles at highestY + 32, which is 264.
		/// </summary>
		private float highestY = 232;

		public ShipSelect(  SoundAdapter changeSound,
							CommonBackground commonBackground,
							Engine e,
							Player player,
							Font font, 
							Font font16,
							NinePatchBackground bkg,
							Image2D hudBkg,
							NavigationArrowsHandler arrowHandler){
			this.commonBackground = commonBackground;
			this.player = player;

			this.font = font;
			this.font16 = font16;
			this.bkg = bkg;
			this.hudBkg = hudBkg;
			this.changeSound = changeSound;

			this.arrowHandler = arrowHandler;

			this.moveSound = e.soundEffectCollection.get("sounds/soft_clinc.wav");
		}

		public virtual void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters){
			if(inputAdapters[0].isPressedUnrepeated(2)){
				this.moveSound.play(1, false);
				this.selected = 0;

				this.mainObjectBlue.animationRunnerVariables.setAnimation(0);
				this.mainObjectBlue.animationRunnerVariables.setAnimation(7);
			}
			if(inputAdapters[0].isPressedUnrepeated(3)){
				this.moveSound.play(1, false);
				this.selected = 1;
				this.mainObjectRed.animationRunnerVariables.setAnimation(3);
				this.mainObjectRed.animationRunnerVariables.setAnimation(6);
			}

			// Slot 0 holds the chosen ship, and slots 2 and 1 are given 1 and 0. init resets the
			// result, so each visit starts from empty slots before these adds.
			if(inputAdapters[0].isPressedUnrepeated(4)){
				this.result.add(0, this.selected);
				this.result.add(2, 1);
				this.result.add(1, 0);

				changeSound.play(1, false);
				stateManager.change(BeastSTG.STATE_MAP, this.result);
			}

			commonBackground.update(-0.5f);

			fireCounter++;

			// Only the selected ship fires, with main shot power 0, so every red lane uses bullet
			// power 0 and energy 50.
			if(this.selected == 0){
				if((fireCounter%5)==0){
					player.playerTypeBlue.fire(
						this.mainObjectBlue, 
						commonBackground.getPosition(),
						0, 
						player.getWingMates()
					);
				}
				this.move(this.mainObjectBlue, this.mainObjectRed);
			}
			else{
				if((fireCounter%5)==0){
					player.playerTypeRed.fire(
						this.mainObjectRed, 
						commonBackground.getPosition(),
						0, 
						player.getWingMates()
					);
				}
				this.move(this.mainObjectRed, this.mainObjectBlue);
			}

			this.arrowHandler.update();
		}
		/// <summary>
		/// Moves 2 units per frame until each ship reaches its place, changing the shadow offset by
		/// 0.5 per step. The red ship rising from 264 to 232 takes 16 frames, so its shadow grows
		/// from 4 to 12, matching the blue ship's starting shadow.
		/// </summary>
		private void move(GameObject up, GameObject down){
			if(up.position.y > this.highestY){
				up.position.y -= 2.0f;
				up.shadowX += 0.5f;
				up.shadowY += 0.5f;
			}
			if(down.position.y < (this.highestY+32)){
				down.position.y += 2.0f;
				down.shadowX -= 0.5f;
				down.shadowY -= 0.5f;
			}
		}

		public virtual void init(Engine engine, StateResult result){
			this.selected = 0;

			this.result.reset();
			
			engine.gameObjectManager.clearAll();
			engine.gameObjectManager.clearBulletPatterns();

			// The layer setting below is applied after the scene is loaded, since it changes that
			// scene's map.
			engine.loadAndShowScene("beastiary.s2d", this.gotkto);
			engine.getScene().getMap().layerProperties[3].positionMultiplicatorX = 1.0f;

			this.commonBackground.setAtMiddleBottom();

			// The one template is reconfigured between the two addObject calls, and it is left
			// holding the red ship's position and animation 3 afterwards.
			this.player.mainProps.position.x = BeastSTG.SCREEN_HALF_WIDTH - 32;
			this.player.mainProps.position.y = this.highestY;
			this.player.mainProps.animationRunnerVariables.animation = 0;
			this.mainObjectBlue = engine.gameObjectManager.addObject(2, player.mainProps, this.nullScript);
			this.mainObjectBlue.shadowX = 12;
			this.mainObjectBlue.shadowY = 12;

			this.player.mainProps.position.x = BeastSTG.SCREEN_HALF_WIDTH + 32;
			this.player.mainProps.position.y = this.highestY + 32;
			this.player.mainProps.animationRunnerVariables.animation = 3;
			this.mainObjectRed = engine.gameObjectManager.addObject(2, player.mainProps, this.nullScript);
			this.mainObjectRed.shadowX = 4;
			this.mainObjectRed.shadowY = 4;
		}

		public virtual void draw(Engine engine){
			int yy = 44;

			// The backing image moves 3 units left for each character of the title, so for the 13
			// characters of this title it sits 7 + 39 = 46 units left of the screen's center.
			this.hudBkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 7 - "Select Vessel".Length * 3, yy - 5, (float)(-this.hudBkg.getWidth() / 2), (float)(-this.hudBkg.getHeight() / 2), 0, 1, 1, 0.6f, 1, 1, 4.0f, 1, 1, 1, false);
			this.font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH-0, yy-0, "Select Vessel", 1, Font.RED, Font.WHITE, 1f, 2);
		
			// The name panel is 112 wide and starts 56 left of the center, so it is centered on
			// screen.
			this.bkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 56, 74, 112, 28, 0.8f);
	
			// Only the arrow pointing toward the other ship is drawn: right when blue is chosen
			// and left when red is chosen.
			if(this.selected == 0){
				this.font16.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH-0, 80, "Keshi Azure", 1, Font.BLUE, Font.YELLOW, 1f, 2);
				this.arrowHandler.drawRight(BeastSTG.SCREEN_HALF_WIDTH+68, 88);
			}
			if(this.selected == 1){
				this.font16.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH-0, 80, "Keshi Carmine", 1, Font.RED, Font.YELLOW, 1f, 2);
				this.arrowHandler.drawLeft(BeastSTG.SCREEN_HALF_WIDTH-68, 88);
			}
		}

		public virtual void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex){
		}

	}

}
