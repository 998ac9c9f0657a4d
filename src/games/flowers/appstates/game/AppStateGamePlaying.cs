/*
 * Runs play within one stage: init reads the stage number and strider flag from the incoming
 * result, starts that stage's music, loads its scene and closes its doors. After that, engine
 * callbacks match objects by their properties file name to aim enemy shots, turn player shots into
 * leaf bursts, plant seeds, drop and collect pickups, fly keys to their doors and track a boss for
 * an energy bar. frameUpdate drives the stage 6 and 7 dialogs through global event slots 0 to 2
 * and can exit with a bad-ending result. draw overlays score flashes, the HUD and the two meters,
 * while most player state is kept in Florist, which this class calls into.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.flowers.appstates.game
{
    public class AppStateGamePlaying : AppState
    {
        /// <summary>
        /// Camera offset used for screen-space conversion and the on-screen test. The same instance
        /// is handed to florist in the constructor, and startStage resets its fields in place
        /// rather than replacing it.
        /// </summary>
        private V2 backgroundPosition = new V2();
        /// <summary>
        /// Template for spawned pickups; its extraInteger and position are overwritten before each
        /// addObject call.
        /// </summary>
        private GameObject pickups = new GameObject();

        /// <summary>
        /// Template for every leaf spawned by singleStalk and flowerBed; position, angle, rotation
        /// and speed are rewritten before each add.
        /// </summary>
        private GameObject flowerBlad = new GameObject();
        /// <summary>
        /// Script given to florist and to spawned boss plants, pickups and door animations.
        /// </summary>
        private Script script = new Script();
        private Script bladScript = new Script();
        private GameObjectInitsToKeepTrackOf itkto = new GameObjectInitsToKeepTrackOf(10);
        private GameObject doorAnimation = new GameObject();

        private Florist florist;
        /// <summary>
        /// Holds the object last returned by the game object manager, so its animation can be set
        /// right after it is added.
        /// </summary>
        private GameObject tmp;
        
        private Font font;

        /// <summary>
        /// Eight slots indexed by stage; stages 4 to 7 reuse the tracks of stages 0 to 3.
        /// </summary>
        private SoundAdapter[] stageMusics = new SoundAdapter[8];

        private Script shieldRemoveScript;

        /// <summary>
        /// Indexed by stage number; 100 slots so that stage 99 fits. Indexes that are never filled
        /// stay null.
        /// </summary>
        private StageDoors[] stageDoors;
        private const int ANTAGONIST_PLANT_SIZE = 3;
        
        private GameObject shieldMeterObject;
        private GameObject bossMeterObject;
        /// <summary>
        /// Number of draw calls left during which the shield meter is shown. A hit on main_flowers
        /// sets it to 60, and draw counts it down.
        /// </summary>
        private int shieldMeterCounter = 0;
        private Image2D shielMeterBkg;
        private Image2D shielMeter;
        
        private SoundAdapter pickupKey;
        private SoundAdapter explosion1;
        private SoundAdapter mainFireHit;
        private SoundAdapter seedFailed;
        
        private SoundAdapter stage0;
        private SoundAdapter stage1;
        private SoundAdapter stage2;
        private SoundAdapter stage3;
        /// <summary>
        /// Current stage, taken from the result in init. It selects the music, scene file, doors
        /// and the stage-specific rules.
        /// </summary>
        public int stage = 0;
        
        private GameObject bossPlant = new GameObject();

        private SoundAdapter bossDown;
        private V2 posA = new V2();
        private V2 posB = new V2();
        private ScoreFlashManager scoreFlashManager;
        /// <summary>
        /// One-shot flag for the approach dialog of stage 6 or 7; startStage clears it.
        /// </summary>
        private bool stageDialogShown;
        /// <summary>
        /// Animation indexes that stage 6 boss plants cycle through in order: 2, 3, 0, then 2
        /// again.
        /// </summary>
        private int[] stage6AntagonistPlants = new int[3];
        private int stage6AntagonistPlantCounter = 0;
        private Script antagonistDeadStage7;
        private AppStateResult gameResult;
        private bool striderMode;
        /// <summary>
        /// Scratch vector reused for aiming enemy shots and sending collected pickups toward the
        /// HUD.
        /// </summary>
        private V2 tmpV = new V2();

        /// <summary>
        /// Loads every sound, image, script and object template once, builds the stage-to-music
        /// table and the door layouts, and hands the shared background position and script to
        /// florist. Per-stage setup happens later in init, so one instance can be reused across
        /// stages.
        /// </summary>
        public AppStateGamePlaying(Engine engine, Florist florist, 
            SoundAdapter seedFailed, AppStateResult gameResult)
        {
            this.gameResult = gameResult;
            antagonistDeadStage7 = engine.getScriptCollection().get("antagonist_dead_stage7.txt");
            
            stage6AntagonistPlants[0] = 2;
            stage6AntagonistPlants[1] = 3;
            stage6AntagonistPlants[2] = 0;
    
            stage0 = engine.musicCollection.get("music/machinations_lena_voss_145.mp3");
            stage1 = engine.musicCollection.get("music/failing_defense_lena_voss_146.mp3");
            stage2 = engine.musicCollection.get("music/nerves_lena_voss_146.mp3");
            stage3 = engine.musicCollection.get("music/prelude_and_action_lena_voss_138.mp3");
            bossDown = engine.musicCollection.get("music/hero_theme_lena_voss_gainsound.mp3");
            // Stage n and stage n+4 share a track; for example, stage 5 plays the same music as
            // stage 1.
            stageMusics[0] = stage0;
            stageMusics[4] = stage0;
            stageMusics[1] = stage1;
            stageMusics[5] = stage1;
            stageMusics[2] = stage2;
            stageMusics[6] = stage2;
            stageMusics[3] = stage3;
            stageMusics[7] = stage3;
     
            
            florist.setBackgroundPositionAndScript(backgroundPosition, script);
            
            shielMeterBkg = engine.imageCollection.getImage("shield_meter_bkg.png");
            shielMeter = engine.imageCollection.getImage("shield_meter.png");
    
            pickupKey = engine.soundEffectCollection.get("sounds/pickup_key.wav");
            explosion1 = engine.soundEffectCollection.get("sounds/explosion_1.wav");
            mainFireHit = engine.soundEffectCollection.get("sounds/main_fire_hit.wav");
            
            this.seedFailed = seedFailed;
            
            // Every StageDoors entry below uses this 2 by 2 animation size.
            V2int ani0Size = new V2int();
            ani0Size.x = 2;
            ani0Size.y = 2;
            
            doorAnimation.setProperties(engine.getGameObjectPropertiesCollection().get("door.g2d"));
            
            // Entries are created only for stages 0, 1, 2, 4, 5, 6 and 99.
            stageDoors = new StageDoors[100];
            stageDoors[0] = new StageDoors(3, ani0Size);
            stageDoors[0].add(0,40,9);
            stageDoors[1] = new StageDoors(3, ani0Size);
            stageDoors[1].add(0,87,9);
            stageDoors[1].add(1,45,9);
            stageDoors[1].add(2,65,9);
            stageDoors[2] = new StageDoors(2, ani0Size);
            stageDoors[2].add(0,151,9);
            stageDoors[2].add(1,84,9);
            
            stageDoors[4] = new StageDoors(3, ani0Size);
            stageDoors[4].add(0,36,9);
            stageDoors[4].add(1,125,9);
            stageDoors[4].add(2,152,9);

            stageDoors[5] = new StageDoors(1, ani0Size);
            stageDoors[5].add(0, 154, 9);

            stageDoors[6] = new StageDoors(1, ani0Size);
            stageDoors[6].add(0, 86, 33);

            stageDoors[99] = new StageDoors(1, ani0Size);
            stageDoors[99].add(0, 33, 9);

            font = engine.getFontCollection().getFont("font.png");
            
            engine.gameObjectManager.setEnemyBulletRotationOnCollisionArea(true);
            
            this.florist = florist;
            
            shieldRemoveScript = engine.getScriptCollection().get("shield_remove.txt");
            
            flowerBlad.setProperties(
                engine.getGameObjectPropertiesCollection().get("blad.g2d"));
            bladScript = engine.getScriptCollection().get("blad.txt");
            
            pickups.setProperties(
                engine.getGameObjectPropertiesCollection().get("pickups.g2d"));
            
            bossPlant.setProperties(
                engine.getGameObjectPropertiesCollection().get("boss_plant.g2d"));
            // Score flashes use the same font as the HUD.
            scoreFlashManager = new ScoreFlashManager(this.font);
        }

        /// <summary>
        /// Prepares a new stage from the result: "stage" selects it and a "strider" value of 1
        /// turns on strider mode. The meters are reset first so nothing from the previous stage is
        /// drawn. Doors are closed only after startStage has cleared all objects and loaded the
        /// scene, and stages without a StageDoors entry skip this step.
        /// </summary>
        public void init(Engine engine, AppStateResult result,
            AppStateManager parentStateManager)
        {
            bossMeterObject = null;
            shieldMeterCounter = 0;
            this.stage = result.get("stage");
            striderMode = result.get("strider")==1;
            startMusic(this.stage, engine);
            startStage(this.stage, engine);
            if(stageDoors[this.stage]!=null)
            {
                stageDoors[this.stage].closeAll(engine);
            }
        }

        /// <summary>
        /// Plays the stage's track after a delay of 180, looping. Stage 99 borrows stage 2's track
        /// because stageMusics has only eight slots.
        /// </summary>
        private void startMusic(int stage,Engine engine)
        {
            if(stage == 99)
            {
                stage = 2;
            }
            engine.musicCollection.playDelayed(180, stageMusics[stage], 1, true);
        }

        /// <summary>
        /// Draws in this order: score flashes, HUD, then the shield meter while its countdown is
        /// above zero, then the boss meter while a boss is tracked. Each call uses up one step of
        /// the countdown, so a value of 60 shows the meter for 60 draws.
        /// </summary>
        public void draw()
        {
            scoreFlashManager.draw();
            florist.drawHud(font);
            if(shieldMeterCounter > 0)
            {
                shieldMeterCounter--;
                drawShieldMeter();
            }

            if(bossMeterObject != null)
            {
                drawBossMeter();
            }
        }

        /// <summary>
        /// Draws the boss bar at a fixed screen spot: x = 22*8 = 176 and y = 22.75*8 = 182. The
        /// fill scale is energyRatio*width*3/2, which is 12 at full energy, so half energy gives 6
        /// against the background's fixed 10. Nothing is drawn once the ratio is zero or below.
        /// </summary>
        private void drawBossMeter()
        {
            float width = 8;
            float x = 22*width;
            float y = 22.75f*width;
            float energyRatio = (float)bossMeterObject.energy/
                (float)bossMeterObject.energyMax;
            if(energyRatio<=0)
            {
                return;
            }
            shielMeterBkg.draw(x, y, 0, 0, 0, 1, 1, 1,
                10, 1, width*3/8, 1, 1, 1, false);
            shielMeter.draw(x, y, 0, 0, 0, 1, 1, 1,
                energyRatio*width*3/2, 1, width*3/8+0.1f, 1, 1, 1, false);
        }

        /// <summary>
        /// Draws a small bar 16 left of and 64 above the shielded object's screen position. The
        /// fill scale is sh*2, so a full shield matches the background's 2. The bar is hidden once
        /// energy reaches zero.
        /// </summary>
        private void drawShieldMeter()
        {
            float sh = (float)shieldMeterObject.energy/
                (float)shieldMeterObject.energyMax;
            if(sh <= 0)
            {
                return;
            }
            float x = shieldMeterObject.
                getScreenSpacePosition(
                getBackgroundPosition()).x-16;
            float y = shieldMeterObject.
                getScreenSpacePosition(
                getBackgroundPosition()).y-64;

            shielMeterBkg.draw(x, y, -8, 0, 0, 1, 1, 1,
                2, 1, 3, 1, 1, 1, false);
            shielMeter.draw(x, y, -8, 0, 0, 1, 1, 1,
                sh*2, 1, 3.1f, 1, 1, 1, false);
        }

        /// <summary>
        /// Adjusts objects right after an emitter creates them, with the creator passed in. It
        /// returns true for fire capsules created off screen and for seeds handed to the strider
        /// action; in those cases the rest of the method is skipped. Otherwise it returns false.
        /// </summary>
        public bool emmiterCreated(int objectType, GameObject gameObject, Script script,
            GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            // Off-screen means more than 32 pixels outside the horizontal view (see
            // isWithinScreen).
            if("fire_capsule.g2d".Equals(gameObject.propertiesName) && !isWithinScreen(gameObject.position))
            {
                return true;
            }
            if("main_fire_straight.g2d".Equals(gameObject.propertiesName))
            {
                gameObject.autoClipCounter = 1;
            }
            if("fire_pillar.g2d".Equals(gameObject.propertiesName))
            {
                // Snaps y to a multiple of 16, rounding up only when y is within 4 below the next
                // one: y=27 gives 31/16=1, so 16, while y=28 gives 32/16=2, so 32.
                gameObject.position.y = 
                    ((int)((gameObject.position.y+4)/16))*16;
            }
            if("main_seed.g2d".Equals(gameObject.propertiesName))
            {
                // With the strider weapon the seed is handed to striderAction and none of the
                // normal seed setup happens.
                if(florist.hasStriderWeapon())
                {
                    florist.striderAction(gameObject);
                    return true;
                }
                // The seed faces the same way as the object that threw it.
                gameObject.mirrored.x = createdBy.mirrored.x;
                gameObject.simpleBackgroundCollisionAction = true;
                florist.seedThrown(gameObject);
            }
            if("main_flowers.g2d".Equals(createdBy.propertiesName))
            {
                // Tells florist which animation the firing plant was playing when it fired.
                florist.plantFired(gameObject, 
                createdBy.animationRunnerVariables.animation);
            }
            if("antagonist.g2d".Equals(createdBy.propertiesName)
                || "flower_hang.g2d".Equals(createdBy.propertiesName)
                || "flower_pond.g2d".Equals(createdBy.propertiesName))
            {
                // Enemy_fire_1 from these three emitters is aimed using the angle of tmpV, which
                // is built from the shot's position and the player's position; the sprite is then
                // rotated to match.
                if("enemy_fire_1.g2d".Equals(gameObject.propertiesName))
                {
                    tmpV.set(gameObject.position, florist.mainObject.position);
                    gameObject.movement.angle = tmpV.getAngle();
                    gameObject.rotation = gameObject.movement.angle;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only x. The window is 352 pixels wide plus a 32 pixel margin on each side, with
        /// both bounds exclusive: with the background at x=100, positions 68 &lt; x &lt; 484 count
        /// as inside.
        /// </summary>
        private bool isWithinScreen(V2 position)
        {
            if(position.x > getBackgroundPosition().x-16*2 &&
                position.x < getBackgroundPosition().x+352+16*2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reacts to a collision between two objects, with checks made in a fixed order. Enemy
        /// shots are marked dead wherever they appear as the second object, and processing then
        /// continues. The player, fire capsules, boss seeds and main seeds can make the method
        /// return true; every other handled case returns false.
        /// </summary>
        public bool collisionOccured(GameObject gameObject1,
            GameObject gameObject2, Engine engine)
        {
            if("main.g2d".Equals(gameObject1.propertiesName))
            {
                if("boss_seed.g2d".Equals(gameObject2.propertiesName))
                {
                    return true;
                }
                // While florist is undead, the player's collisions with anything that is neither
                // standable nor objectType 5 return true here.
                if(florist.isUndead() && !gameObject2.collisionStandable &&
                    gameObject2.objectType!= 5)
                {
                    return true;
                }
            }
            if("enemy_fire_1.g2d".Equals(gameObject2.propertiesName) ||
                "enemy_fire_2.g2d".Equals(gameObject2.propertiesName) ||
                "enemy_fire_3.g2d".Equals(gameObject2.propertiesName) ||
                "enemy_fire_4.g2d".Equals(gameObject2.propertiesName) ||
                "enemy_fire_5.g2d".Equals(gameObject2.propertiesName) ||
                "enemy_fire_nackros.g2d".Equals(gameObject2.propertiesName))
            {
                gameObject2.dead = true;
            }
            if("fire_capsule.g2d".Equals(gameObject1.propertiesName))
            {
                return true;
            }
            // Fire pillars give neither flowers nor sound. Soldiers give the hit sound but no
            // flowers. Any other target gets both.
            if("strider_weapon.g2d".Equals(gameObject2.propertiesName))
            {
                if(!"fire_pillar.g2d".Equals(gameObject1.propertiesName))
                {
                    if(!"soldier.g2d".Equals(gameObject1.propertiesName))
                    {
                        // Moves the weapon 2.5 tiles (40 pixels) against its facing, spawns the
                        // flower bed there, then moves it back. With mirrored.x = 1 the flower bed
                        // is centred 40 pixels to the left.
                        gameObject2.position.x-=gameObject2.mirrored.x*16*2.5f;
                        flowerBed(gameObject2, engine);
                        gameObject2.position.x+=gameObject2.mirrored.x*16*2.5f;
                    }
                    mainFireHit.play(1, false);
                }
                return false;
            }
            // Applies the same exclusions as the strider weapon but spawns a single stalk. Against
            // a fire pillar the shot switches to animation 10 instead. The shot is marked dead in
            // every case.
            if("main_fire_straight.g2d".Equals(gameObject2.propertiesName))
            {
                if(!"fire_pillar.g2d".Equals(gameObject1.propertiesName))
                {
                    if(!"soldier.g2d".Equals(gameObject1.propertiesName))
                    {
                        singleStalk(gameObject2, engine);
                    }
                    mainFireHit.play(1, false);
                }
                else
                {
                    gameObject2.animationRunnerVariables.setAnimation(10);
                }
                gameObject2.dead = true;
                return false;
            }
            // Hits from anything other than keys and pickups show the shield meter for 60 draws.
            // If the shield's energy is not above the other object's, it stops colliding, has its
            // energy set one above the other's (3 against 5 becomes 6) and starts the shield
            // removal script.
            if("main_flowers.g2d".Equals(gameObject1.propertiesName))
            {
                if(!"key.g2d".Equals(gameObject2.propertiesName) &&
                    !"pickups.g2d".Equals(gameObject2.propertiesName))
                {
                    shieldMeterObject = gameObject1;
                    shieldMeterCounter = 60;
                }
                
                if(gameObject1.energy <= gameObject2.energy )
                {
                    gameObject1.collisionActive = false;
                    gameObject1.energy = gameObject2.energy+1;
                    gameObject1.scriptHolder[0].
                        init(shieldRemoveScript);
                }
                return false;
            }
            // Landing on a standable surface plants a boss plant at the seed's position. The plant
            // faces -1 when the seed is left of the player, otherwise 1. The seed then stops:
            // animation 1, no gravity, speed 0.
            if("boss_seed.g2d".Equals(gameObject1.propertiesName))
            {
                if(gameObject2.collisionStandable)
                {
                    bossPlant.position.x = gameObject1.position.x;
                    bossPlant.position.y = gameObject1.position.y;
                    bossPlant.mirrored.x = 
                        (gameObject1.position.x < florist.mainObject.position.x)?-1:1;
                    tmp = engine.gameObjectManager.addObject(0, bossPlant, script);
                    gameObject1.animationRunnerVariables.setAnimation(1);
                    gameObject1.gravityRunner.active = false;
                    gameObject1.movement.speed = 0;
                }
                return true;
            }
            // ObjectType 5 is ignored. A standable surface plants the seed with its extraInteger
            // and that surface, then stops it. Anything else counts as a failed seed, which is
            // halted with speed 0 while gravity stays active.
            if("main_seed.g2d".Equals(gameObject1.propertiesName))
            {
                if(gameObject2.objectType == 5)
                {
                    return true;
                }
                if(gameObject2.collisionStandable)
                {
                    florist.seedPlanted(gameObject1.extraInteger,
                        gameObject1, true, gameObject2);
                    gameObject1.animationRunnerVariables.setAnimation(1);
                    gameObject1.gravityRunner.active = false;
                    gameObject1.movement.speed = 0;
                    return true;
                }
                florist.doSeedFailed(gameObject1);
                gameObject1.movement.speed = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A newly created boss or antagonist becomes the object shown by the boss meter, replacing
        /// any earlier one. An explosion spawns a flower bed and plays the explosion sound.
        /// </summary>
        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
            if("boss_1.g2d".Equals(gameObject.propertiesName) ||
                "boss_2.g2d".Equals(gameObject.propertiesName)||
                "boss_3.g2d".Equals(gameObject.propertiesName)||
                "boss_4.g2d".Equals(gameObject.propertiesName)||
                "boss_5.g2d".Equals(gameObject.propertiesName)||
                "antagonist.g2d".Equals(gameObject.propertiesName))
            {
                bossMeterObject = gameObject;
            }
            if("explosion.g2d".Equals(gameObject.propertiesName))
            {
                flowerBed(gameObject, engine);
                explosion1.play(1, false);
            }
        }

        /// <summary>
        /// Spawns one leaf at the object's position with a random heading and rotation in 0 to 360.
        /// Speed is random up to 2. When random() is below 1 the animation is 4 or 5.
        /// </summary>
        private void singleStalk(GameObject gameObject, Engine engine)
        {
            flowerBlad.position.x = gameObject.position.x;
            flowerBlad.position.y = gameObject.position.y;
            flowerBlad.movement.angle = (float)StaticHolder.math.random()*360;
            flowerBlad.rotation = (float)StaticHolder.math.random()*360;
            flowerBlad.movement.speed = (float)StaticHolder.math.random()*2;
            tmp = engine.gameObjectManager.addObject(4, flowerBlad, bladScript);
            int ts = 4+(int)(StaticHolder.math.random()*2);
            tmp.animationRunnerVariables.setAnimation(ts);
        }

        /// <summary>
        /// Spawns nine leaves with delays i/2, which gives 0,0,1,1,2,2,3,3,4, so they come out in
        /// pairs. Each has a random heading and rotation, a speed up to 3 and, when random() is
        /// below 1, an animation from 0 to 5.
        /// </summary>
        private void flowerBed(GameObject gameObject, Engine engine)
        {
            for(int i = 0; i<9; i++)
            {
                flowerBlad.position.x = gameObject.position.x;
                flowerBlad.position.y = gameObject.position.y;
                flowerBlad.movement.angle = (float)StaticHolder.math.random()*360;
                flowerBlad.rotation = (float)StaticHolder.math.random()*360;
                flowerBlad.movement.speed = (float)StaticHolder.math.random()*3;
                tmp = engine.gameObjectManager.addDelayedObject(i/2,4, flowerBlad, bladScript);
                int ts = (int)(StaticHolder.math.random()*6);
                tmp.animationRunnerVariables.setAnimation(ts);
            }
        }

        /// <summary>
        /// Handles a dead object: its score is added first, then it is handled by properties name.
        /// Most branches return, but main_fire_straight and flower_nackros fall through to the
        /// later checks.
        /// </summary>
        public void objectDead(GameObject go, Engine e)
        {
            florist.addToScore(go.score);
            if("key.g2d".Equals(go.propertiesName))
            {
                // Opens the key's door and stores the door's world position in posB. The key flies
                // from its position toward the door at distance/45, so the flight length divided
                // by speed is always 45. It stops falling and colliding.
                getDoorWorldPosAndOpenDoor(go.extraInteger, e, posB);
                posA.set(go.position, posB);
                go.movement.speed = posA.size()/45;
                go.movement.angle = posA.getAngle();
                go.gravityRunner.active = false;
                go.collisionActive = false;
                pickupKey.play(1, false);
                return;
            }
            if("main.g2d".Equals(go.propertiesName))
            {
                florist.dead();
                return;
            }
            if("boss_seed.g2d".Equals(go.propertiesName))
            {
                bossPlant.position.x = go.position.x;
                // The plant's y is snapped down to a multiple of 16 (y=37 gives 32). Stage 3 uses
                // animation 2, and stage 6 cycles through stage6AntagonistPlants.
                bossPlant.position.y = ((int)(go.position.y/16))*16;
                bossPlant.mirrored.x = 
                    (go.position.x < florist.mainObject.position.x)?-1:1;
                tmp = e.gameObjectManager.addObject(0, bossPlant, script);
                if(stage==3)
                {
                    tmp.animationRunnerVariables.setAnimation(2);
                }
                if(stage==6)
                {
                    tmp.animationRunnerVariables.setAnimation(
                        stage6AntagonistPlants[stage6AntagonistPlantCounter%3]);
                    stage6AntagonistPlantCounter++;
                }
                return;
            }
            if("main_seed.g2d".Equals(go.propertiesName))
            {
                // A seed that dies without a collision is planted with no surface.
                florist.seedPlanted(go.extraInteger, go, false, null);
                return;
            }
            if("main_fire_straight.g2d".Equals(go.propertiesName))
            {
                // A shot with no recorded hitter plays the fail sound; a shot last hit by a fire
                // pillar stays silent. Both switch to animation 10.
                if(!e.hasLastHitBy(go))
                {
                    seedFailed.play(1, false);
                    go.animationRunnerVariables.setAnimation(10);
                }
                else if("fire_pillar.g2d".Equals(go.lastHitBy.propertiesName))
                {
                    go.animationRunnerVariables.setAnimation(10);
                }
            }
            // This object is revived instead of removed: dead is cleared, energy is set to 1 and
            // collisionWith to 2. Two animation slots are reset, and an explosion sound and flower
            // bed play.
            if("flower_nackros.g2d".Equals(go.propertiesName))
            {
                go.collisionActive = true;
                go.dead = false;
                go.energy = 1;
                go.collisionWith = 2;
                go.animationRunnerVariables.setAnimation(0,0);
                go.animationRunnerVariables.setAnimation(2,0);
                explosion1.play(1, false);
                flowerBed(go, e);
            }
            // On a boss death the meter is cleared and the stage 7 antagonist runs its death
            // script. Stage music stops and the boss-down track plays once after a delay of 180.
            if("boss_1.g2d".Equals(go.propertiesName) ||
                "boss_2.g2d".Equals(go.propertiesName)||
                "boss_3.g2d".Equals(go.propertiesName)||
                "boss_4.g2d".Equals(go.propertiesName)||
                "boss_5.g2d".Equals(go.propertiesName)||
                "antagonist.g2d".Equals(go.propertiesName))
            {
                bossMeterObject = null;
                if(stage == 7)
                {
                    go.scriptHolder[0].init(antagonistDeadStage7);
                }
                e.musicCollection.stopAll();
                e.musicCollection.playDelayed(180, bossDown, 1, false);
                return;
            }
            
            if("scientist.g2d".Equals(go.propertiesName))
            {
                e.windowCollection.showWindow("scientist",true);
                return;
            }
            // A positive extraInteger either marks a pickup being collected or an object that
            // drops a pickup.
            if(go.extraInteger > 0)
            {
                if("pickups.g2d".Equals(go.propertiesName))
                {
                    // A false result from pickedUp opens the "obtain" window. The pickup is then
                    // moved to screen space and sent toward the HUD slot for its type at y 16,
                    // with speed set to one tenth of the distance.
                    if(!florist.pickedUp(go.extraInteger, scoreFlashManager,
                        go.getScreenSpacePosition(backgroundPosition)))
                    {
                        e.windowCollection.showWindow("obtain",true);
                    }
                    go.toScreenSpace(backgroundPosition);
                    tmpV.x = go.position.x - 
                        florist.getXPositionForSeedType(go.extraInteger);
                    tmpV.y = go.position.y-16;
                    go.movement.angle = tmpV.getAngle();
                    go.movement.speed = tmpV.size()/10;
                    go.gravityRunner.active = false;
                    go.relative.value = RelativeType.SCREEN;
                }
                else
                {
                    // In strider mode, odd values drop nothing: 3 gives no pickup, while 4 gives
                    // one. The pickup appears 24 pixels above the dropper, and even values use
                    // animation 2 with gravity animations overridden.
                    if(striderMode && (go.extraInteger & 1)==1)
                    {
                        return;
                    }
                    pickups.extraInteger = go.extraInteger;
                    pickups.position.x = go.position.x;
                    pickups.position.y = go.position.y-24;
                    tmp = e.gameObjectManager.addObject(5, pickups, 
                        script);
                    if((pickups.extraInteger & 1) == 0)
                    {
                        tmp.gravityRunner.setOverrideGravityAnimations(true);
                        tmp.animationRunnerVariables.setAnimation(2);
                    }
                }
            }
        }
        
        /// <summary>
        /// Looks up the current stage's doors, so stageDoors[stage] has to be set for any stage
        /// whose keys can die.
        /// </summary>
        private void getDoorWorldPosAndOpenDoor(int extraInteger, Engine e, V2 pos)
        {
            stageDoors[stage].getWorldPosAndOpenDoor(e, extraInteger, pos, doorAnimation, script);
        }
        public V2 getBackgroundPosition()
        {
            return backgroundPosition;
        }

        /// <summary>
        /// Only player 0 is updated, and never while the state manager is in a transition.
        /// </summary>
        public void mainCharacterUpdate(
            AppStateManager parentStateManager, int player, 
            WindowInputHelper inputAdapter, Engine engine)
        {
            if(!parentStateManager.isInTransition() && player == 0)
            {
                florist.update(inputAdapter, parentStateManager);
            }
        }

        /// <summary>
        /// Runs once per frame and always returns true. With a map width of 2000, stage 6 shows its
        /// dialog once at x ≥ 1616 (2000-384) and stage 7 at x ≥ 1528 (2000-472). Global event 0
        /// set to 1 shows the matching defeat dialog and is then reset. Stage 7's event 2 ends the
        /// game with the bad ending and a 50000 bonus.
        /// </summary>
        public bool frameUpdate(AppStateManager parentStateManager, Engine engine,
            WindowInputHelper[] InputAdapters)
        {
            scoreFlashManager.update();

            if(stage == 6 && !stageDialogShown && 
                backgroundPosition.x >= engine.getScene().getMap().getWidth()-352-16*2)
            {
                engine.windowCollection.showWindow("antagonist_stage_6",true);
                    stageDialogShown = true;
            }else if(stage == 6 && engine.getGlobalEvents().getEvent(0) == 1)
            {
                engine.windowCollection.showWindow("antagonist_stage_6_dead",true);
                engine.getGlobalEvents().setEvent(0, 0);
            }
            // Stage 7 also raises global event 1 when its dialog opens.
            if(stage == 7 && !stageDialogShown && 
                backgroundPosition.x >= engine.getScene().getMap().getWidth()-352-120)
            {
                engine.windowCollection.showWindow("antagonist_stage_7",true);
                    engine.getGlobalEvents().setEvent(1, 1);
                    stageDialogShown = true;
            }else if(stage == 7 && engine.getGlobalEvents().getEvent(0) == 1f)
            {
                engine.windowCollection.showWindow("antagonist_stage_7_dead",true);
                engine.getGlobalEvents().setEvent(0, 0);
            }
            if(stage == 7 && engine.getGlobalEvents().getEvent(2) == 1f)
            {
                gameResult.set("bad_ending", 1);
                florist.addToScore(50000);
                parentStateManager.exit(gameResult);
                // Event 2 is cleared after exit is requested, so it is not handled a second time.
                engine.getGlobalEvents().setEvent(2, 0);
                return true;
            }
            if(InputAdapters[0].isPressedUnrepeated(WindowInputHelper.START))
            {
                engine.windowCollection.showWindow("pause",true);
            }
            return true;
        }

        /// <summary>
        /// Resets events 0 to 2, the dialog flag, all objects and the camera before loading the
        /// scene. Strider mode on stage 0 uses its own scene; otherwise, for example, stage 4 loads
        /// stage_4.s2d. The standing layer is set only after loading because a new scene replaces
        /// the old map, and florist is initialized last.
        /// </summary>
        private void startStage(int stage, Engine engine)
        {
            engine.getGlobalEvents().setEvent(0, 0);
            engine.getGlobalEvents().setEvent(1, 0);
            engine.getGlobalEvents().setEvent(2, 0);
            stageDialogShown = false;
            engine.gameObjectManager.clearAll();
            backgroundPosition.x = 0;
            backgroundPosition.y = 0;
            florist.isStrider = striderMode;
            if(striderMode && stage == 0)
            {
                engine.loadAndShowScene("stage_0_strider.s2d", itkto);
            }
            else
            {
                engine.loadAndShowScene("stage_" + stage + ".s2d", itkto);
                
            }
            engine.getScene().getMap().standingLayer = 4;
            florist.init(stage, false);
        }

        /// <summary>
        /// Stops all music when the state ends.
        /// </summary>
        public void done(Engine engine)
        {
            engine.musicCollection.stopAll();
        }

        public ColoredCharacterIntArray getTextFor(string text)
        {
            return florist.getTextFor(text);
        }
    }
}
