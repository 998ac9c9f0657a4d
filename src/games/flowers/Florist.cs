/*
 * Drives the player character of the flower game, one update call per frame. The update reads the
 * buttons, moves and animates the character, and handles jumping, firing and seed selection. It
 * also scrolls the shared background position, checks tiles for water, deadly ground, safe footing
 * and the stage exit, and runs the countdowns for death, respawn blinking and game over.
 * setBackgroundPositionAndScript must come before init, which adds the character to the object
 * manager; update then works on that object. The public seedPlanted, pickedUp, plantFired and dead
 * handlers play sounds and hand work to the SeedCollection, which also draws most of the HUD.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.flowers.appstates;

namespace com.alrania.games.flowers {
    public class Florist {
        /// <summary>
        /// Number of frames the character blinks after a respawn; isUndead reports true while this
        /// runs.
        /// </summary>
        public const int MAX_UNDEAD_BLINKING = 180;
        public const int LAYER_STAND = 4;
        public const int LAYER_WATER = 5;

        /// <summary>
        /// Drowning level at which the character's energy is set to -1; dead also uses it as the
        /// frame delay before a respawn.
        /// </summary>
        private const int MAX_BREATH_TIME = 240;
        private const int PUSH_SCROLL_OFFSET_FROM_RIGHT = 190;
        /// <summary>
        /// The view scrolls left once the character is less than this many pixels from the view's
        /// left edge.
        /// </summary>
        private const int PUSH_SCROLL_OFFSET_LEFT = 120;
        
        public SeedCollection seedCollection;

        /// <summary>
        /// Template objects: init passes main to the object manager, and mainFlowers and
        /// waterSplash are positioned before they are handed on.
        /// </summary>
        private GameObject main = new GameObject();
        private GameObject mainFlowers = new GameObject();
        private GameObject waterSplash = new GameObject();

        /// <summary>
        /// The character object returned by the object manager in init; update reads and moves this
        /// object, not main.
        /// </summary>
        public GameObject mainObject;

        private float speed = 1.5f;

        private Engine engine;
        /// <summary>
        /// jumpIsOn is true while a button-started jump may still be cut short, so that releasing
        /// the button calls stopJump once.
        /// </summary>
        private bool jumpIsOn = false;
        /// <summary>
        /// Keeps a held jump button from starting a new jump as soon as the character lands; the
        /// button must be released first.
        /// </summary>
        private bool lastFrameJumpPressed = false;
        /// <summary>
        /// Set to 15 by a shot and counted down once per frame; while above zero it blocks jumping,
        /// firing and walking on the ground.
        /// </summary>
        private int fireCounter = 0;

        private V2 backgroundPosition;
        private Script script;
        /// <summary>
        /// Frames until the character respawns or the game is over after a death; zero when no
        /// death is pending.
        /// </summary>
        private int deadCounter = 0;
        private int lastFired;
        private GameObject tmp;
        /// <summary>
        /// Air-loss level: rises by 3 per frame under water and falls by 1 per frame otherwise.
        /// </summary>
        private int drowning = 0;
        private bool inWaterWithFeetLastFrame = false;
        /// <summary>
        /// Seed type of the most recent pickup, used by getTextFor.
        /// </summary>
        private int lastPickup = 0;

        private Image2D shielMeterBkg;
        private Image2D oxygenMeter;

        private SoundAdapter mainDead;
        private SoundAdapter mainJump;
        private SoundAdapter mainLand;
        public SoundAdapter mainAppear;
        private SoundAdapter seedFailed;
        private SoundAdapter pickupPow;
        private SoundAdapter mainFire1;
        private SoundAdapter mainFlowerGrow;
        private SoundAdapter waterSplashSound;

        private bool mainFireThisFrame = false;

        private bool standing;
        private bool lastStanding = true;
        /// <summary>
        /// Spare lives; the game is over when a death takes this below zero.
        /// </summary>
        private int lives = 0;
        /// <summary>
        /// Frames left on the game-over screen; update leaves with game_over when this reaches zero
        /// or button 4 is pressed.
        /// </summary>
        private int gameOverCounter = 0;
        private SoundAdapter gameOverTune;
        private Image2D lifeHead;
        private int score = 0;
        private Image2D whiteSquare;
        private AppStateResult gameResult;
        /// <summary>
        /// Result handed to the progress_map state at a stage exit, carrying the stage and strider
        /// keys.
        /// </summary>
        private AppStateResult stateResult = new AppStateResult(5);

        public bool isStrider = false;
        private float jumpForce;
        private SoundAdapter striderSound;
        private int undeadAndBlinking = 0;
        /// <summary>
        /// Id of mainObject at the time init added it; update does nothing once the object no
        /// longer has this id.
        /// </summary>
        private int mainObjectId;
        public int stage = 1;

        /// <summary>
        /// Button indices read from the input helper; the defaults can be overwritten from outside.
        /// </summary>
        public int fireButton = 8;
        public int jumpButton = 4;
        public int fastChangeButton = 5;

        /// <summary>
        /// Loads the character's sounds, meter images and object properties by name from the
        /// engine's collections. powerMeter and shieldMeter only go to the SeedCollection.
        /// </summary>
        public Florist(Engine e, SoundAdapter seedFailed, Image2D whiteSquare, AppStateResult gameResult) {
            this.engine = e;
            this.whiteSquare = whiteSquare;
            striderSound = this.engine.soundEffectCollection.get("sounds/strider.wav");
            mainDead = this.engine.soundEffectCollection.get("sounds/main_dead.wav");
            mainJump = this.engine.soundEffectCollection.get("sounds/main_jump.wav");
            mainLand = this.engine.soundEffectCollection.get("sounds/player_land.wav");
            mainAppear = this.engine.soundEffectCollection.get("sounds/stage_start.wav");
            this.seedFailed = seedFailed;
            pickupPow = this.engine.soundEffectCollection.get("sounds/metallic_1.wav");
            mainFire1 = this.engine.soundEffectCollection.get("sounds/main_fire_1.wav");
            mainFlowerGrow = this.engine.soundEffectCollection.get("sounds/main_flower_grow.wav");
            waterSplashSound = this.engine.soundEffectCollection.get("sounds/water_splash.wav");
            shielMeterBkg = this.engine.imageCollection.getImage("shield_meter_bkg.png");
            oxygenMeter = this.engine.imageCollection.getImage("oxygen_meter.png");
            Image2D powerMeter = this.engine.imageCollection.getImage("power_meter.png");
            Image2D shieldMeter = this.engine.imageCollection.getImage("shield_meter.png");
            lifeHead = this.engine.imageCollection.getImage("life_head.png");
            main.setProperties(this.engine.getGameObjectPropertiesCollection().get("main.g2d"));
            mainFlowers.setProperties(this.engine.getGameObjectPropertiesCollection().get("main_flowers.g2d"));
            waterSplash.setProperties(this.engine.getGameObjectPropertiesCollection().get("water_splash.g2d"));
            seedCollection = new SeedCollection(this.engine, shielMeterBkg, powerMeter, shieldMeter);
            gameOverTune = this.engine.musicCollection.get("music/greta_sting_kevin_macleod_gameover.mp3");
            // Default values, so the keys exist before the first stage exit overwrites them.
            stateResult.put("stage", 1);
            stateResult.put("strider", 0);
            this.gameResult = gameResult;
        }

        /// <summary>
        /// Must be called before init: init may set backgroundPosition.y and hands script to the
        /// object manager.
        /// </summary>
        public void setBackgroundPositionAndScript(V2 backgroundPosition, Script script) {
            this.backgroundPosition = backgroundPosition;
            this.script = script;
            seedCollection.setBackgroundPosition(backgroundPosition);
        }

        /// <summary>
        /// Same reset as clear, but the seed collection gets its clearWithPower reset instead of
        /// clear.
        /// </summary>
        public void clearWithPower() {
            clear();
            seedCollection.clearWithPower();
        }

        public void clear() {
            this.drowning = 0;
            score = 0;
            seedCollection.clear();
            // Two spare lives means three attempts: deaths take lives to 1, 0 and then -1, and
            // that third death ends the game.
            lives = 2;
            gameOverCounter = 0;
            this.deadCounter = 0;
            this.lastFrameJumpPressed = false;
            lastStanding = true;
            this.inWaterWithFeetLastFrame = false;
        }

        /// <summary>
        /// Last safe standing spot; update refreshes it and a respawn places the character there.
        /// </summary>
        private V2 reAppearPosition = new V2();

        /// <summary>
        /// Puts the character into the world, either at the stage start or, after a death, at the
        /// last safe spot.
        /// </summary>
        public void init(int stage, bool userReappearPosition) {
            this.stage = stage;
            this.drowning = 0;
            if(userReappearPosition) {
                // A respawn starts MAX_UNDEAD_BLINKING frames of blinking, and canMove blocks
                // input for the first 30 of them.
                main.position.init(reAppearPosition);
                undeadAndBlinking = MAX_UNDEAD_BLINKING;
                main.animationRunnerVariables.animation = 7;
            } else {
                main.animationRunnerVariables.animation = 0;
                main.position.x = 30;
                main.position.y = 176;
                // Stage 7 starts lower in the map and moves the view down to match.
                if(stage == 7) {
                    main.position.x = 112;
                    main.position.y = 320;
                    backgroundPosition.y = 192;
                }
                // The start spot is also the first safe spot, so an early death respawns the
                // character there.
                reAppearPosition.init(main.position);
            }

            // Keeps the returned object and its id; from now on update works on this object.
            mainObject = engine.gameObjectManager.addObject(2, main, script);
            mainObjectId = mainObject.id;
            if (isStrider) {
                jumpForce = 4.05f;
                mainObject.gravity = 0.2f;
                mainObject.jumpGravitySubtractor = 0.25f;
            } else {
                jumpForce = 4.05f;
                mainObject.gravity = 0.2f;
                mainObject.jumpGravitySubtractor = 0.25f;
            }
            // Cancels any pending death countdown; lastStanding is true so that appearing does not
            // play the landing sound.
            deadCounter = 0;
            mainAppear.play(1, false);
            lastStanding = true;
        }

        /// <summary>
        /// Runs in this order: end-of-game checks, the death and game-over countdowns, blinking,
        /// movement and crouching, jumping, firing, seed selection, scrolling, tile checks, then
        /// the map edges. The early returns keep a dead, replaced or inactive character from being
        /// moved.
        /// </summary>
        public void update(WindowInputHelper inputAdapter, AppStateManager stateManager) {
            this.mainFireThisFrame = false;
            // On stage 7, reaching within 60 pixels of the top of the map adds the ending bonus
            // and leaves with good_ending_1.
            if(stage == 7 && mainObject.position.y < 60) {
                addToScore(500000);
                engine.musicCollection.stopAll();
                gameResult.set("good_ending_1", 1);
                stateManager.exit(gameResult);
            }
            if (gameOverCounter > 0) {
                gameOverCounter--;
                // The game-over screen can be skipped with an unrepeated press of button 4.
                if (gameOverCounter == 0 || inputAdapter.isPressedUnrepeated(4)) {
                    engine.musicCollection.stopAll();
                    gameResult.set("game_over", 1);
                    stateManager.exit(gameResult);
                    return;
                }
            }
            // When the death countdown reaches zero, no lives left starts 900 frames of game over;
            // otherwise init respawns the character at the safe spot.
            if (this.deadCounter > 0) {
                deadCounter--;
                if (deadCounter == 0) {
                    if (lives < 0) {
                        gameOverCounter = 900;
                        engine.musicCollection.stopAll();
                        gameOverTune.play(1, false);
                        return;
                    } else {
                        init(stage, true);
                        return;
                    }
                }
            }
            // mainObject may have been replaced or marked dead by the object manager; in that case
            // update leaves the character alone.
            if (mainObjectId != mainObject.id || !mainObject.active || mainObject.dead) {
                return;
            }
            if(undeadAndBlinking > 0) {
                undeadAndBlinking--;
                if(undeadAndBlinking == PUSH_SCROLL_OFFSET_LEFT 
                        && mainObject.animationRunnerVariables.animation == 7) {
                    mainObject.animationRunnerVariables.setAnimation(0);
                }
            }
            // Alternates full and 0.45 alpha on even and odd frames, so the character flickers
            // while it is blinking.
            if(undeadAndBlinking > 0) {
                mainObject.alpha = undeadAndBlinking%2 == 0 ? 1 : 0.45f;
            } else {
                mainObject.alpha = 1;
            }
            // Stays true only if no direction, crouch or jump input changed the animation; the
            // fire step then falls back to the idle animation 0.
            bool normalAnimation = true;
            bool down = false;
            // Button 1 crouches, but only while standing; down then changes how walking, jumping
            // and firing behave this frame.
            if (canMove() && inputAdapter.isPressed(1)) {
                if (mainObject.gravityRunner.isStanding()) {
                    mainObject.animationRunnerVariables.setAnimation(4, 1, 5);
                    down = true;
                }
                normalAnimation = false;
            }
            
            if (canMove() && inputAdapter.isPressed(2)) {
                if (mainObject.gravityRunner.isStanding()) {
                    // While firing or crouching on the ground this adds speed, and the subtraction
                    // below takes it away again with the same wall test, so the character stays in
                    // place.
                    if (fireCounter > 0 || down) {
                        if (this.canMoveHorizontal(-speed - 8, backgroundPosition, engine)) {
                            mainObject.position.x += speed;
                        }
                    } else {
                        mainObject.animationRunnerVariables.setAnimation(1);
                    }
                }
                // The wall probe looks speed plus 8 pixels ahead, so the character stops short of
                // a stop tile.
                if (this.canMoveHorizontal(-speed - 8, backgroundPosition, engine)) {
                    mainObject.position.x -= speed;
                }
                // mirrored.x flips the sprite: -1 faces left, 1 faces right.
                mainObject.mirrored.x = -1;
                normalAnimation = false;
            } else if (canMove() && inputAdapter.isPressed(3)) {
                if (mainObject.gravityRunner.isStanding()) {
                    if (fireCounter > 0 || down) {
                        if (this.canMoveHorizontal(speed + 8, backgroundPosition, engine)) {
                            mainObject.position.x -= speed;
                        }
                    } else {
                        mainObject.animationRunnerVariables.setAnimation(1);
                    }
                }
                if (this.canMoveHorizontal(speed + 8, backgroundPosition, engine)) {
                    mainObject.position.x += speed;
                }
                normalAnimation = false;
                mainObject.mirrored.x = 1;
            }
            //jump and fire
            if (fireCounter == 0) {
                // Only runs while no shot is cooling down. Crouching plus jump drops down through
                // the floor instead of jumping.
                if (canMove() && inputAdapter.isPressed(jumpButton)) {
                    if (down) {
                        mainObject.gravityRunner.drop(mainObject, 8, true);
                    } else {
                        // A jump starts only from standing, with a fresh press, and with no stop
                        // tile above the head.
                        if (mainObject.gravityRunner.isStanding() && !lastFrameJumpPressed 
                                && !this.shouldAbortJump(backgroundPosition, engine)) {
                            mainObject.gravityRunner.initiateJump(mainObject, jumpForce, false);
                            mainJump.play(1, false);
                            jumpIsOn = true;
                        }
                        normalAnimation = false;
                        lastFrameJumpPressed = true;
                    }
                } else {
                    // Releasing the button while still in the air cuts the jump short, which makes
                    // the jump height depend on how long the button is held.
                    if (jumpIsOn) {
                        normalAnimation = false;
                        if (!mainObject.gravityRunner.isStanding()) {
                            mainObject.gravityRunner.stopJump(mainObject);
                        }
                        jumpIsOn = false;
                    }
                    lastFrameJumpPressed = false;
                }
                // Checked every frame: a ceiling above the head ends the rise, and marking the
                // button as held stops it from starting a new jump at once.
                if (this.shouldAbortJump(backgroundPosition, engine)) {
                    mainObject.gravityRunner.stopJump(mainObject);
                    lastFrameJumpPressed = true;
                    jumpIsOn = false;
                }
            }
            // Firing needs a fresh press, no cooldown and a selected seed type other than 0.
            // lastFired is stored so that seedThrown can tag the thrown object.
            if (canMove() && inputAdapter.isPressedUnrepeated(fireButton)
                && fireCounter == 0 
                && seedCollection.getCurrentSeedType() != 0) {
                lastFired = seedCollection.getCurrentSeedType();
                mainObject.animationRunnerVariables.setAnimation(0);
                if (down) {
                    mainObject.animationRunnerVariables.setAnimation(5);
                } else {
                    mainObject.animationRunnerVariables.setAnimation(2);
                }
                // 15 frames of cooldown, during which the fire animation plays uninterrupted.
                fireCounter = 15;
            } else if (canMove()) {
                if (normalAnimation && fireCounter == 0) {
                    mainObject.animationRunnerVariables.setAnimation(0);
                }
            }
            // Several buttons cycle the seed selection right; button 10 cycles it left. This works
            // even while canMove is false.
            if (inputAdapter.isPressedUnrepeated(fastChangeButton)
                || inputAdapter.isPressedUnrepeated(11)
                || inputAdapter.isPressedUnrepeated(7)) {
                seedCollection.moveSelectionRight();
            } else if (inputAdapter.isPressedUnrepeated(10)) {
                seedCollection.moveSelectionLeft();
            }
            if (fireCounter > 0) {
                fireCounter--;
            }
            //Scroll or not, end....
            if (mainObject.position.x < this.getScreenSpace(PUSH_SCROLL_OFFSET_LEFT)) {
                // Horizontal scrolling works in world coordinates. With backgroundPosition.x 100
                // and the character at x 150, the left limit is 220 and diff is 70, so the view
                // jumps 9 pixels (speed times 6). Within 64 pixels it moves by speed only. The
                // right side uses a limit of 162.
                float diff = -mainObject.position.x + this.getScreenSpace(PUSH_SCROLL_OFFSET_LEFT);
                if(diff > 64) {
                    moveBackground(-speed * 6);
                } else {
                    moveBackground(-speed);
                }
            }
            if (mainObject.position.x > this.getScreenSpace(162)) {
                float diff = mainObject.position.x - this.getScreenSpace(162);
                if(diff > 64) {
                    moveBackground(speed * 6);
                } else {
                    moveBackground(speed);
                }
            }
            
            // The view follows vertically when the character goes below 128 or above 64 in view
            // space, and it is clamped between 0 and the map height minus 192.
            if (mainObject.position.y > this.getScreenSpaceY(128)) {
                backgroundPosition.y += speed;
                if (backgroundPosition.y > engine.getScene().getMap().getHeight() - 192) {
                    backgroundPosition.y = engine.getScene().getMap().getHeight() - 192;
                }
            }
            if (mainObject.position.y < this.getScreenSpaceY(64)) {
                backgroundPosition.y -= speed;
                if (backgroundPosition.y < 0) {
                    backgroundPosition.y = 0;
                }
            }
            //contitions on tile
            standing = mainObject.gravityRunner.isStanding();
            // The landing sound plays only on the frame the character goes from airborne to
            // standing.
            if (standing && !lastStanding) {
                //land
                mainLand.play(1, false);
            }
            lastStanding = standing;
            // Feet are tested for water at the character's position, and a splash is spawned on
            // the frame the character enters or leaves the water.
            bool inWaterWithFeet = this.getIfWaterTile(mainObject.position.x, mainObject.position.y);
            if ((inWaterWithFeet && !inWaterWithFeetLastFrame) || (!inWaterWithFeet && inWaterWithFeetLastFrame)) {
                waterSplash.position.x = mainObject.position.x;
                // Snaps the splash to the tile row: y 100 gives 16*6+7 = 103. When leaving the
                // water the splash goes one row lower, at 119.
                waterSplash.position.y = 16 * (int) (mainObject.position.y / 16) + 7;
                if (inWaterWithFeetLastFrame) {
                    waterSplash.position.y += 16;
                }
                engine.gameObjectManager.addObject(4, waterSplash, script);
                waterSplashSound.play(1, false);
            }
            inWaterWithFeetLastFrame = inWaterWithFeet;
            // Tiles 4 pixels below the feet are checked. Only dry, standable, non-deadly ground
            // becomes the new respawn spot.
            bool deadStand = this.getIfDeadTile(mainObject.position.x, mainObject.position.y + 4);
            bool normalStand = this.getIfStandTile(mainObject.position.x, mainObject.position.y + 4);
            if (normalStand && !inWaterWithFeetLastFrame && !deadStand) {
                reAppearPosition.init(mainObject.position);
            }
            // Water 40 pixels above the feet counts as a submerged head. When crouching, the head
            // is taken to be 20 pixels up. From zero, a fully submerged character reaches
            // MAX_BREATH_TIME after 80 frames.
            if (this.getIfWaterTile(mainObject.position.x, mainObject.position.y - 40)) {
                drowning += 3;
            } else if (down) {
                if (this.getIfWaterTile(mainObject.position.x, mainObject.position.y - 20)) {
                    drowning += 3;
                } else if (drowning > 0) {
                    drowning--;
                }
            } else {
                if (drowning > 0) {
                    drowning--;
                }
            }
            if (drowning >= MAX_BREATH_TIME) {
                mainObject.energy = -1;
            }

            // Falling past 8 pixels above the map bottom pins the character there and marks it
            // dead.
            if (mainObject.position.y > engine.getScene().getMap().getHeight() - 8) {
                mainObject.position.y = engine.getScene().getMap().getHeight() - 8;
                mainObject.dead = true;
            }
            // The left map edge pushes the character back right by speed each frame, rather than
            // clamping it.
            if (mainObject.position.x < 8) {
                mainObject.position.x += speed;
            }
            // Reaching the right edge of the background ends the stage everywhere but stage 7. The
            // stage field is incremented, and the new value is sent to progress_map.
            if (mainObject.position.x > engine.getScene().getBackgroundSize().x - 8) {
                mainObject.position.x = engine.getScene().getBackgroundSize().x - 8;
                if(stage != 7) {
                    stateResult.set("stage", stage = stage+1);
                    stateResult.set("strider", isStrider ? 1 : 0);
                    
                    stateManager.next("progress_map", 30, stateResult);
                }
            }
        }

        /// <summary>
        /// Input is blocked while the blink counter is 150 or more, which is the first 30 frames
        /// after a respawn.
        /// </summary>
        private bool canMove() {
            return !(undeadAndBlinking >= 150);
        }

        /// <summary>
        /// Turns a pixel offset within the view into a world coordinate by adding the background
        /// position.
        /// </summary>
        private float getScreenSpace(int i) {
            return backgroundPosition.x + i;
        }

        private float getScreenSpaceY(int i) {
            return backgroundPosition.y + i;
        }

        /// <summary>
        /// Clamps the view x to the range 0 to map width minus 352. If the map is narrower than
        /// 352, the second clamp wins: a width of 300 leaves x at -52.
        /// </summary>
        private void moveBackground(float delta) {
            backgroundPosition.x += delta;
            if (backgroundPosition.x < 0) {
                backgroundPosition.x = 0;
            }
            if (backgroundPosition.x > engine.getScene().getMap().getWidth() - 352) {
                backgroundPosition.x = engine.getScene().getMap().getWidth() - 352;
            }
        }

        /// <summary>
        /// Decides where a landed seed grows. If the spot does not qualify, the seed is marked
        /// failed instead and the method returns without planting.
        /// </summary>
        public void seedPlanted(int seedToPlant, GameObject seed, bool onElevator, GameObject elevator) {
            mainFlowerGrow.play(1, false);
            mainFlowers.position.x = seed.position.x;
            // Rounds the seed's y down to its tile row: y 37 becomes 32.
            mainFlowers.position.y = ((int) (seed.position.y / 16)) * 16;
            mainFlowers.mirrored.x = seed.mirrored.x;
            // On an elevator, seed types 8 and 12 always fail. Other types grow relative to the
            // elevator: 64 or 32 pixels above a flower elevator, depending on its animation, or at
            // the elevator's own y otherwise.
            if (onElevator) {
                if (seedToPlant == 8 || seedToPlant == 12) {
                    doSeedFailed(seed);
                    return;
                }
                if ("main_flowers.g2d".Equals(elevator.propertiesName)) {
                    if (elevator.animationRunnerVariables.animation == 7) {
                        mainFlowers.position.y = elevator.position.y - 64;
                    } else if (elevator.animationRunnerVariables.animation == 10) {
                        mainFlowers.position.y = elevator.position.y - 32;
                    }
                } else {
                    mainFlowers.position.y = elevator.position.y;
                }
            } else if (seedToPlant == 8) {
                if (!this.getIfWaterTile(mainFlowers.position.x, mainFlowers.position.y)) {
                    doSeedFailed(seed);
                    return;
                }
                mainFlowers.position.y = this.getWaterLevelPlus64(seed.position.x) + 2;
            } else {
                // Other seeds need to be in the upper half of a tile, out of water, on standable
                // ground. A seed at y 37 (remainder 5) can grow; one at y 45 (remainder 13) fails.
                if (seed.position.y % 16 > 8 ||
                        this.getIfWaterTile(mainFlowers.position.x, mainFlowers.position.y) ||
                        !this.getIfStandTile(mainFlowers.position.x, mainFlowers.position.y)) {
                    doSeedFailed(seed);
                    return;
                }
            }
            seedCollection.seedPlanted(seedToPlant, tmp, mainFlowers, script);
        }
        
        /// <summary>
        /// Shows animation 2 on the seed and stops its gravity so it stays where it is.
        /// </summary>
        public void doSeedFailed(GameObject seed) {
            seed.animationRunnerVariables.setAnimation(2);
            seed.gravityRunner.active = (false);
            this.seedFailed.play(1, false);
        }

        public void dead() {
            mainDead.play(1, false);
            mainDead.play(1, false);
            mainDead.play(1, false);
            mainDead.play(1, false);
            mainDead.play(1, false);
            // The first deaths wait MAX_BREATH_TIME frames before respawning. The death that uses
            // up the last life waits only 40 frames before the game-over countdown.
            lives--;
            if (lives < 0) {
                deadCounter = 40;
            } else {
                deadCounter = MAX_BREATH_TIME;
            }
        }

        /// <summary>
        /// Tags the thrown object with the seed type recorded when the shot was fired.
        /// </summary>
        public void seedThrown(GameObject gameObject) {
            gameObject.extraInteger = (lastFired);
        }

        /// <summary>
        /// Returns whether this seed type was already held before the pickup. The 15000-point bonus
        /// and its flash, shown for 60 frames, come only when the collection's pickedUp returns
        /// true.
        /// </summary>
        public bool pickedUp(int extraInteger, ScoreFlashManager scoreFlashManager, V2 pos) {
            lastPickup = extraInteger;
            bool earlierExists = seedCollection.exists(extraInteger);
            if(seedCollection.pickedUp(extraInteger)) {
                addToScore(15000);
                scoreFlashManager.add(60*1, 15000, pos);
            }
            pickupPow.play(1, false);

            return earlierExists;
        }

        public int getXPositionForSeedType(int type) {
            return seedCollection.getXPositionForType(type);
        }

        /// <summary>
        /// The oxygen meter appears above the character only while drowning is above zero.
        /// </summary>
        public void drawHud(Font font) {
            seedCollection.drawHud(font);
            if (drowning > 0) {
                float x = mainObject.getScreenSpacePosition(backgroundPosition).x - 8;
                float y = mainObject.getScreenSpacePosition(backgroundPosition).y - 40;
                // The fill shrinks as air runs out: drowning 60 gives (240-60)/240 = 0.75.
                float fraction = (MAX_BREATH_TIME - drowning) / ((float) (MAX_BREATH_TIME));
                this.shielMeterBkg.draw(x, y, -8, 0, 0, 1, 1, 1, 1, 1, 4.0f, 1, 1, 1, false);
                oxygenMeter.draw(x, y, -8, 0, 0, 1, 1, 1, fraction, 1, 4.1f, 1, 1, 1, false);
            }
            if (gameOverCounter > 0) {
                // Darkens a band of the screen and centres "Game Over" on x 176 using its
                // 9-character width.
                whiteSquare.draw(176, 96, 0, 0, 0, 1, 1, 0.7f, 11, 1, 3.9f, 0, 0, 0, false);
                font.drawText(176 - ((9 * font.characterWidth) / 2), 92, "Game Over", 2, Font.RED, Font.WHITE);
            }
        }

        /// <summary>
        /// Draws one head per spare life, 16 pixels apart and centred around 184 - 8: two lives
        /// draw at x 168 and 184.
        /// </summary>
        public void drawLives(int y) {
            if (lives >= 0) {
                for (int i = 0; i < lives; i++) {
                    lifeHead.draw(184 - lives * 8 + i * 16, y, 0, 0, 0, 1, 1, 1, 1, 1, 4.0f, 1, 1, 1, false);
                }
            }
        }

        /// <summary>
        /// Plays the fire sound at most once per frame, because update clears mainFireThisFrame at
        /// its start.
        /// </summary>
        public void plantFired(GameObject gameObject, int createdByAnimation) {
            if(!mainFireThisFrame) {
                mainFire1.play(1, false);
                mainFireThisFrame = true;
            }
            seedCollection.plantFired(gameObject, createdByAnimation);
        }

        /// <summary>
        /// True when a stop tile is 38 pixels above the feet, just over the 32-pixel body height
        /// used in canMoveHorizontal.
        /// </summary>
        public bool shouldAbortJump(V2 backgroundPosition, Engine engine) {
            float x = mainObject.position.x;
            float y = mainObject.position.y - 32 - 6;
            if (this.getIfStopTile(x, y)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Probes the tile at the target x at two heights: near the feet (8 pixels up when
        /// standing) and 32 pixels up. Either stop tile blocks the move.
        /// </summary>
        public bool canMoveHorizontal(float deltaX, V2 backgroundPosition, Engine engine) {
            float x = mainObject.position.x + deltaX;
            float y = mainObject.position.y;
            if (mainObject.gravityRunner.isStanding()) {
                y -= 8;
            }
            if (this.getIfStopTile(x, y)) {
                return false;
            }
            y = mainObject.position.y - 32;
            if (this.getIfStopTile(x, y)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans one column upward in 16-pixel steps from the bottom tile row of the view. It
        /// returns 80 below the first dry tile found above water: with the view at y 0, water at
        /// 176 and 160 and dry at 144 gives 224. It returns 0 if no such edge is found; y 0 itself
        /// is never tested.
        /// </summary>
        private float getWaterLevelPlus64(float x) {
            bool foundWater = false;
            for (int y = (int) (this.backgroundPosition.y) + 192 - 16; y > 0; y -= 16) {
                if (this.getIfWaterTile(x, y)) {
                    foundWater = true;
                }
                if (!this.getIfWaterTile(x, y)) {
                    if (foundWater) {
                        return y + 16 + 64;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Tile tests: the standing layer reports 4 for stop tiles, 2 for deadly tiles and 1 for
        /// standable ones, and the water layer reports 32 for water.
        /// </summary>
        private bool getIfStopTile(float x, float y) {
            return 4 == this.engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, y, 4);
        }

        private bool getIfDeadTile(float x, float y) {
            return 2 == this.engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, y, 2);
        }

        private bool getIfWaterTile(float x, float y) {
            int i = this.engine.getScene().getMap().getTilePropertyWithWorldPosition(LAYER_WATER, (int) (x), (int) (y));
            return 32 == i;
        }

        private bool getIfStandTile(float x, float y) {
            int i = this.engine.getScene().getMap().getTilePropertyForStandingLayerWithWorldPosition(x, y, 1);
            return 1 == i;
        }

        /// <summary>
        /// Returns the collection's text for the most recently picked up seed type.
        /// </summary>
        public ColoredCharacterIntArray getTextFor(string text) {
            return seedCollection.getTextFor(lastPickup);
        }

        public void setDemoMode() {
            seedCollection.setDemoMode();
        }

        public void addToScore(int score) {
            this.score += score;
        }

        public int getScore() {
            return this.score;
        }

        public int getLives() {
            return this.lives;
        }

        public bool isGameOver() {
            return gameOverCounter > 0;
        }

        /// <summary>
        /// Seed type 14 is the strider weapon.
        /// </summary>
        public bool hasStriderWeapon() {
            return this.seedCollection.getCurrentSeedType() == 14;
        }

        public void striderAction(GameObject seedObject) {
            striderSound.play(1, false);
            seedCollection.striderAction(seedObject);
        }

        public bool isUndead() {
            return undeadAndBlinking > 0;
        }
    }
}
