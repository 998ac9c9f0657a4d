/*
 * Runs the in-stage state for the game, driving counters held on the shared game object one frame
 * at a time. Each frame it counts down game over back to the title, ends the stage intro so the
 * screen starts moving, and advances the background while no window is shown. After the boss dies
 * it spawns random explosions, then starts an end-of-stage bonus tally that later starts a fade
 * transition. When the fade finishes, transitionInDone starts the next stage and its music. draw
 * shows the HUD and reveals the bonus lines one by one, adding each to the score as it appears.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.transitions;
using com.alrania.engine.util;

namespace com.alrania.games.feathered
{
/**
 * PlayingState.
 */
public class PlayingState : State, TransitionListener
{
	private FeatheredOrbs fo;
	private int endOfStageBonusCounter;
	/// <summary>
	/// Length of the bonus tally in frames: eight seconds.
	/// </summary>
	private int endOfStageBonusCounterStart = 8 * FeatheredOrbs.FPS;
	private string endOfStageBonus_timeText = "Boss Destruction";
	private CharacterIntArray endOfStageBonus_time = new CharacterIntArray(20, true);
	private int endOfStageBonus_timeInt;
	private string endOfStageBonus_bombText = "Bombs";
	private CharacterIntArray endOfStageBonus_bomb = new CharacterIntArray(20, true);
	private int endOfStageBonus_bombInt;
	private string endOfStageBonus_liveText = "Lives";
	private CharacterIntArray endOfStageBonus_live = new CharacterIntArray(20, true);
	private int endOfStageBonus_liveInt;
	private string endOfStageBonus_secretText = "Seed of Life";
	private CharacterIntArray endOfStageBonus_secret = new CharacterIntArray(20, true);
	private int endOfStageBonus_secretInt;
	private string endOfStageBonus_totalText = "Bonus Total";
	private CharacterIntArray endOfStageBonus_total = new CharacterIntArray(20, true);
	private SoundAdapter bonusCount;

	public PlayingState(FeatheredOrbs fo, SoundAdapter bonusCount)
	{
		this.fo = fo;
		this.bonusCount = bonusCount;
	}

	public void frameUpdate(Engine engine, WindowInputHelper[] inputAdapters)
	{
		// When the game-over countdown reaches zero, the next state is set to the title state
		// once.
		if (this.fo.gameOverCounter > 0)
		{
			this.fo.gameOverCounter--;

			if (this.fo.gameOverCounter == 0)
			{
				this.fo.nextState = this.fo.titleState;
			}
		}

		// The screen only starts scrolling when the intro countdown hits zero.
		if (this.fo.stageIntro > 0)
		{
			this.fo.stageIntro--;

			if (this.fo.stageIntro == 0)
			{
				this.fo.screenIsMoving = true;
			}
		}

		// bkgPosFakeX advances whenever no window is shown, but the real background x only while
		// the screen is moving.
		if (!engine.windowCollection.isWindowShown())
		{
			this.fo.bkgPosFakeX++;

			if (this.fo.screenIsMoving)
			{
				this.fo.backgroundPosition.x++;
			}
		}

		// This else-if chain makes the boss death sequence, the bonus tally and the boss timer
		// exclusive, so the boss timer stops counting while the other two run and its value is
		// frozen for the bonus.
		if (this.fo.bossDeadCounter > 0)
		{
			this.fo.bossDeadCounter--;

			if (this.fo.bossDeadCounter == 0)
			{
				// The bonus values are computed once, on the frame the boss death countdown ends.
				this.endOfStageBonusCounter = this.endOfStageBonusCounterStart;
				this.createEndOfStageBonusStrings();
			}
			else if (this.fo.bossDeadCounter % 8 == 0 && this.fo.bossDeadCounter > 2 * FeatheredOrbs.FPS)
			{
				// Explosion x falls between 80 and 272 and y between 50 and 142 on screen, offset
				// by the background position.
				this.fo.expl.position.x = 80 + (float)StaticHolder.math.random() * 192 + this.fo.backgroundPosition.x;
				this.fo.expl.position.y = 50 + (float)StaticHolder.math.random() * 92 + this.fo.backgroundPosition.y;

				engine.gameObjectManager.addObject(4, this.fo.expl, this.fo.script);
			}
		}
		else if (this.endOfStageBonusCounter > 0)
		{
			this.endOfStageBonusCounter--;

			if (this.endOfStageBonusCounter == 0)
			{
				// When the tally ends, a one-second fade starts with this state as listener, so
				// transitionInDone is called next.
				engine.transitionManager.startTransition(this.fo.fadeToBlackTransition, FeatheredOrbs.FPS, this);
			}
		}
		else if (this.fo.bossTimer > 0)
		{
			this.fo.bossTimer--;
		}
	}

