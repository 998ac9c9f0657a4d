/*
 * Runs one stage of play for the zombie game. init decodes the result handed over by the state
 * manager (stage, weapon, continue flag) and startStage loads the stage's scene and resets the
 * managers, player and music. Each update advances score and boss logic, then handles, in order, a
 * pending quit, the game-over countdown, pause, random zombie vocals and the end-of-stage check;
 * the first three return early. Leaving the state is always done through zombieStateManager.change
 * with a reset ZombieStateResult, after continue data has been saved where needed.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.input;
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.script;
using com.alrania.engine.obstacles;
using com.alrania.engine.audio;
using com.alrania.engine.scene;

namespace com.alrania.games.zombie.states
{
	public class ZombieStatePlaying : ZombieState
	{
        /// <summary>
        /// Keys and values used in ZombieStateResult; GAME_OVER and NEXT_STAGE are both 0, so state
        /// 0 and result key 0 share the same number.
        /// </summary>
        public const int GAME_OVER = 0;
		public const int NEXT_STAGE = 0;
		public const int WEAPON = 1;
		public const int CONTINUE = 2;
		
		
		private Player player;
		private ScoreDisplayManager scoreDisplayManager;
		private Font font;
		private Font font6x10;
		/// <summary>
		/// Frame countdown: doGameOver sets 360, draw shows the text while it is above 0, and
		/// update leaves the state when it reaches 0.
		/// </summary>
		private int gameOver;
		private CharacterIntArray gameOverText;
		private Zombie zombie;
		private ZSortStrategy zSort;
		private ZombieStateResult stageResult;
		private ZombieStateResult gameOverResult;
        private BossManager bossManager;
        private int shouldSoundCounter;

		private SoundAdapter[]  vocals = new SoundAdapter[6];		
		int stage;
		bool shouldQuitGame;
        public ZombieStatePlaying(Zombie zombie, BossManager bossManager, ScoreDisplayManager scoreDisplayManager, Player player, Engine engine, ZSortStrategy zSort) {
            this.player = player;
            this.scoreDisplayManager = scoreDisplayManager;
            this.zombie = zombie;
            this.bossManager = bossManager;
			stageResult = new ZombieStateResult(1);
			gameOverResult = new ZombieStateResult(1);
			
			vocals[0] = engine.soundEffectCollection.get("sounds/vocal_brains.wav");
			vocals[1] = engine.soundEffectCollection.get("sounds/vocal_feedme.wav");
			vocals[2] = engine.soundEffectCollection.get("sounds/vocal_growl.wav");
			vocals[3] = engine.soundEffectCollection.get("sounds/vocal_moan.wav");
			vocals[4] = engine.soundEffectCollection.get("sounds/vocal_moan2.wav");
			vocals[5] = engine.soundEffectCollection.get("sounds/vocal_feedme_hi.wav");

            this.font = engine.getFontCollection().getFont("font_dialog.png");
            this.font6x10 = engine.getFontCollection().getFont("font_6x10.png");
            this.gameOverText = new CharacterIntArray("Game Over");

			this.zSort = zSort;

            // Two rhomb obstacle shapes registered under "conc_v" and "conc_h", so scenes can look
            // them up by those names.
            RhombUnRotatedObstacle conc1 = new RhombUnRotatedObstacle();
            conc1.x0 = -10;
            conc1.y0 = 12;
            conc1.x1 = 8;
            conc1.y1 = 48;
            conc1.width = 40;
            RhombUnRotatedObstacle conc2 = new RhombUnRotatedObstacle();
            conc2.x0 = 0;
            conc2.y0 = 0;
            conc2.x1 = 8;
            conc2.y1 = 16;
            conc2.width = 72;

            engine.getObstacleCollection().add("conc_v", conc1);
            engine.getObstacleCollection().add("conc_h", conc2);

            
		}
		
		/// <summary>
		/// Stores the stage, coins and continue flag, refreshes the continue text and then saves,
		/// so the saved data includes the new values.
		/// </summary>
		private void setContinueDataAndSave(int stg) {
			zombie.getContinueData().stage = stg;
			zombie.getContinueData().hasContinue = true;
			zombie.getContinueData().coins = player.coins;
			zombie.getContinueData().setContinueText();
			zombie.saveProgress();
		}
		
		public void update(ZombieStateManager zombieStateManager, Engine engine, WindowInputHelper[] InputAdapters) {
			// update HighScores
			scoreDisplayManager.update();
            bossManager.update(this.zombie.getBackgroundPosition());
			
			// check escape
			if(shouldQuitGame) {
				engine.musicCollection.stopAll();
				
				gameOverResult.reset();
				gameOverResult.add(GAME_OVER,GAME_OVER);
				zombieStateManager.change(GAME_OVER, gameOverResult);
				return;
			}
			
			// check game over
			if(gameOver > 0) {
				gameOver--;
				if(gameOver == 0) {
					engine.musicCollection.stopAll();
					
					setContinueDataAndSave(stage);
						
					gameOverResult.reset();
					gameOverResult.add(GAME_OVER, 1);
					zombieStateManager.change(GAME_OVER, gameOverResult);
					return;
				}
			}
			// Button 6 of the first input opens the "pause" window and returns without running the
			// rest of the frame.
			if(InputAdapters[0].buttonUnrepeat[6]) {
				engine.windowCollection.clearStack();
				engine.windowCollection.showWindow("pause", true);
				zombie.setPaused(true);
				return;
			}

            shouldSoundCounter++;
            // Every 30 updates a random value scaled by 10 is truncated, and only a roll of 2
            // plays a vocal, and only while running object group 0 is not empty; the index is
            // scaled by 5, so this path uses the first five sounds.
            if(shouldSoundCounter % 30 == 0) {
                bool b = engine.gameObjectManager.getRunningObjects(0).notEmpty();
                int randomS = (int)(StaticHolder.math.random()*10);
                if(randomS == 2) {
                    if(b) {
                        int cc = (int)(StaticHolder.math.random()*5);
                        vocals[cc].play(1, false);
                    }
                }
            }
			
			// The stage ends when the player torso is at x 472 or more and the background has
			// scrolled to within 490 of its width, and then only once no group-0 objects remain
			// colliding with group 0.
			if(player.playerTorso.position.x >= 472 && zombie.getBackgroundPosition().x >= engine.getScene().getBackgroundSize().x - (490)) {
                if(!engine.gameObjectManager.getRunningObjects(0).notEmptyAndCollidesWith(0)) {
                    setContinueDataAndSave(stage + 1);
					zombie.getContinueData().hasContinue = true;
					player.setLastEnergy();
					
					// NEXT_STAGE is key 0, which init reads as the stage, so state 3 receives
					// stage+1.
					stageResult.reset();
					stageResult.add(NEXT_STAGE, stage+1);
					engine.musicCollection.stopAll();
					zombieStateManager.change(3, stageResult);
                }
            }
        }
		
		private void startStage(int stage, int weapon, int continueGame, Engine engine) {
			shouldQuitGame = false;
			
			// Stage 10 or -1 wraps to 0; a stage of 0 counts as a new game for player.init.
			if(stage == 10 || stage == -1) {
				stage = 0;
			}
			bool newGameCheck = (stage == 0);
			
			// if one should continue the game:
			if(continueGame == 1) {
				// A continue replaces the requested stage with the saved one, applies the same
				// wrap and is never treated as a new game.
				stage = zombie.getContinueData().stage;
				if(stage == 10 || stage == -1) {
					stage = 0;
				}
				newGameCheck = false;
			}
			scoreDisplayManager.clear();
			
			player.timeToMove = 120;
			gameOver = 0;
            if (zombie.test) {
                // The test flag loads a fixed test scene; otherwise the file name is built from
                // the number, so stage 2 loads "stage_2.s2d".
                engine.loadAndShowScene("enemy_test.s2d", new GameObjectInitsToKeepTrackOf(10));
            } else {
                engine.loadAndShowScene("stage_" + stage + ".s2d", new GameObjectInitsToKeepTrackOf(10));
            }
            engine.getScene().getMap().standingLayer = 0;
			engine.gameObjectManager.activateZSort(zSort);
            engine.getScene().getMap().activateZSort(zSort, 2);
            engine.getScene().getMap().setObstacleLayer(3);
			// Managers are cleared after the scene is loaded and z-sorting set up, and before the
			// player is inited.
			engine.gameObjectManager.clearAll();
			engine.particleEffectManager.clearAll();
			bossManager.clear();
			
			
			zombie.position.x = 0;
			player.init(weapon, newGameCheck, engine, engine.getGameObjectPropertiesCollection());
			if(continueGame == 1) {
				player.coins = zombie.getContinueData().coins;
			}
			engine.musicCollection.stopAll();
            
			// play music
			if(!zombie.test) {
                zombie.stage1Music.play(1, true);
            }

			// One scene update and one object-manager update run before the first frame, so
			// objects are placed before drawing.
			engine.getScene().update(engine.gameObjectManager, 1);
			engine.gameObjectManager.update(engine.getObstacleHandler(), zombie.getBackgroundPosition(), engine.getScene().getCameraSize()
                , engine.getScene().getClippingArea(), engine.getScene().getMap());	

			this.stage = stage;		
		}
		
		public void init(Engine engine, ZombieStateResult result) {
			// Key 0 is the stage, WEAPON (1) the weapon and CONTINUE (2) the continue flag, where
			// 1 means continue.
			startStage(result.get(0), result.get(WEAPON), result.get(CONTINUE), engine);
		}
		
		public void draw(Engine engine) {			
			player.drawHud(engine, font6x10, this.zombie.getBackgroundPosition());

            bossManager.draw();

			scoreDisplayManager.draw(font6x10);
			if(gameOver > 0) {
				font.drawAnchoredText(240, 135, this.gameOverText, 1, Font.RED, Font.WHITE, 1, 2);
			}
		}
		
		public void doGameOver() {
			// 360 updates of the countdown before leaving the state.
			gameOver = 360;	
		}
		
		public void vocalSound(int num, Engine engine) {
			vocals[num].play(1, false);
		}

        public void actionFired(ZombieStateManager stateManager, Engine engine, string action, string parameter, int controllerIndex) {
			// "continue" hides the pause window and resumes; "quit" does the same but also sets
			// shouldQuitGame for the next update.
			if("continue".Equals(parameter)) {
                zombie.setPaused(false);
                engine.windowCollection.showWindow("", false);
            }
			
			if("quit".Equals(parameter)) {
				shouldQuitGame = true;
				zombie.setPaused(false);
				engine.windowCollection.showWindow("", false);
			}
        }
	}
}
