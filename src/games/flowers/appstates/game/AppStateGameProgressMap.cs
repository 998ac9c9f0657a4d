/*
 * Game state that shows the progress map for the stage about to be played. init reads the stage
 * and the strider value from the incoming result, loads the scene named after that stage and
 * starts the music. Each frame the confirm button plays a sound and moves to the playing state,
 * passing stage and strider on. draw centers the stage's name near the top, and done stops the
 * music. The game object event callbacks here take no action, and the ones that return a value
 * return false.
 */
namespace com.alrania.games.flowers.appstates.game
{
	using System;

	using com.alrania.engine;
	using com.alrania.engine.scene;
	using com.alrania.engine.util;
	using com.alrania.engine.font;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script;
	using com.alrania.engine.script.util;
	using com.alrania.engine.input;
	using com.alrania.engine.adapters;

	public class AppStateGameProgressMap : AppState
	{

		private Engine engine;

		private Font largeFont;
		private int stage;

		private V2 backgroundPosition = new V2();
		private AppStateResult result = new AppStateResult(2);

		/// <summary>
		/// Ten slots, of which only indices 0 to 7 are filled by the constructor.
		/// </summary>
		private String[] stageNames = new String[10];

		private SoundAdapter music;

		public AppStateGameProgressMap(Engine engine)
		{
			this.engine = engine;

			stageNames[0] = "{| The Laboratory I }~";
			stageNames[1] = "{| The Laboratory II }~";
			stageNames[2] = "{| The Forest }~";
			stageNames[3] = "{| The Lake }~";
			stageNames[4] = "{| The Pond }~";
			stageNames[5] = "{| The Greenhouse }~";
			stageNames[6] = "{| The Cliffs }~";
			stageNames[7] = "{| The Submarine }~";
			
			largeFont = engine.getFontCollection().getFont("font.png");

			// Default entries set once here; init overwrites both each time the state starts.
			result.put("stage", 0);
			result.put("strider", 0);

			music = engine.musicCollection.get("music/dangerous_kevin_macleod.mp3");
		}

		// initialize this state
		public virtual void init(Engine engine, AppStateResult result, AppStateManager parentStateManager)
		{
			engine.gameObjectManager.clearAll();

			// This local shadows the field of the same name until it is copied into the field
			// below.
			int stage = result.get("stage");

			// The scene file is chosen by stage number, so stage 2 loads progress_map_2.s2d.
			engine.loadAndShowScene("progress_map_" + stage + ".s2d", null);

			engine.getScene().getMap().standingLayer = 0;

			// The incoming values are copied into this state's own result, which is the one passed
			// to the playing state.
			this.result.set("stage", stage);
			this.result.set("strider", result.get("strider"));
			this.stage = stage;

			music.play(1, true);
		}

		// called each frame. this main function for this state
		public virtual bool frameUpdate(AppStateManager parentStateManager, Engine engine, WindowInputHelper[] inputAdapters)
		{
			if (inputAdapters[0].isPressedUnrepeated(4))
			{
				engine.soundEffectCollection.get("sounds/ping.wav").play(1, false);
				// The result passed on holds the stage and strider values set in init.
				parentStateManager.next("playing", 45, result);
			}

			return true;
		}

		// called by the engine whenever the engine
		// needs something to be drawn
		public virtual void draw()
		{
			// Half the text width is subtracted from 176 to center the name on that x; a name 100
			// wide is drawn from x 126.
			int textCenter = largeFont.getWidth(stageNames[stage]) / 2;

			largeFont.drawText(176 - textCenter, 16, stageNames[stage], 0);
		}

		///*
		//* gameobject event routines
		//*/
		public virtual bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
		{
			// Returns false for every created emitter.
			return false;
		}
		public virtual bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
		{
			// Returns false for every collision.
			return false;
		}

		public virtual void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
		{
		}

		public virtual void objectDead(GameObject go, Engine e)
		{
		}

		public virtual V2 getBackgroundPosition()
		{
			// Always the same instance, which nothing in this class changes.
			return backgroundPosition;
		}

		///*
		//* end gameobject event routines
		//*/

		public virtual void mainCharacterUpdate(AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine)
		{
		}
		///*
		//* cleanup code when a level is done
		//*/
		public virtual void done(Engine engine)
		{
			// Stops the music that init started.
			music.stop();
		}

		public virtual ColoredCharacterIntArray getTextFor(String text)
		{
			// Always returns null.
			return null;
		}
	}
}
