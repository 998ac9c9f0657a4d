/*
 * Generates the scrolling platforms. The constructor builds three StageLooks sets from combos and
 * offsets: one for stage start and clear, one outdoor and one castle. update adds a platform each
 * time the background x reaches a new multiple of 480. Each platform is placed 880 ahead of that
 * x, at a height from the current looks' getNextY clamped to 160–420, with a special picked at
 * random from the stage's table. After setStageClear, the next two slots get start-and-clear
 * pieces at height 400 instead. init is needed before update because only it, through
 * setCurrentStage, fills the special table.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

using com.alrania.games.knightslash.stages;
namespace com.alrania.games.knightslash
{
	public class Platforms
	{

		public const int OUTSIDE = 0;
		public const int CASTLE = 1;
		/// <summary>
		/// Ten slots, but only indices 0 (OUTSIDE) and 1 (CASTLE) are filled.
		/// </summary>
		private StageLooks[] stageLooks = new StageLooks[10];
		private StageLooks currentStageLooks;
		private float lastPosY;

		private StageLooks stoneAndOutsideStage;
		private StageLooks castleStage;

		private PlatformSpecial random;
		private PlatformSpecial emptySpecial;
		private PlatformSpecial[] randomPlatformSpecialTab;
		private int stageClear;
		private StageLooks stageStartAndClearLooks;
		private float lastX;
		private Script platformScriptUp;
		private Script platformScriptDown;

		public Platforms(Engine engine,PlatformSpecial emptySpecial)
		{
			this.platformScriptUp = engine.getScriptCollection().get("platform_up.txt");
			this.platformScriptDown = engine.getScriptCollection().get("platform_down.txt");
			this.emptySpecial = emptySpecial;
			Image2D bkgImage = engine.imageCollection.getImage("bkg_fade.png");

			stageStartAndClearLooks = new StageLooks(engine.imageCollection.getImage("bkg_castle_half.png"),
			bkgImage, engine, true);
			stageStartAndClearLooks.addCombo(3, 4, 6,0);
			stageStartAndClearLooks.addCombo(3, 6, 4,0);

			stoneAndOutsideStage = new StageLooks(engine.imageCollection.getImage("bkg.png"), bkgImage, engine,false);
			stoneAndOutsideStage.addCombo(0, 5, 1,1);
			stoneAndOutsideStage.addCombo(0, 5, 8,2);

			stoneAndOutsideStage.addCombo(1, 5, 0,2);
			stoneAndOutsideStage.setOffset(0f, 40f, 40f);
			stoneAndOutsideStage.addCombo(5, 1, 5,2);


			stoneAndOutsideStage.addCombo(5, 7, 1,1);


			stoneAndOutsideStage.addCombo(7, 7, 7,1);
			stoneAndOutsideStage.addCombo(7, 7, 7,1);
			stoneAndOutsideStage.setOffset(0f, -40f, 0f);
			stoneAndOutsideStage.addCombo(7, 7, 7,1);
			stoneAndOutsideStage.setOffset(0f, -40f, -40f);
			stoneAndOutsideStage.addCombo(5, 8, 1,2);
			stoneAndOutsideStage.addCombo(5, 10, 11,2);

			stoneAndOutsideStage.setAsIntroStage();

			castleStage = new StageLooks(engine.imageCollection.getImage("bkg_castle_half.png"), bkgImage, engine,true);
			castleStage.addCombo(2, 4, 3,1);
			castleStage.addCombo(3, 4, 2,2);
			castleStage.addCombo(2, 4, 2,1);
			castleStage.addCombo(3, 4, 2,2);
			castleStage.setOffset(0f, 40f, 0f);
			castleStage.addCombo(4, 2, 4,2);
			castleStage.setOffset(0f, 20f, 40f);
			castleStage.addCombo(7, 7, 7,2);
			castleStage.addCombo(7, 7, 7,1);
			castleStage.setOffset(0f, -40f, -40f);
			castleStage.addCombo(7, 9, 7,0);
			castleStage.setScript(1, platformScriptUp);

			castleStage.addCombo(9, 9, 9,1);
			castleStage.setScript(0, platformScriptDown);
			castleStage.setScript(1, platformScriptUp);
			castleStage.setScript(2, platformScriptDown);


			stageLooks[0] = this.stoneAndOutsideStage;
			stageLooks[1] = this.castleStage;

			setCurrentStageLooks(0);

		}

		public void setCurrentStageLooks(int currentStage)
		{
			currentStageLooks = stageLooks[currentStage];
			currentStageLooks.init();
		}

		public void setCurrentStage(Stage stage)
		{
			randomPlatformSpecialTab = stage.getPlatformSpecialTab();
		}


		public void update(V2 backgroundPosition)
		{
			// lastX stops a background that rests on the same multiple from adding twice. At x 960
			// one platform is added, and later frames still at 960 add nothing.
			if (backgroundPosition.x % 480 == 0 && lastX != backgroundPosition.x)
			{
				lastX = backgroundPosition.x;

				if (stageClear > 0)
				{
					stageClear--;
					// Example: at x 960 the clear piece is placed at 1840, the screen width 800
					// plus 80 ahead.
					stageStartAndClearLooks.add(0, (int)(backgroundPosition.x + 800 + 80), 400, emptySpecial,false);
					return;
				}

				int y = currentStageLooks.getNextY(lastPosY);
				if (y > 420)
				{
					y = 420;
				}
				if (y < 160)
				{
					y = 160;
				}
				// The random fraction is scaled by the table length and truncated to an index.
				int randomSpecial = (int)(StaticHolder.math.random() * (randomPlatformSpecialTab.Length));

				random = randomPlatformSpecialTab[randomSpecial];
				// The returned y is kept in lastPosY and becomes the input to the next getNextY,
				// so each height follows from the previous one.
				lastPosY = currentStageLooks.add((int)(backgroundPosition.x + 800 + 80), y, random,true);
			}
		}

		public void draw(V2 backgroundPosition)
		{
			currentStageLooks.draw(backgroundPosition);
		}

		public void init(int currentStageLooks, Stage stage)
		{
			// -1 ensures that a background at x 0 counts as a new multiple on the first update.
			this.lastX = -1;
			setCurrentStageLooks(currentStageLooks);
			this.setCurrentStage(stage);
			// Outdoors, the current looks get pieces 0 and 9 at x -80 and 400. For the castle,
			// start-and-clear piece 1 goes at -80 and current piece 0 at 400.
			if(currentStageLooks == OUTSIDE){
				int buildingPlacementX = -80;
				this.currentStageLooks.add(0,buildingPlacementX, 400, emptySpecial,false);
				buildingPlacementX += 480;
				this.currentStageLooks.add(9,buildingPlacementX, 400, emptySpecial,false);
			}else{
				int buildingPlacementX = -80;
				stageStartAndClearLooks.add(1,buildingPlacementX, 400, emptySpecial,false);
				buildingPlacementX += 480;
				this.currentStageLooks.add(0,buildingPlacementX, 400, emptySpecial,false);
			}
			lastPosY = 400;
			stageClear = 0;

		}

		public int setStageClear(V2 backgroundPosition)
		{
			stageClear = 2;
			// Returns the distance to the next 480 boundary. At x 1000, 1000 % 480 is 40, so it
			// returns 440.
			return 480 - (int)(backgroundPosition.x % 480);

		}


	}

}