	/// <summary>
	/// Builds each bonus value and its text. Example: boss timer 600, 2 bombs, 3 lives, no secret
	/// gives 600000 + 300000 + 1500000 + 0 = 2400000 total.
	/// </summary>
	private void createEndOfStageBonusStrings()
	{
		this.endOfStageBonus_timeInt = this.fo.bossTimer * 1000;
		this.endOfStageBonus_time.reset();
		this.endOfStageBonus_time.add(this.endOfStageBonus_timeInt);

		int bonusTotal =  this.endOfStageBonus_timeInt;

		this.endOfStageBonus_bombInt = this.fo.player.getNumberOfBombs() * 150000;

		this.endOfStageBonus_bomb.reset();
		this.endOfStageBonus_bomb.add(this.endOfStageBonus_bombInt);

		bonusTotal += this.endOfStageBonus_bombInt;

		this.endOfStageBonus_liveInt = (int)this.fo.player.getNumberOfLives() * 500000;

		this.endOfStageBonus_live.reset();
		this.endOfStageBonus_live.add(this.endOfStageBonus_liveInt);

		bonusTotal += this.endOfStageBonus_liveInt;

		this.endOfStageBonus_secretInt = this.fo.secretDead ? 1000000 : 0;

		this.endOfStageBonus_secret.reset();
		this.endOfStageBonus_secret.add(this.endOfStageBonus_secretInt);

		bonusTotal += this.endOfStageBonus_secretInt;

		this.endOfStageBonus_total.reset();
		this.endOfStageBonus_total.add(bonusTotal);
	}

	public void init(Engine engine)
	{
		// The last argument is false here and true when a fade completes; otherwise both paths
		// start the stage and its looping music the same way.
		this.fo.startStage(engine, this.fo.nextStageConfig.stage, false);
		engine.musicCollection.stopAll();
		this.fo.nextStageConfig.music.play(0, true);
	}

	public void transitionInDone(Transition transition, Engine engine)
	{
		this.fo.startStage(engine, this.fo.nextStageConfig.stage, true);
		engine.musicCollection.stopAll();
		this.fo.nextStageConfig.music.play(0, true);
	}

	public void draw(Engine engine)
	{
		Font font = engine.getFontCollection().getFont("font.png");
		Font font1616 = engine.getFontCollection().getFont("font1616.png");

		font.drawText(8, 8, this.fo.player.getScoreHud(), 1);
		font1616.drawText(8, 20, this.fo.player.getLivesHud(), 2);
		font1616.drawText(8, 168, this.fo.player.getBombsHud(), 2);

		// End of Level bonus
		if (this.endOfStageBonusCounter > 0)
		{
			// Frames elapsed since the tally started; each bonus line appears once this passes its
			// threshold (30, 90, 150, 210 and 270 frames).
			int time = this.endOfStageBonusCounterStart - this.endOfStageBonusCounter;

			int currentY = 16;

			this.drawBonusPair(currentY, font, font1616, this.endOfStageBonus_timeText, this.endOfStageBonus_time, this.endOfStageBonus_timeInt, time, 30);

			currentY += 32;

			this.drawBonusPair(currentY, font, font1616, this.endOfStageBonus_bombText, this.endOfStageBonus_bomb, this.endOfStageBonus_bombInt, time, 90);

			currentY += 32;

			this.drawBonusPair(currentY, font, font1616, this.endOfStageBonus_liveText, this.endOfStageBonus_live, this.endOfStageBonus_liveInt, time, 150);

			currentY += 32;

			this.drawBonusPair(currentY, font, font1616, this.endOfStageBonus_secretText, this.endOfStageBonus_secret, this.endOfStageBonus_secretInt, time, 210);

			currentY += 32;

			// The total line passes 0 points, because each part was already added to the score
			// when its own line appeared.
			this.drawBonusPair(currentY, font, font1616, this.endOfStageBonus_totalText, this.endOfStageBonus_total, 0, time, 270);
		}
	}

	private void drawBonusPair(int y, Font f, Font f1616, string text, CharacterIntArray points, int pointsInt, int time, int timeOver)
	{
		// The equality test adds the points and plays the sound on one frame only, so each line is
		// scored once; because this runs from draw, scoring depends on draw seeing that frame.
		if (time == timeOver)
		{
			fo.player.addScore(pointsInt);
			this.bonusCount.play(0, false);
		}

		if (time > timeOver)
		{
			// Label and value are centered on x = 176, the value placed just under the label.
			int x = 176 - f.getWidth(text) / 2;
			f.drawText(x, y, text, 2);

			x = 176 - f1616.getWidth(points) / 2;
			f1616.drawText(x, y + f.characterHeight + 2, points, 2);
		}
	}

	public bool shouldRunShowingWindow()
	{
		return false;
	}
}
}
