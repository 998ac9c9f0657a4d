/*
 * Runs a game session as a parent state that holds a nested manager with a progress map and a
 * playing sub-state, starting on the map. Engine callbacks and drawing go to the current
 * sub-state, while this class adds the blinking score, lives and time display, counts play time
 * and keeps the hiscore entry in step with the florist's score. The nested manager reports back
 * through finished, which saves a reached hiscore and picks the next parent state.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.games.flowers.appstates.game;

namespace com.alrania.games.flowers.appstates
{
	public class AppStateGame : AppState, AppStateExitListener
	{
		private AppStateManager stateManager;
		
		private AppStateGameProgressMap progressMap;
		private AppStateGamePlaying playing;
		private Florist florist;
		private Font font;
		private AppStateResult gameInitResult = new AppStateResult(2);
		
		/// <summary>
		/// Frames spent in the playing sub-state before game over; the display reads it at 60 per
		/// second.
		/// </summary>
		private int timer;
		
		private CharacterIntArray score = new CharacterIntArray(26);
		private CharacterIntArray time = new CharacterIntArray(15);
		
		private AppStateManager parentStateManager;
		private int blinkTimer;
		private HiscoreEntry hiscore;
		private HiscoreEntry[] hiscoreList = new HiscoreEntry[1];
		private AppStateResult hiscoreResult = new AppStateResult(1);
		private int startStage;
		private CharacterIntArray tmp = new CharacterIntArray(2);

		private Engine engine;
		private string nextStage;
		public AppStateGame (Engine engine, Transition transition, Florist florist, AppStateGamePlaying playing, HiscoreEntry hiscore, string nextStage)
		{
			this.nextStage = nextStage;
			this.engine = engine;
			// Passing this as the exit listener routes the sub-states' results into finished.
			this.stateManager = new AppStateManager (3, engine, this);
			this.progressMap = new AppStateGameProgressMap (engine);
			this.playing = playing;
			this.stateManager.setTransition (transition);
			
			this.startStage = 0;
			
			gameInitResult.put ("stage",  this.startStage);
			gameInitResult.put ("strider", 0);
			hiscoreResult.put("hiscore", 0);
			
			this.stateManager.add ("progress_map", this.progressMap);
			this.stateManager.add ("playing", this.playing);
			
			this.stateManager.setState ("progress_map");
			
			this.score.setThousandSeparation (true);
			
			this.florist = florist;
			this.font = engine.getFontCollection ().getFont ("font.png");
			
			this.hiscore = hiscore;
			this.hiscoreList[0] = hiscore;
		}
		
		/// <summary>
		/// Copies the incoming strider value into the result given to the progress map and restarts
		/// the clock. startStage is 0 here, so clear runs instead of clearWithPower.
		/// </summary>
		public void init (Engine engine, AppStateResult result, AppStateManager parentStateManager)
		{
			this.parentStateManager = parentStateManager;
			
			hiscoreResult.set ("hiscore",  0);
			gameInitResult.set ("strider", result.get ("strider"));
			if (this.startStage != 0) {
				this.florist.clearWithPower ();
			} else {
				this.florist.clear ();
			}
			
			this.timer = 0;
			
			this.stateManager.setState ("progress_map");
			this.stateManager.getCurrentState ().init (engine, gameInitResult, this.stateManager);
		}
	
		public bool frameUpdate (AppStateManager parentStateManager, Engine engine, WindowInputHelper[] InputAdapters)
		{
			// The hiscore is raised live whenever the score reaches it, and its time is stored
			// only before game over.
			if (this.florist.getScore () >= this.hiscore.score) {
				this.hiscore.score = this.florist.getScore ();
				
				if (!this.florist.isGameOver()) {
					this.hiscore.time = this.timer;
				}
			}
			
			if (this.stateManager.getCurrentState () == this.playing && !this.florist.isGameOver ()) {
				this.timer++;
			}
			
			this.stateManager.update (engine);
			return this.stateManager.getCurrentState ().frameUpdate (this.stateManager, engine, InputAdapters);
		}
	
		public void draw ()
		{
			stateManager.getCurrentState().draw();
			
			int y = 34;
			int garageY = 38;
			
			blinkTimer += 4;
			
			// blinkTimer cycles every 150 draws. A remainder above 400 shows the time, above 200
			// the lives if any remain, and otherwise the score, which is red while it is at or
			// above the hiscore. The text is centred on x 176.
			if (blinkTimer % 600 > 400) {
				this.time.reset();
				this.time.add(this.hoursOf(this.timer));
				this.time.add(":");
				this.time.add(this.minutesOf(this.timer));
				this.time.add(":");
				this.time.add(this.secondsOf(this.timer));
				this.font.drawText(176-this.time.size()*this.font.characterWidth/2, y, this.time, 1);
			} else if (blinkTimer % 600 > 200 && this.florist.getLives () > 0) {
				this.florist.drawLives (garageY);
			} else {
				this.score.reset();
				this.score.add(this.florist.getScore());
				if (this.florist.getScore () >= this.hiscore.score) {
					this.font.drawText(176-this.score.size()*this.font.characterWidth/2, y, this.score, 1, Font.RED, Font.WHITE, 1.0f);
				} else {
					this.font.drawText(176-this.score.size()*this.font.characterWidth/2, y, this.score, 1);
				}
			}
			
			if (stateManager.getCurrentState () == progressMap) {
				this.score.reset();
				this.score.add("Hiscore: ");
				this.score.add(this.hiscore.score);
				this.font.drawText(176-this.score.size()*this.font.characterWidth/2, 168, this.score, 1, Font.RED, Font.WHITE, 1.0f);
			}
		}
		
		/// <summary>
		/// Example: 7384 frames is 123 seconds, which shows as "03". minutesOf gives 2 and hoursOf,
		/// which never wraps, gives 0. All three refill tmp, so each result must be used before the
		/// next call.
		/// </summary>
		private CharacterIntArray secondsOf(int time)
		{
			this.tmp.reset();
			int secs = (int)(time / 60) % 60;
			if (secs < 10) {
				tmp.add("0");
			}
			tmp.add(secs);
			return this.tmp;
		}
		
		private CharacterIntArray minutesOf(int time)
		{
			this.tmp.reset();
			int secs = (int)(time / 60 / 60) % 60;
			if (secs < 10) {
				tmp.add("0");
			}
			tmp.add(secs);
			return this.tmp;
		}
		
		private CharacterIntArray hoursOf(int time)
		{
			this.tmp.reset();
			int secs = (int)(time / 60 / 60 / 60);
			if (secs < 10) {
				tmp.add("0");
			}
			tmp.add(secs);
			return this.tmp;
		}
		
		/// <summary>
		/// The callbacks below pass straight to the current sub-state. mainCharacterUpdate hands
		/// over the nested manager, not the parent one.
		/// </summary>
		public bool emmiterCreated (int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
		{
			return stateManager.getCurrentState().emmiterCreated (objectType, gameObject, script, gameObjectManager, engine, createdBy);
		}
	
		public bool collisionOccured (GameObject gameObject1, GameObject gameObject2, Engine engine)
		{
			return stateManager.getCurrentState().collisionOccured (gameObject1, gameObject2, engine);
		}
	
		public void objectCreated (GameObject gameObject, GameObject createdBy, Engine engine)
		{
			stateManager.getCurrentState().objectCreated (gameObject, createdBy, engine);
		}
	
		public void objectDead (GameObject go, Engine e)
		{
			stateManager.getCurrentState().objectDead (go, e);
		}
	
		public V2 getBackgroundPosition ()
		{
			return stateManager.getCurrentState().getBackgroundPosition ();
		}
	
		public void mainCharacterUpdate (AppStateManager parentStateManager, int player, WindowInputHelper inputAdapter, Engine engine)
		{
			stateManager.getCurrentState().mainCharacterUpdate (stateManager, player, inputAdapter, engine);
		}
	
		public void done (Engine engine)
		{
			this.stateManager.getCurrentState().done (engine);
			this.florist.clear();
			
			engine.musicCollection.stopAll();
		}
		
		/// <summary>
		/// Equal scores mean this run set the hiscore, so the entry is tagged, saved and flagged.
		/// Game over goes to title after a hiscore and otherwise to nextStage with the sub-state's
		/// own result. A result with no recognised key set to 1 starts no transition.
		/// </summary>
		public void finished (AppStateResult result) 
		{
			this.stateManager.getCurrentState().done (this.engine);
			
			bool highScoreReached = false;
			if (this.hiscore.score == this.florist.getScore ()) {
				this.hiscoreResult.set ("hiscore", 1);

				this.hiscore.tag = StaticHolder.resources.getUsername(0);
				StaticHolder.resources.saveHiscores(this.hiscoreList, "flowers");
				highScoreReached = true;
			}
			
			if (result.get ("game_over") == 1) {
				if (highScoreReached) {
					this.parentStateManager.next ("title", 30, this.hiscoreResult);
				} else {
					this.parentStateManager.next (this.nextStage, 30, result);
				}
			} else if (result.get ("good_ending_1") == 1) {
				this.parentStateManager.next ("good_ending_1", 30, this.hiscoreResult);
			} else if (result.get ("bad_ending") == 1) {
				this.parentStateManager.next ("bad_ending", 30, this.hiscoreResult);
			}
		}
		
		public ColoredCharacterIntArray getTextFor (string text) {
			return stateManager.getCurrentState ().getTextFor (text);
		}
		
		/// <summary>
		/// Returns to title with a transition value of 10 instead of the 30 used in finished.
		/// </summary>
		public void exitGame ()
		{
			this.engine.windowCollection.showWindow ("", false);
			this.parentStateManager.next ("title", 10, this.hiscoreResult);
		}
	}
}
