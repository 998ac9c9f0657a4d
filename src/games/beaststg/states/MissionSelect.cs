/*
 * Game state in which the player picks a mission from a grid drawn by the mission manager. Up and
 * down move the selection by 4 and left and right move it by 1, and each move wraps around the
 * number of missions and plays a sound. Confirming marks the selected mission active and changes
 * to the playing state, passing on the result this state received. init copies the incoming
 * result, hands its entry 1 to the mission manager as the running stage, resets the selection and
 * loads the scene.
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
	using com.alrania.games.beaststg.missions;
	
	
	public class MissionSelect : State
	{
		/// <summary>
		/// Five-slot result filled from the incoming result in init and handed on when the playing
		/// state starts.
		/// </summary>
		private StateResult result = new StateResult(5);
		
		private CommonBackground commonBackground;

		private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);

		private Font font;
		private Font font16;

		private int selected;

		private NinePatchBackground selectBkg;

		private SoundAdapter changeSound;
		private SoundAdapter moveSound;

		private MissionManager missionManager;

		/// <summary>
		/// Horizontal offset passed to the mission manager each time it draws.
		/// </summary>
		private int dx;

		public MissionSelect(	int dx,
								SoundAdapter changeSound,
								Engine e,
								Font font, 
								Font font16,
							   MissionManager missionManager,
							   CommonBackground commonBackground){
			this.dx = dx;

			this.changeSound = changeSound;

			this.font = font;
			this.font16 = font16;
			this.missionManager = missionManager;
			this.commonBackground = commonBackground;
			this.moveSound = e.soundEffectCollection.get("sounds/soft_clinc.wav");
		}

		public virtual void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters){
			// Confirm is checked before the move buttons, so the mission made active is the one
			// selected before any move pressed in the same frame.
			if(inputAdapters[0].isPressedUnrepeated(4)){
				this.changeSound.play(1, false);
				
				this.missionManager.setActive(this.selected);

				stateManager.change(BeastSTG.STATE_PLAYING, this.result);
			}

			if(inputAdapters[0].isPressedUnrepeated(0)){
				this.moveSound.play(1, false);
				// Moving back past the start wraps by adding the mission count; with 10 missions,
				// selection 1 becomes -3 and then 7.
				this.selected-=4;
				
				if(this.selected < 0)
					this.selected += this.missionManager.getNumberOfMissions();
			}
			if(inputAdapters[0].isPressedUnrepeated(1)){
				this.moveSound.play(1, false);
				this.selected+=4;
				// The modulo wraps forward moves; with 10 missions, selection 8 plus 4 is 12,
				// which becomes 2.
				this.selected %= this.missionManager.getNumberOfMissions();
			}
			if(inputAdapters[0].isPressedUnrepeated(2)){
				this.moveSound.play(1, false);
				this.selected--;

				if(this.selected < 0)
					this.selected += this.missionManager.getNumberOfMissions();
			}
			if(inputAdapters[0].isPressedUnrepeated(3)){
				this.moveSound.play(1, false);
				this.selected++;

				this.selected %= this.missionManager.getNumberOfMissions();
			}

			// The mission manager and the background scroll are updated every frame, whatever
			// input arrived.
			this.missionManager.update();

			this.commonBackground.update(-0.5f);
		}
		public virtual void init(Engine engine, StateResult result){

			// The incoming values are copied into this state's own result, so it can be passed on
			// later when the player confirms.
			this.result.set(result);
			
			this.selected = 0;

			this.missionManager.setCurrentRunningStage(result.get(1));

			// Game objects and bullet patterns are cleared before the scene is loaded, so nothing
			// from the previous state carries over.
			engine.gameObjectManager.clearAll();
			engine.gameObjectManager.clearBulletPatterns();
			engine.loadAndShowScene("ship_select.s2d", this.gotkto);
			this.commonBackground.setAtMiddleBottom();
		}

		public virtual void draw(Engine engine){
			// The current selection is passed in, so the manager draws the grid with that mission
			// picked.
			this.missionManager.draw(this.dx, 0, this.font, this.font16, this.selected);
		}

		public virtual void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex){
		}
	}

}
