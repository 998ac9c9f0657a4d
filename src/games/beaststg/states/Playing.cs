/*
 * Runs the in-stage gameplay state. It loads a stage scene, scrolls the background, passes input
 * to the player and reacts to engine callbacks for object creation, collision, death and bullet
 * emission. Enemy deaths spawn explosions, debris, craters and pickups from shared template
 * objects, which are repositioned before each addObject call. When a boss appears, objectCreated
 * stores it; draw turns its energy into a dot meter and, when a dot is lost, arms a timer that
 * update then uses to turn bullets into pearls. A boss death starts a countdown, after which
 * update packs player and mission totals into a StateResult for the bonus count state. A player
 * death or a quit starts a shorter countdown back to the title.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.statehandling;
using com.alrania.engine.util;
using com.alrania.games.beaststg.beastiary;
using com.alrania.games.beaststg.missions;
using com.alrania.games.beaststg.wingmates;
namespace com.alrania.games.beaststg.states
{
    using com.alrania.games.beaststg.music;
    using com.alrania.games.beaststg.states.queen;
    using System;

    public class Playing : State
    {
        /// <summary>
        /// Number of update ticks between the boss's death and the switch to the bonus count state.
        /// </summary>
        private const int STAGE_OVER_TIME_START = 240;
        /// <summary>
        /// Number of update ticks after init before backgroundPosition.y starts to change.
        /// </summary>
        private const int TIME_BEFORE_SCROLL_STARTS = 120;
        /// <summary>
        /// Length of the boss-hit sequence in update ticks. The tick that sees this exact value
        /// starts the hit script and converts bullets; the remaining 59 ticks each call smartBomb.
        /// </summary>
        private const int MAX_BOSS_HIT_TIME = 60;
        /// <summary>
        /// Dots in the boss energy meter for each stage, indexed by currentStage, so it covers
        /// stages 0 to 6.
        /// </summary>
        private readonly int[] bossEnergyDotTab = new int[7];
        private readonly GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);

        /// <summary>
        /// Ten slots, one for each key 0 to 9 written when the stage ends. init reads keys 0 to 3
        /// from its incoming result using the same layout.
        /// </summary>
        private readonly StateResult stageResult = new StateResult(10);
        /// <summary>
        /// Indexed by currentStage in init; seven entries for stages 0 to 6.
        /// </summary>
        private readonly string[] stageFilenames = new String[7];
        private readonly V2 tmpV2 = new V2();
        /// <summary>
        /// Single template for every pickup and pearl. Each spawner overwrites position, z and
        /// usually extraInteger before calling addObject, so any field a caller relies on must be
        /// set on every call.
        /// </summary>
        private readonly GameObject pickups = new GameObject();
        /// <summary>
        /// Default-constructed script, handed to addObject for explosions, craters and several
        /// pearl pickups.
        /// </summary>
        private readonly Script nullScript = new Script();
        /// <summary>
        /// Twenty slots, of which the constructor fills indices 0 to 9; fireBulletPattern indexes
        /// the array directly with the caller's number.
        /// </summary>
        private readonly BulletPatternSequence[] bulletPatternSequences = new BulletPatternSequence[20];

        /// <summary>
        /// World-space offset of the visible screen. The same instance is given to the player and
        /// to WingMates, and the class adds it to screen coordinates to get world coordinates.
        /// </summary>
        public readonly V2 backgroundPosition = new V2();
        /// <summary>
        /// Scratch vector reused by the explosion and debris spawners for each random offset.
        /// </summary>
        private readonly V2 tmpPos = new V2();
        private readonly V2 tmpV = new V2();

        /// <summary>
        /// Returned for every bullet type by getBulletPatternScript.
        /// </summary>
        private readonly Script patternType0InitScript = new Script();
        /// <summary>
        /// Single bullet template returned by getBulletPatternGameObject, reconfigured on each
        /// call.
        /// </summary>
        private readonly GameObject patternType0Init = new GameObject();

        /// <summary>
        /// Looks up every script, template, sound and pattern sequence by name once, so the
        /// gameplay callbacks only reuse them. The player and WingMates get the same
        /// backgroundPosition instance, so changes made to it in update are visible to them as
        /// well.
        /// </summary>
        public Playing(Engine engine, BeastSTG beast, SingleVoicePlayer singleVoicePlayer, GameObjectPropertiesCollection gameObjectPropertiesCollection, 
            Font font, Player player, LayerList shadowLayers, MissionManager missionManager, BeastiaryManager beastiary, LayerList shadowLayers2, MusicHandler musicHandler)
        {
            this.beast = beast;
            this.beastiary = beastiary;
            this.engine = engine;
            this.font = font;
            this.missionManager = missionManager;
            this.shadowLayers = shadowLayers;
            this.singleVoicePlayer = singleVoicePlayer;
            
            player.setBackgroundPosition(backgroundPosition);
            queenBirthHandler = new QueenBirthHandler(engine);
      
            // The index is currentStage. Entries 1 and 2 load stage_2 and stage_1 respectively, so
            // for those two stages the file number differs from the index.
            stageFilenames[0] = "stage_0.s2d";
            stageFilenames[1] = "stage_2.s2d";
            stageFilenames[2] = "stage_1.s2d";
            stageFilenames[3] = "stage_3.s2d";
            stageFilenames[4] = "stage_4.s2d";
            stageFilenames[5] = "stage_5.s2d";
            stageFilenames[6] = "stage_6.s2d";
     
		    // Example: stage 1 shows a 3-dot meter, stage 3 a 5-dot meter, and the others 4 dots.
		    bossEnergyDotTab[0] = 4;
		    bossEnergyDotTab[1] = 3;
		    bossEnergyDotTab[2] = 4;
		    bossEnergyDotTab[3] = 5;
		    bossEnergyDotTab[4] = 4;
		    bossEnergyDotTab[5] = 4;
		    bossEnergyDotTab[6] = 4;
		    wingmates = new WingMates(engine, player, backgroundPosition, shadowLayers);
		    player.setWingMates(wingmates);

            pickupScript = engine.getScriptCollection().get("power_pickup.txt");
            bigPearlPickupScript = engine.getScriptCollection().get("pearl_big_pickup.txt");
            pickupScriptPowerFull = engine.getScriptCollection().get("power_pickup_full.txt");
            fallingPearlPickupScript = engine.getScriptCollection().get("pickup_falling.txt");
            this.player = player;

            boss3Script2 = engine.getScriptCollection().get("boss_3_move.txt");
            boss4Script2 = engine.getScriptCollection().get("boss_4_move.txt");
            boss5Script2 = engine.getScriptCollection().get("boss_5_move.txt");
            bossHitScript = engine.getScriptCollection().get("boss_hit.txt");

            bulletPatternInitVariables = new BulletPatternInitVariables();
            patternType0Init.setProperties(gameObjectPropertiesCollection.get("enebul_0.g2d"));

            bulletPatternSequences[0] = engine.getBulletPatternSequenceCollection().get("medium_1.b2s");
            bulletPatternSequences[1] = engine.getBulletPatternSequenceCollection().get("medium_2.b2s");
            bulletPatternSequences[2] = engine.getBulletPatternSequenceCollection().get("sneaker.b2s");
            bulletPatternSequences[3] = engine.getBulletPatternSequenceCollection().get("medium_3.b2s");
            bulletPatternSequences[4] = engine.getBulletPatternSequenceCollection().get("big_beetle.b2s");
            bulletPatternSequences[5] = engine.getBulletPatternSequenceCollection().get("shell.b2s");
            bulletPatternSequences[6] = engine.getBulletPatternSequenceCollection().get("wing.b2s");
            bulletPatternSequences[7] = engine.getBulletPatternSequenceCollection().get("psyg.b2s");
            bulletPatternSequences[8] = engine.getBulletPatternSequenceCollection().get("water_hazard.b2s");
            bulletPatternSequences[9] = engine.getBulletPatternSequenceCollection().get("boss_3.b2s");
            debrisScript = engine.getScriptCollection().get("debris.txt");

            debrisInit = new GameObject();
            debrisInit.setProperties(gameObjectPropertiesCollection.get("debris.g2d"));

            explosionLargeInit = new GameObject();
            explosionLargeInit.setProperties(gameObjectPropertiesCollection.get("expl_large.g2d"));

            explosionBossInit = new GameObject();
            explosionBossInit.setProperties(gameObjectPropertiesCollection.get("expl_boss.g2d"));

            // Crater templates get a clip padding of half their size: 20 for 40x40 and 32 for
            // 64x64.
            crater40x40Init = new GameObject();
            crater40x40Init.setProperties(gameObjectPropertiesCollection.get("crater_40x40.g2d"));
            crater40x40Init.autoClipPadding = 20;

            crater64x64Init = new GameObject();
            crater64x64Init.setProperties(gameObjectPropertiesCollection.get("crater_64x64.g2d"));
            crater64x64Init.autoClipPadding = 32;

            pickups.setProperties(gameObjectPropertiesCollection.get("pickups.g2d"));

            beastExpl = engine.soundEffectCollection.get("sounds/beast_expl.wav");
            beastExpl2 = engine.soundEffectCollection.get("sounds/beast_expl_2.wav");
            beastHit = engine.soundEffectCollection.get("sounds/beast_hit.wav");
            bossHit = engine.soundEffectCollection.get("sounds/godzilla.wav");
		    argh = engine.soundEffectCollection.get("sounds/argh.wav");
		    // add returns an int handle, which objectDead later passes to singleVoicePlayer.play
		    // when a cage is destroyed.
		    wingmateVoiceThankYou = singleVoicePlayer.add(engine.soundEffectCollection.get("sounds/thank_you.wav"));
		
		    this.musicHandler = musicHandler;
            bossMeterImage = engine.imageCollection.getImage("unsourced/white32x32.png");
        }

        /// <summary>
        /// Advances the per-tick timers in a fixed order. The game-over countdown runs first, so a
        /// quit reaches the title even while pause is set; then the method stops if paused; then
        /// come the boss-hit sequence, the helpers, the hit-sound throttle, scrolling and the
        /// stage-over countdown.
        /// </summary>
        public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
        {
            // Set to 180 after a fatal death and to 30 after quit. Only the tick that brings it to
            // 0 switches to the title.
            if (gameOver > 0)
            {
                gameOver--;

                if (gameOver == 0)
                {
                    stateManager.change(BeastSTG.STATE_TITLE, null);
                    return;
                }
            }

            if (pause)
                return;

            // draw arms this timer when the boss loses a dot. On the first tick, the boss's third
            // script slot starts the hit script and every active object in running group 1 becomes
            // a pearl. Each of the following ticks calls smartBomb with group 1 until the timer
            // runs out.
            if (bossGotHitTimer > 0)
            {
                if (bossGotHitTimer == MAX_BOSS_HIT_TIME)
                {
                    bossObject.scriptHolder[2].init(bossHitScript);
                    convertBulletsToPearls(engine);
                }
                else
                {
	                engine.gameObjectManager.smartBomb(1000, 1, null, false);
                }

                bossGotHitTimer--;
            }
            
            queenBirthHandler.update();
            wingmates.update();

            // Counts down from 5, so collisionOccured plays the hit sound at most once every five
            // ticks.
            if (playedBeastHitThisFrame > 0)
            {
                playedBeastHitThisFrame--;
            }

            // Once the startup delay ends, the view scrolls upward 0.5 world units per tick. init
            // starts y at map height minus 352, so a 2000-high map starts at 1648 and reaches the
            // clamp at 0 after 3296 ticks.
            if (timeToScroll == 0)
            {
                backgroundPosition.y -= 0.5f;

                if (backgroundPosition.y < 0)
                {
                    backgroundPosition.y = 0;
                }
            }
            else
            {
                timeToScroll--;
            }

            // Started by a boss death in objectDead. When it reaches 0, the player and mission
            // totals are stored under fixed keys for the bonus count state. Key 2 is written as 0,
            // which init reads as not being a first play.
            if (stageOverTimer > 0)
            {
                stageOverTimer--;

                if (stageOverTimer == 0)
                {
                    stageResult.reset();
		 
                    stageResult.add(4, player.pearls);
                    stageResult.add(3, player.pearlX);
                    stageResult.add(0, player.ship);
                    stageResult.add(5, player.lives);
                    stageResult.add(6, player.bombs);
                    stageResult.add(1, currentStage);
                    stageResult.add(2, 0);
                    stageResult.add(7, missionManager.getFullfillmentStatus());
                    stageResult.add(8, missionManager.getMissionType().getType());
                    stageResult.add(9, missionManager.getMissionReward());
                    stateManager.change(BeastSTG.STATE_BONUSCOUNT, stageResult);
                }
            }
        }
    
        /// <summary>
        /// Scans every slot of running-object group 1 up to the collection's fixed maximum. Each
        /// active object is deactivated and replaced by a pearl animation at its position; inactive
        /// slots are skipped.
        /// </summary>
        private void convertBulletsToPearls(Engine engine)
        {
            GameObject go;
	        RunningGameObjectCollection runningGameObjects = engine.gameObjectManager.getRunningObjects(1);
	
	        for (int i = 0; i < RunningGameObjectCollection.MAX_NUMBER_OF_RUNNING_OBJECTS; i++)
	        {
		        go = runningGameObjects.get(i);
		        
                if  (go.active)
		        {
			        go.active = false;
			        createSmallPearlExplosions(go, engine);
		        }
	        }
        }
        
        /// <summary>
        /// Copies the object's position and z into the pickup template and adds it as type 4 with
        /// animation 1. extraInteger is not set here, so the template keeps the value left by the
        /// last pickup spawner.
        /// </summary>
        private void createSmallPearlExplosions(GameObject go, Engine e)
        {
	        pickups.position.init(go.position);
	        pickups.z = go.z;
          
	        GameObject newGo = e.gameObjectManager.addObject(4, pickups, nullScript);

	        if (newGo != null)
	        {
		        newGo.animationRunnerVariables.setAnimation(1);
	        }
        }
        
        /// <summary>
        /// Resets all timers and flags, then builds the stage from the incoming result: key 0 is
        /// the ship type, key 1 the stage index, key 2 equals 1 on a first play, and key 3 is a
        /// pearlX value applied only when positive.
        /// </summary>
        public void init(Engine engine, StateResult result)
        {
            bossGotHitTimer = 0;
            stageOverTimer = 0;
	        bossOn = false;
            musicHandler.stop();
            pause = false;
            gameOver = 0;

            int shipType = result.get(0);
            bool firstPlay = result.get(2) == 1;
            currentStage = result.get(1);
            int pearlX = result.get(3);

            // The three gameplay songs cycle by stage: stages 0, 3 and 6 use GAMEPLAY_SONG_1,
            // stages 1 and 4 the next one, and stages 2 and 5 the one after.
            musicHandler.play(MusicHandler.GAMEPLAY_SONG_1 + (currentStage % 3));

            timeToScroll = TIME_BEFORE_SCROLL_STARTS;

            // Objects and bullet patterns are cleared before the player is placed and the scene is
            // loaded, so nothing from the previous stage is left running.
            engine.gameObjectManager.clearAll();
            engine.gameObjectManager.clearBulletPatterns();
            player.init(BeastSTG.SCREEN_WIDTH / 2, firstPlay, shipType, currentStage);

            engine.loadAndShowScene(stageFilenames[currentStage], gotkto);
            // 352 is the camera height used throughout this class; the starting scroll position
            // and the okToFire bounds both depend on it.
            engine.getScene().setCameraSize(BeastSTG.SCREEN_WIDTH, 352);

            // Runs after player.init, so a positive value from the result takes precedence over
            // whatever init left in player.pearlX.
            if (pearlX > 0)
            {
                player.pearlX = pearlX;
            }

            // Depending on the stage, selected map layers get an X position multiplicator of 1;
            // stage 6 sets it on layers 0 to 2.
            if (currentStage == 1 || currentStage == 2)
            {
                engine.getScene().getMap().layerProperties[2].positionMultiplicatorX = 1f;
            }

            if (currentStage == 4 || currentStage == 5)
            {
                engine.getScene().getMap().layerProperties[0].positionMultiplicatorX = 1f;
                engine.getScene().getMap().layerProperties[1].positionMultiplicatorX = 1f;
            }

            if (currentStage == 6)
            {
                engine.getScene().getMap().layerProperties[0].positionMultiplicatorX = 1f;
                engine.getScene().getMap().layerProperties[1].positionMultiplicatorX = 1f;
                engine.getScene().getMap().layerProperties[2].positionMultiplicatorX = 1f;
            }

            // Stages 3 and 6 use layer 0 as the only shadow layer; every other stage uses layers 3
            // and 4.
            if (currentStage == 6)
            {
                shadowLayers.clear();
                shadowLayers.add(0);
            }
            else
            if (currentStage == 3)
            {
                shadowLayers.clear();
                shadowLayers.add(0);
            }
            else
            {
                shadowLayers.clear();
                shadowLayers.add(3);
                shadowLayers.add(4);
            }

            // x comes from the player's horizontal screen helper called with 320. y starts at the
            // bottom of the map, so scrolling moves upward toward 0.
            backgroundPosition.x = player.moveScreenHorizontal(player.getMainObject(), 320);
            backgroundPosition.y = engine.getScene().getMap().getHeight() - 352;

            engine.getScene().setXCheckDisabled(true);

            missionManager.setTotalNumberOfObjectsOnScreen(engine.getScene());
        }

        /// <summary>
        /// Draws the player. While a boss is on, it also turns the boss's energy into a dot count
        /// and compares it with the previous frame's count to detect a lost dot.
        /// </summary>
        public void draw(Engine engine)
        {
            this.player.draw(engine);

            if (bossOn)
            {
                // Worked example with energyMax 100 and 4 dots: energy 100 gives 399/100 = 3, 76
                // gives 303/100 = 3, 75 gives 299/100 = 2, and 0 gives -1/100 = 0, because integer
                // division truncates toward zero.
                int energy = bossObject.energy * bossEnergyDotTab[currentStage] - 1; //-1 so it wont fill up to next tick until boss is really dead
                int energyMax = bossObject.energyMax;
                int energyScaled = energy / energyMax;

                // A change in the dot count counts as a boss hit: the timer is armed for update
                // and the hit sound plays. bossIsOn seeds lastNum, so the first frame after a boss
                // appears does not trigger this.
                if (lastNum != energyScaled)
                {
                    bossGotHitTimer = MAX_BOSS_HIT_TIME;
                    bossHit.play(1, false);
                }

                lastNum = energyScaled;

                float scale = 1f;
                float alpha = 0.25f;

                // Dots are spaced by the image width plus 2 and centred on the screen. With a
                // 32-wide image, inc is 34, so 3 dots span 68 and the first is drawn 34 left of
                // the centre.
                int inc = 2 + (int)(bossMeterImage.getWidth() * scale);
                int width = ((energyScaled - 1) * inc);
                int x = BeastSTG.SCREEN_HALF_WIDTH - (width / 2);

                for (int i = 0; i < energyScaled; i++)
                {
                    bossMeterImage.draw(x, 32, 0, 0, 0, 1, 1, 0.8f, scale, alpha, 4, 1, 0, 0, false);

                    x += inc;
                }
            }

            // Shown on every frame of the game-over countdown.
            if (gameOver > 0)
            {
                font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, 160, "Game Over", 1, Font.BLUE, Font.WHITE, 1f, 2);
            }
        }

        /// <summary>
        /// Handles the pause window's choices by their parameter string; any other parameter does
        /// nothing.
        /// </summary>
        public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex)
        {
            if ("continue".Equals(parameter))
            {
                pause = false;
                engine.windowCollection.showWindow("", true);
                return;
            }
           
            // Quit leaves pause set to true. Because update counts gameOver down before its pause
            // check, the title still appears 30 ticks later.
            if ("quit".Equals(parameter))
            {
	            gameOver = 30;
	            engine.windowCollection.showWindow("", true);
            }
        }

        /// <summary>
        /// Returns true in only one case: object 1 is of type 2 with main.g2d, object 2 is not of
        /// type 5, and the player reports isUndeadly. Every other path returns false.
        /// </summary>
        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            if (gameObject1.objectType == 2)
            {
                if ("main.g2d".Equals(gameObject1.propertiesName))
		        {
			        if (gameObject2.objectType != 5 && player.isUndeadly())
			        {
				        return true;
			        }
			
			        return false;
		        }

                return false;
            }

            // Hits on type-0 objects play the hit sound, throttled by playedBeastHitThisFrame,
            // which update counts down.
            if (playedBeastHitThisFrame == 0 && gameObject1.objectType == 0)
            {
                beastHit.play(1, false);
                playedBeastHitThisFrame = 5;
            }

            return false;
        }

        /// <summary>
        /// Passes the removed object's properties name to the mission manager.
        /// </summary>
        public void objectRemoved(GameObject go)
        {
            missionManager.missionObjectRemoved(go.propertiesName);
        }

        /// <summary>
        /// Dispatches first on object type, then on properties name. Type-2 objects return early
        /// without adding score, while objects of type 0, type 5 or any other type reach addScore
        /// at the end.
        /// </summary>
        public void objectDead(GameObject go, Engine e)
        {
            if (go.objectType == 2)
            {
                if ("main.g2d".Equals(go.propertiesName))
		        {
			        // x is read before toWorldSpace changes the position, so
			        // playerDeadIsItGameOver receives the screen-space value.
			        float x = go.position.x;
			
			        go.toWorldSpace(backgroundPosition);
                    createExplosionBossWithDelays(2, 64, 64, go, e, 9);
                    argh.play(2, false);
                    argh.play(2, false);
                    argh.play(2, false);
                    argh.play(2, false);

                    // On game over, update returns to the title after 180 ticks and no gameplay
                    // input reaches the player.
                    if (player.playerDeadIsItGameOver(x))
                    {
                        gameOver = 180;
                        musicHandler.stop();
                    }

			        go.active = false;
			        return;
		        }
		

		        // Any other type-2 object gets a small explosion: the centre blast plus 2 extras
		        // in a 32x32 box.
		        go.toWorldSpace(backgroundPosition);
                createExplosionLarge(2, 32, 32, go, e);
		        go.active = false;
		        return;
            }

            if (go.objectType == 5)
            {
                // extraInteger holds the kind set by the spawner (0 for a small pearl, 2 for
                // power, 3 for a big pearl or a full-power pickup). The position is passed in
                // screen space.
                player.pickup(go.extraInteger, go.getScreenSpacePosition(backgroundPosition));
            }

            // Each enemy name selects a debris count and box size, an explosion style and a drop.
            // Names that match none of the branches still reach the mission, beastiary and score
            // updates.
            if (go.objectType == 0)
            {
                missionManager.missionObjectKilled(go.propertiesName);
                beastiary.beastKilled(go.properties, go.extraInteger);

                if ("popcorn_0.g2d".Equals(go.propertiesName) || "popcorn_1.g2d".Equals(go.propertiesName))
	            {
                    createDebris(5, 32, 32, go.position, e);
                    createExplosionLarge(go, e);
		            go.active = false;
	            }
                else
	            if ("psyg.g2d".Equals(go.propertiesName))
	            {
                    createDebris(8, 80, 80, go.position, e);
                    createExplosionLarge(6, 80, 80, go, e);
                    createBigPearl(go, e);
		            go.active = false;
	            }
                else
	            if ("wing.g2d".Equals(go.propertiesName))
	            {
                    createDebris(12, 200, 64, go.position, e);
                    createExplosionBossWithDelays(5, 200, 64, go, e, 2);
                    createBigPearl(go, e);
		            go.active = false;
	            }
                else
	            if ("snake.g2d".Equals(go.propertiesName))
	            {
                    createDebris(8, 80, 80, go.position, e);
                    createExplosionBossWithDelays(3, 128, 128, go, e, 2);
                    createBigPearl(go, e);
		            go.active = false;
	            }
                else
	            if ("queen_birth_shield.g2d".Equals(go.propertiesName))
	            {
                    createDebris(8, 32, 32, go.position, e);
                    createExplosionLarge(1, 40, 40, go, e);
		            go.active = false;
	            }
                else
	            if ("queen_birth_1.g2d".Equals(go.propertiesName))
	            {
                    createDebris(15, 64, 64, go.position, e);
                    createExplosionBossWithDelays(3, 128, 128, go, e, 2);
                    createCrater64x64WithPearl(go, e, true);
		            go.active = false;
	            }
                else
	            if ("big_beetle.g2d".Equals(go.propertiesName))
	            {
                    createDebris(12, 64, 64, go.position, e);
                    createExplosionBossWithDelays(3, 128, 128, go, e, 2);
                    createCrater64x64WithPearl(go, e, true);
		            go.active = false;
	            }
                else
	            if ("shell.g2d".Equals(go.propertiesName))
	            {
                    createDebris(8, 40, 40, go.position, e);
                    createExplosionLarge(2, 64, 64, go, e);
                    createBigPearl(go, e);
		            go.active = false;
	            }
                else
	            if ("cage.g2d".Equals(go.propertiesName))
	            {
                    createDebris(16, 32, 64, go.position, e);
                    createExplosionBossWithDelays(3, 128, 128, go, e, 2);
                    createCrater64x64WithPearl(go, e, false);
		            // Two wingmates are added at the cage position with the player's ship type,
		            // then the thank-you voice plays on channel 4.
		            wingmates.add(go.position, player.ship);
		            wingmates.add(go.position, player.ship);
		            singleVoicePlayer.play(wingmateVoiceThankYou, 4);
                    go.active = false;
	            }
                else
                if ("boss_1_shoulder.g2d".Equals(go.propertiesName))
                {
                    createDebris(25, 64, 64, go.position, e);
                    createExplosionLarge(5, 96, 96, go, e);
                    go.active = false;
                }
                else
                if ("boss_5_shoulder.g2d".Equals(go.propertiesName))
                {
                    createDebris(25, 64, 64, go.position, e);
                    createExplosionLarge(5, 96, 96, go, e);
                    go.active = false;
                }
                else
                if ("boss_6_shoulder.g2d".Equals(go.propertiesName))
                {
                    createDebris(25, 64, 128, go.position, e);
                    createExplosionLarge(5, 96, 128, go, e);
                    go.active = false;
                }
                else
	            if ("beetle.g2d".Equals(go.propertiesName) || "hole.g2d".Equals(go.propertiesName))
	            {
                    createDebris(8, 40, 40, go.position, e);
                    createExplosionLarge(2, 48, 48, go, e);
                    createCrater40x40WithPearl(go, e);
		            go.active = false;
	            }
	            else
	            if ("medium_1.g2d".Equals(go.propertiesName))
	            {
                    createDebris(15, 32, 32, go.position, e);
                    createExplosionBossWithDelays(2, 64, 64, go, e, 4);
                    createPowerPickup(go, e);
                    go.active = false;
	            }
                else
                if ("sneaker.g2d".Equals(go.propertiesName))
                {
                    createDebris(8, 32, 32, go.position, e);
                    createExplosionLarge(2, 48, 48, go, e);
                    go.active = false;
                }
	            else
	            if ("medium_2.g2d".Equals(go.propertiesName))
	            {
                    createDebris(20, 48, 48, go.position, e);
                    createExplosionBossWithDelays(2, 64, 64, go, e, 4);
                    createBigPearl(go, e);
		            go.active = false;
	            }
	            else
	            if ("medium_3.g2d".Equals(go.propertiesName))
	            {
                    createDebris(20, 48, 48, go.position, e);
                    createExplosionBossWithDelays(2, 64, 64, go, e, 4);
                    createBigPearl(go, e);
		            go.active = false;
	            }
	            else
	            if ("water_hazard.g2d".Equals(go.propertiesName))
	            {
                    createDebris(5, 32, 32, go.position, e);
                    createExplosionLarge(go, e);
		            go.active = false;
	            }
	            else
                if ("boss_1.g2d".Equals(go.propertiesName) || "boss_2.g2d".Equals(go.propertiesName) || "boss_3.g2d".Equals(go.propertiesName) || "boss_4.g2d".Equals(go.propertiesName)
		        || "boss_5.g2d".Equals(go.propertiesName) || "boss_6.g2d".Equals(go.propertiesName) || "boss_7.g2d".Equals(go.propertiesName))
		        {
			        bossOn = false;
			        
                    bossHit.play(1, false);
                    createDebris(155, 80, 80, go.position, e);
                    createExplosionBossWithDelays(34, 160, 160, go, e, 4);

			        go.active = false;
			        stageOverTimer = STAGE_OVER_TIME_START;
			        
                    this.engine.gameObjectManager.smartBomb(50000, 0, player.getMainObject(), false);
                    this.engine.gameObjectManager.smartBomb(50000, 1, player.getMainObject(), false);
                    musicHandler.stop();
                }
            }

            player.addScore(go.score);
        }

        /// <summary>
        /// Spawns a big pearl: extraInteger 3 with animation 3, driven by the pearl_big_pickup
        /// script.
        /// </summary>
        private void createBigPearl(GameObject go, Engine e)
        {
            tmpScript = bigPearlPickupScript;

            pickups.position.init(go.position);
            pickups.z = go.z;
            pickups.extraInteger = 3;

	        tmpObj = e.gameObjectManager.addObject(5, pickups, tmpScript);
	
	        if (tmpObj != null)
	        {
		        tmpObj.animationRunnerVariables.setAnimation(3);
	        }
        }

        /// <summary>
        /// Spawns kind 2 with the power_pickup script, or kind 3 with power_pickup_full when the
        /// player is at maximum power. The kind also selects the animation index.
        /// </summary>
        private void createPowerPickup(GameObject go, Engine e)
        {
            int typeIndex = 2;
            tmpScript = pickupScript;
            
            if (player.isMaxPower())
            {
	            typeIndex = 3;
	            tmpScript = pickupScriptPowerFull;
            }
                
            pickups.position.init(go.position);
            pickups.z = go.z;
	        pickups.extraInteger = typeIndex;

	        tmpObj = e.gameObjectManager.addObject(5, pickups, tmpScript);
	
	        if (tmpObj != null)
	        {
		        tmpObj.animationRunnerVariables.setAnimation(typeIndex);
	        }
        }

        /// <summary>
        /// Places the crater half a z unit below the dead enemy with a random rotation. A small
        /// pearl follows 45 ticks later through the delayed addObject overload.
        /// </summary>
        private void createCrater40x40WithPearl(GameObject go, Engine e)
        {
            crater40x40Init.position.init(go.position);
            crater40x40Init.z = go.z - 0.5f;
            crater40x40Init.rotation = (float)StaticHolder.math.random() * 360f;

            e.gameObjectManager.addObject(4, crater40x40Init, nullScript);

            createSmallPearl(45, go, this.engine, nullScript);
        }

        /// <summary>
        /// A delay of 0 uses the immediate addObject; any other value uses the delayed overload.
        /// extraInteger 0 marks the pickup as a small pearl.
        /// </summary>
        private void createSmallPearl(int delay, GameObject go, Engine e, Script script)
        {
            pickups.position.init(go.position);
            pickups.z = go.z;
            pickups.extraInteger = 0;

            if (delay == 0)
            {
                e.gameObjectManager.addObject(5, pickups, script);
            }
            else
            {
                e.gameObjectManager.addObject(delay, 5, pickups, script, null);
            }
        }

        /// <summary>
        /// Places the crater the same way as the 40x40 one. When pearl is false (cages), it stops
        /// after the crater; otherwise a big pearl (kind 3, animation 3) is added 45 ticks later.
        /// </summary>
        private void createCrater64x64WithPearl(GameObject go, Engine e, bool pearl)
        {
            crater64x64Init.position.init(go.position);
            crater64x64Init.z = go.z - 0.5f;
            crater64x64Init.rotation = (float) StaticHolder.math.random() * 360;

            e.gameObjectManager.addObject(4, crater64x64Init, nullScript);
    	
            if (!pearl)
            {
                return;
            }

            pickups.position.init(go.position);
            pickups.z = go.z;
            pickups.extraInteger = 3;

            tmpObj = e.gameObjectManager.addObject(45, 5, pickups, nullScript, null);
       	
            if (tmpObj != null)
            {
                tmpObj.animationRunnerVariables.setAnimation(3);
            }
        }
        
        /// <summary>
        /// With num 0, only the centre explosion is created, because the loop body never runs.
        /// </summary>
        private void createExplosionLarge(GameObject go, Engine e)
        {
            createExplosionLarge(0, 0, 0, go, e);
        }

        /// <summary>
        /// Plays the big explosion sound twice, places an immediate centre blast and a dark smoke
        /// copy, then scatters num further blasts across a w by h box around the object, each one
        /// later than the last by delayDelta.
        /// </summary>
        private void createExplosionBossWithDelays(int num, int w, int h, GameObject go, Engine e, int delayDelta)
        {
            beastExpl2.play(1, false);
            beastExpl2.play(1, false);

            // delay and smokeDelay are fields shared with the other spawners, so they are reset
            // here on every call.
            smokeDelay = 12;
	        delay = 0;
	
	        explosionBossInit.position.init(go.position);
	        explosionBossInit.z = go.z - 0.3f;
	        explosionBossInit.rotation = (float)StaticHolder.math.random() * 360f;
	        e.gameObjectManager.addObject(4, explosionBossInit, nullScript);

	        // The smoke copy is black with alpha 0.8 and sits 0.02 further back in z, appearing 12
	        // ticks after the centre blast.
	        tmpObj = e.gameObjectManager.addObject(smokeDelay, 4, explosionBossInit, nullScript, null);
	
	        if (tmpObj != null)
	        {
		        tmpObj.r = 0;
		        tmpObj.g = 0;
		        tmpObj.b = 0;
                tmpObj.z -= 0.02f;
		        tmpObj.alpha = 0.8f;
   	        }

	        // Example with num 3 and delayDelta 2: blasts at ticks 0, 2 and 4, debris at 2, 4 and
	        // 6, and smoke at 14, 16 and 18. The template keeps z = go.z - 0.3 for all of them.
	        for (int i = 0; i < num; i++)
	        {
                // w / 2 is integer division here, so an odd size such as 129 gives 64.
                tmpPos.x = go.position.x - w / 2 + (float)StaticHolder.math.random() * w;
                tmpPos.y = go.position.y - h / 2 + (float)StaticHolder.math.random() * h;  
		        explosionBossInit.position.init(tmpPos);
                explosionBossInit.rotation = (float)StaticHolder.math.random() * 360f;

                e.gameObjectManager.addObject(delay, 4, explosionBossInit, nullScript, null);

		        delay += delayDelta;

		        createDebris(16, 64, 64, tmpPos, e, delay);
		
                tmpObj = e.gameObjectManager.addObject(delay + smokeDelay, 4, explosionBossInit, nullScript, null);
		
 		        if (tmpObj != null)
 		        {
			        tmpObj.r = 0;
			        tmpObj.g = 0;
			        tmpObj.b = 0;
                    tmpObj.z -= 0.02f;
			        tmpObj.alpha = 0.8f;
  		        }
	        }
        }

        /// <summary>
        /// Plays the large or small explosion sound, adds a centre blast, then adds num more blasts
        /// at random points in a w by h box, each one dimmer, smaller and further back.
        /// </summary>
        private void createExplosionLarge(int num, int w, int h, GameObject go, Engine e)
        {
            if (num > 1)
            {
                beastExpl2.play(1, false);
            }
            else
            {
                beastExpl.play(1, false);
            }

            // Example with num 2: alphaDec is 1/3, so the extra blasts get colours 1 and about
            // 0.667 and z values of go.z - 0.3 and go.z - 0.32.
            float alphaDec = 1f / (num + 1);

	        delay = 0;
	        // One random step from 0 to 3 ticks, used for all the blasts of this call.
	        int delayDelta = (int)(StaticHolder.math.random() * 4);

            explosionLargeInit.position.init(go.position);
            explosionLargeInit.rotation = (float)StaticHolder.math.random() * 360f;
	        float alpha = 1f;
            float z = go.z - 0.3f;

            // The centre blast is added before the loop assigns z, so it takes whatever z the
            // template already holds.
            tmpObj = e.gameObjectManager.addObject(4, explosionLargeInit, nullScript);

            for (int i = 0; i < num; i++)
	        {
		        explosionLargeInit.z = z;
                tmpPos.x = go.position.x - w / 2 + (float)StaticHolder.math.random() * w;
                tmpPos.y = go.position.y - h / 2 + (float)StaticHolder.math.random() * h;
		        explosionLargeInit.position.init(tmpPos);
                explosionLargeInit.rotation = (float)StaticHolder.math.random() * 360f;
                explosionLargeInit.z = z;

                tmpObj = e.gameObjectManager.addObject(delay, 4, explosionLargeInit, nullScript, null);
		
                if (tmpObj != null)
		        {
                    // Each extra blast is scaled uniformly by a random factor from 0.5 up to 1.
                    float shrinkBy = (float)StaticHolder.math.random() * .5f + 0.5f;
                    tmpObj.scale.x = shrinkBy;
                    tmpObj.scale.y = shrinkBy;
			        tmpObj.r = alpha;
			        tmpObj.g = alpha;
			        tmpObj.b = alpha;
  		        }
 
                delay += delayDelta;
                alpha -= alphaDec;
                z -= 0.02f;
	        }
	
	        // After the loop, the template's colour is set back to white and its z to 0.
	        explosionLargeInit.r = 1f;
	        explosionLargeInit.g = 1f;
	        explosionLargeInit.b = 1f;
	        explosionLargeInit.z = 0;
        }
        
        /// <summary>
        /// Spawns num debris pieces at random points in a w by h box around the position. Each
        /// piece gets a random direction, a speed from 1 up to 4 and one of animations 0 to 7, and
        /// all start after the given delay.
        /// </summary>
        private void createDebris(int num, float w, float h, V2 position, Engine e, int delay)
        {
            for (int j = 0; j < num; j++)
            {
                tmpPos.x = position.x - w / 2f + (float)StaticHolder.math.random() * w;
                tmpPos.y = position.y - h / 2f + (float)StaticHolder.math.random() * h;
                
                debrisInit.position.init(tmpPos);
                debrisInit.movement.angle = (float)StaticHolder.math.random() * 360;
                debrisInit.movement.speed = 1f + (float)StaticHolder.math.random() * 3f;

                tmpObj = e.gameObjectManager.addObject(delay, 4, debrisInit, debrisScript, null);

                if (tmpObj != null)
                {
                    int index = (int)(StaticHolder.math.random() * 8);
                    tmpObj.animationRunnerVariables.setAnimation(index);
                }
            }
        }

        /// <summary>
        /// Debris that starts immediately.
        /// </summary>
        private void createDebris(int num, float w, float h, V2 position, Engine e)
        {
            createDebris(num, w, h, position, e, 0);
        }

        /// <summary>
        /// Always returns true for every pattern.
        /// </summary>
        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return true;
        }

        /// <summary>
        /// Accepts a world-space position only if it lies inside the visible area and away from the
        /// player. With backgroundPosition.y at 1000, y must be above 992 and below 1292, x must be
        /// above backgroundPosition.x and no more than one screen width past it.
        /// </summary>
        private bool okToFire(V2 position)
        {
            if (position.y <= backgroundPosition.y - 8)
            {
                return false;
            }
            // 352 - 32 - 28 = 292, so the lower band of the screen is excluded.
            if (position.y >= backgroundPosition.y + 352 - 32 - 28)
            {
                return false;
            }
            if (position.x <= backgroundPosition.x)
            {
                return false;
            }
            if (position.x > backgroundPosition.x + BeastSTG.SCREEN_WIDTH)
            {
                return false;
            }
            // Also rejects positions whose size against the player's world-space position is under
            // 32.
            if (position.size(player.getMainObject().getPositionsInWorldSpace(backgroundPosition)) < 32)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only handles object type 1. It returns true when a bullet from an emitter other than
        /// boss_2 fails okToFire. enebul_0 bullets are aimed at the player and get z 3, and the
        /// method then returns false.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            if (objectType == 1)
            {
                if (!"boss_2.g2d".Equals(createdBy.propertiesName) && !okToFire(gameObject.position))
                {
                    return true;
                }

                if ("enebul_0.g2d".Equals(gameObject.propertiesName))
                {
                    // The bullet is switched to screen-relative so its position matches the
                    // player's screen-space position when the aim angle is computed, then switched
                    // back to world-relative.
                    gameObject.relative.setNew(RelativeType.SCREEN, gameObject, backgroundPosition);
                    tmpV.set(gameObject.position, player.getMainObject().position);
                    gameObject.movement.angle = tmpV.getAngle();
                    gameObject.z = 3f;
                    gameObject.relative.setNew(RelativeType.WORLD, gameObject, backgroundPosition);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// The same script is returned for every pattern type.
        /// </summary>
        public Script getBulletPatternScript(int type)
        {
            return patternType0InitScript;
        }

        /// <summary>
        /// Converts the screen coordinates to world coordinates and returns null when okToFire
        /// rejects them. Otherwise it returns the shared template, placed at that point with z 3
        /// and world-relative positioning.
        /// </summary>
        public GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            tmpV2.x = x + backgroundPosition.x;
            tmpV2.y = y + backgroundPosition.y;

            if (!okToFire(tmpV2))
            {
                return null;
            }

            patternType0Init.position.x = x + backgroundPosition.x;
            patternType0Init.position.y = y + backgroundPosition.y;
            patternType0Init.z = 3f;
            patternType0Init.relative.value = RelativeType.WORLD;

            // Types 0 to 4 select animations 2, 4, 3, 0 and 5. Any other type keeps the animation
            // left by the previous call.
            if (type == 0)
            {
                patternType0Init.animationRunnerVariables.setAnimation(2);
            }

            if (type == 1)
            {
                patternType0Init.animationRunnerVariables.setAnimation(4);
            }

            if (type == 2)
            {
                patternType0Init.animationRunnerVariables.setAnimation(3);
            }

            if (type == 3)
            {
                patternType0Init.animationRunnerVariables.setAnimation(0);
            }

            if (type == 4)
            {
                patternType0Init.animationRunnerVariables.setAnimation(5);
            }

            return patternType0Init;
        }

        /// <summary>
        /// Only player 0 is updated, and only while no game-over countdown is running.
        /// </summary>
        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
            if (player == 0 && gameOver == 0)
            {
                this.player.update(inputAdapter, backgroundPosition);
            }

            // Button 6 pauses regardless of player index or game over: the pause window is shown
            // and focus moves to its first control.
            if (inputAdapter.isPressedUnrepeated(6))
            {
                pause = true;
                engine.windowCollection.showWindow("pause", true);
                beast.windowsFocusGroupCollection.focusFirst(); 
            }
        }

        public V2 getPlayerPosInScreenSpace()
        {
            return player.getMainObject().position;
        }

        public GameObject getPlayerObjectForAim(GameObject gameObject)
        {
            return player.getMainObject();
        }

        /// <summary>
        /// Starts the pattern sequence at the given index from the emitter's position with angle 0.
        /// The index must be one of the 0 to 9 slots the constructor filled.
        /// </summary>
        public void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
            bulletPatternInitVariables.angle = 0;
            bulletPatternInitVariables.bulletPatternSequence = bulletPatternSequences[bulletPattern];
            bulletPatternInitVariables.gameObject = gameObject;
            bulletPatternInitVariables.position.init(gameObject.position);

            engine.gameObjectManager.emitBulletPattern(bulletPatternInitVariables, false);
        }

        /// <summary>
        /// Every boss name activates the meter through bossIsOn. Bosses 3, 4 and 5 also get a
        /// movement script in script slot 1, and queen_birth_1 starts the queen-birth handler at
        /// its position for the current stage.
        /// </summary>
        public void objectCreated(GameObject gameObject)
        {
            if ("boss_1.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
	        }

            if ("boss_2.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
	        }

            if ("boss_3.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
		        gameObject.scriptHolder[1].init(boss3Script2);
	        }

            if ("boss_4.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
		        gameObject.scriptHolder[1].init(boss4Script2);
	        }

            if ("boss_5.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
		        gameObject.scriptHolder[1].init(boss5Script2);
	        }

            if ("boss_6.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
	        }

            if ("boss_7.g2d".Equals(gameObject.propertiesName))
	        {
		        bossIsOn(gameObject);
	        }

            if ("queen_birth_1.g2d".Equals(gameObject.propertiesName))
            {
                queenBirthHandler.init(gameObject.position, currentStage);
            }
        }

        /// <summary>
        /// Stores the boss and seeds lastNum with its current dot count, so draw only reacts to
        /// later changes in the count.
        /// </summary>
        private void bossIsOn(GameObject gameObject)
        {
            bossOn = true;
            bossObject = gameObject;

            int energy = bossObject.energy * bossEnergyDotTab[currentStage] - 1; //-1 so it wont fill up to next tick until boss is really dead
            int energyMax = bossObject.energyMax;
            int energyScaled = energy / energyMax;

            lastNum = energyScaled;
        }


        public int getCurrentStage()
        {
            return currentStage;
        }

        private Player player;
        private Font font;
        /// <summary>
        /// Hit-sound throttle: set to 5 in collisionOccured and counted down in update.
        /// </summary>
        private int playedBeastHitThisFrame;
        private MissionManager missionManager;
        private WingMates wingmates;
        /// <summary>
        /// Startup delay in ticks before scrolling begins; set in init.
        /// </summary>
        private int timeToScroll;
        private GameObject crater64x64Init;
        private int currentStage;
        private QueenBirthHandler queenBirthHandler;
        private bool pause;
        private int wingmateVoiceThankYou;
        private Script boss4Script2;
        private Script boss5Script2;
        private Script boss3Script2;
        private Script bossHitScript;
        private Image2D bossMeterImage;
        /// <summary>
        /// Dot count seen on the previous draw, or seeded by bossIsOn.
        /// </summary>
        private int lastNum;
        /// <summary>
        /// Armed by draw, consumed and counted down by update.
        /// </summary>
        private int bossGotHitTimer;
        private SoundAdapter bossHit;
        private BeastSTG beast;
        private SingleVoicePlayer singleVoicePlayer;
        private SoundAdapter argh;
        private GameObject debrisInit;
        private GameObject explosionLargeInit;
        private GameObject explosionBossInit;
        private GameObject crater40x40Init;
        private Script pickupScript;
        private Script pickupScriptPowerFull;
        private Script bigPearlPickupScript;
        private Script fallingPearlPickupScript;
        private BulletPatternInitVariables bulletPatternInitVariables;
        private Engine engine;
        private Script debrisScript;
        /// <summary>
        /// Scratch holder for the most recent addObject result across all spawners; it is null
        /// whenever addObject returned null.
        /// </summary>
        private GameObject tmpObj;
        private SoundAdapter beastExpl;
        private SoundAdapter beastHit;
        private SoundAdapter beastExpl2;
        /// <summary>
        /// Ticks left until the return to the title; 0 means the game is running.
        /// </summary>
        private int gameOver;
        /// <summary>
        /// Ticks left until the bonus count state; 0 means no stage end is pending.
        /// </summary>
        private int stageOverTimer;
        private BeastiaryManager beastiary;
        private Script tmpScript;
        /// <summary>
        /// Running tick offset shared by the explosion spawners and reset at the start of each one.
        /// </summary>
        private int delay;
        private bool bossOn;
        /// <summary>
        /// The boss whose energy draw reads while bossOn is true.
        /// </summary>
        private GameObject bossObject;
        /// <summary>
        /// Gap in ticks between a boss blast and its smoke copy; set to 12 on each call.
        /// </summary>
        private int smokeDelay;
        private LayerList shadowLayers;
        private MusicHandler musicHandler;
    }
}
