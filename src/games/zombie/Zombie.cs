/*
 * Acts as the game's callback object for the engine and its window system. engineInitialized loads
 * sounds, music, scripts and template objects, attaches obstacle shapes to object properties,
 * restores saved continue data and builds the four game states, starting either the title or, when
 * test is set, the playing state. After that, frameUpdate, draw and actionFired hand each frame
 * and each window action to the current state through stateManager, so those calls need
 * engineInitialized to have run first. collisionOccured and objectDead choose a reaction from the
 * propertiesName of the objects involved: sounds, gore, sparks, pickups, explosions and score.
 * Every effect is spawned by repositioning a reusable template GameObject and passing it to
 * gameObjectManager.addObject, then setting the animation and WORLD-relative mode on the object
 * that call returns.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.obstacles;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.zombie.states;
using Script = com.alrania.engine.script.Script;

using Microsoft.Xna.Framework;

namespace com.alrania.games.zombie
{
    public class Zombie : EngineCallback, WindowActionListener
    {
        /// <summary>
        /// Value of extraInteger that splatterIfHitBySpecialAttack and sparkIfHitBySpecialAttack
        /// look for on the hitting object before adding extra gore or sparks at the midpoint of the
        /// two objects.
        /// </summary>
        public const int SPECIAL_ATTACK_EXTRA_INTEGER = 1235;
        /// <summary>
        /// Objects created with this extraInteger go to bossManager.bossTime in objectCreated and
        /// skip the rest of that method.
        /// </summary>
        public const int BOSS_EXTRA_INTEGER = 99;
        /// <summary>
        /// State ids used as keys in stateManager.add, set and isState; the manager is created with
        /// capacity 4, matching ids 0 to 3.
        /// </summary>
        public const int STATE_TITLE = 0;
        public const int STATE_PLAYING = 1;
        public const int STATE_INTERLUDE = 2;
        public const int STATE_SHOP = 3;
        /// <summary>
        /// Number of objects each effect spawns per call; NUM_SPLINTER_PARTS also sizes
        /// goreScripts, whose indexes are reused as gore animation numbers.
        /// </summary>
        public const int NUM_GORE_LARGE_PARTS = 3;
        public const int NUM_GORE_PARTS = 3;
        public const int NUM_SPLINTER_PARTS = 7;
        public const int NUM_SPARK_PARTS = 9;
        /// <summary>
        /// extraInteger values on a breakable crate, cardboard box or safe that decide what
        /// objectDead drops when it breaks; any other value drops nothing.
        /// </summary>
        public const int PICKUP_COIN_XI = 1;
        public const int PICKUP_SMALL_HEALTH_XI = 2;
        public const int PICKUP_LARGE_HEALTH_XI = 3;
        public const int PICKUP_UZI_XI = 4;
        public const int PICKUP_SHOTGUN_XI = 5;
        public const int PICKUP_PISTOL_XI = 6;
        public const int PICKUP_AMMO_XI = 7;
        /// <summary>
        /// Animation indexes in pickups.g2d; a spawned pickup's animation identifies what it is. At
        /// the maximum multiplier a coin gets 2 added, so PICKUP_COIN_ANIM 6 becomes
        /// PICKUP_COIN_GOLD_ANIM 8.
        /// </summary>
        public const int PICKUP_PISTOL_ANIM = 0;
        public const int PICKUP_UZI_ANIM = 1;
        public const int PICKUP_SHOTGUN_ANIM = 2;
        public const int PICKUP_dead_ANIM = 3;
        public const int PICKUP_LARGE_HEALTH_ANIM = 4;
        public const int PICKUP_SMALL_HEALTH_ANIM = 5;
        public const int PICKUP_COIN_ANIM = 6;
        public const int PICKUP_COIN_SILVER_ANIM = 7;
        public const int PICKUP_COIN_GOLD_ANIM = 8;
        public const int PICKUP_AMMO_ANIM = 9;

        private Player player;
        /// <summary>
        /// Scripts for large gore parts, indexed by the same number used as the part's animation:
        /// even slots hold gore.txt and odd slots gore45.txt. splatter uses slots 0 to 3 and
        /// splinter uses slots 4 to 6.
        /// </summary>
        private Script[] goreScripts = new Script[NUM_SPLINTER_PARTS];
        /// <summary>
        /// Template objects: their position and movement are overwritten before each addObject
        /// call, so their values only matter right at that call.
        /// </summary>
        private GameObject gorePart = new GameObject();
        private GameObject goreLargePart = new GameObject();
        private Script goreScript;
        private Script goreScript45;
        private GameObject sparkPart = new GameObject();
        private Script sparkScript = new Script();
        private GameObject pickup = new GameObject();
        private Script spreadPickupScript;
        private Script spreadPickupCoinScript;
        /// <summary>
        /// Holds the object most recently returned by addObject, so its animation and relative mode
        /// can be set right after spawning.
        /// </summary>
        private GameObject tmp = new GameObject();
        /// <summary>
        /// Default-constructed script given to spawned objects that need no behaviour script;
        /// collisionOccured also installs it on ralph's first script slot to replace its running
        /// script.
        /// </summary>
        private Script nullScript = new Script();
        /// <summary>
        /// Scratch object used by giveScore to convert a dead object's position to screen space
        /// without changing the dead object.
        /// </summary>
        private GameObject tmp2 = new GameObject();
        private ScoreDisplayManager scoreDisplayManager;
        public SoundAdapter stage1Music;
        public SoundAdapter titleMusic;
        public SoundAdapter introMusic;
        private WindowsFocusGroupCollection windowsFocusGroupCollection;
        private ZombieStateShop stateShop;
        private ZombieStatePlaying statePlaying;
        /// <summary>
        /// Returned by getScreenSizeInTiles: 30 tiles wide and 16 high.
        /// </summary>
        public V2 screenSizeInTiles = new V2(30, 16);
        private ZombieStateInterlude stateInterlude;
        private ZombieStateTitle stateTitle;
        private ZombieStateManager stateManager;
        private SoundAdapter carExplosionSound;
        private SoundAdapter zombieFlame;
        private SoundAdapter zombieSplatter;
        private SoundAdapter carHit;
        private SoundAdapter fleshHit;
        private GameObject smartBombObject = new GameObject();
        /// <summary>
        /// Two fixed collision areas at offset (0,0), 194x112 and 64x60, given to smartBombObject
        /// on each explosion.
        /// </summary>
        private CollisionArea[] smartBombCollisionAreas = new CollisionArea[2];
        /// <summary>
        /// When true at the time engineInitialized runs, the game starts in STATE_PLAYING instead
        /// of STATE_TITLE.
        /// </summary>
        public bool test;
        private BossManager bossManager;
        /// <summary>
        /// Background offset returned by getBackgroundPosition; every conversion to world space
        /// here, the player's update and score placement go through it.
        /// </summary>
        public V2 position = new V2();
        /// <summary>
        /// Returned by getClippingArea; this file never writes to it after construction.
        /// </summary>
        private V4 clip = new V4();
        /// <summary>
        /// Scratch object holding the midpoint where special-attack gore or sparks are spawned.
        /// </summary>
        private GameObject tempSplxxObj = new GameObject();
        private GameObject bulletPatternObject;
        private BulletPatternSequence[] bulletPatternSequences;
        private BulletPatternInitVariables bulletPatternInitVariables;
        private int aa;
        /// <summary>
        /// Filled from saved resources in engineInitialized, read by getText and getContinueData,
        /// and written back by saveProgress.
        /// </summary>
        private ContinueData continueData = new ContinueData();
        /// <summary>
        /// Returned as is from shouldQuit.
        /// </summary>
        public bool shouldQuitB;
        private int fullscreen;
        private Engine engine;
        /// <summary>
        /// Set through setPaused; while true, mainCharacterUpdate does nothing and
        /// shouldRunShowingWindow returns false.
        /// </summary>
        private bool gamePaused;

        /// <summary>
        /// Creates only the score display manager; everything else is built in engineInitialized
        /// once the engine exists.
        /// </summary>
        public Zombie(string showPressStartScreenText, bool showPressStartScreen)
        {
            scoreDisplayManager = new ScoreDisplayManager();
        }

        /// <summary>
        /// Loads the window layout into a focus group collection that has this object as its
        /// listener, so button actions come back through actionFired; focuses the first entry and
        /// gives every window the same focus flash.
        /// </summary>
        public void createWindows(WindowCollection windowCollection, Engine engine)
        {
            ColorCollection colorCollection = new ColorCollection(10);
            windowsFocusGroupCollection = new WindowsFocusGroupCollection(30, this, windowCollection);
            BackgroundCollection backgroundCollection = new BackgroundCollection(10);
            engine.windowLoader.load("windows/diverse.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection, colorCollection);
            windowsFocusGroupCollection.focusFirst();
            Flash flash = new Flash(1, 0, 0);
            windowsFocusGroupCollection.setFocusFlashForAll(flash);
        }

        /// <summary>
        /// The order matters: the player, the boss manager and the shared z-sort strategy must
        /// exist before the state objects that take them in their constructors, and the state
        /// manager is only given a current state after all four states are added.
        /// </summary>
        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            this.engine = engine;
            bulletPatternInitVariables = new BulletPatternInitVariables();
            // fireBulletPattern looks sequences up by index in this array; slot 0 holds brute.b2s.
            bulletPatternSequences = new BulletPatternSequence[10];
            bulletPatternSequences[0] = engine.getBulletPatternSequenceCollection().get("brute.b2s");
            bulletPatternObject = new GameObject();
            GameObjectProperties gop = gameObjectPropertiesCollection.get("ralph_shot.g2d");
            // ralph_shot.g2d gets a sort offset of 46 and a shadow before the properties are given
            // to the object that getBulletPatternGameObject returns for every pattern.
            gop.zSortYOffset = 46;
            EngineColor shadowColor = new EngineColor();
            gop.setShadow(0.3f, 0, 43, 0.1f, 1, 1, shadowColor);
            bulletPatternObject.setProperties(gop);
            carExplosionSound = engine.soundEffectCollection.get("sounds/SoundFX_CarExplosion1.wav");
            zombieFlame = engine.soundEffectCollection.get("sounds/SoundFX_Flames1.wav");
            zombieSplatter = engine.soundEffectCollection.get("sounds/SoundFX_ZombieExplosion1.wav");
            carHit = engine.soundEffectCollection.get("sounds/car_hit.wav");
            fleshHit = engine.soundEffectCollection.get("sounds/flesh_hit.wav");
            // Both smart bomb collision areas start at offset (0,0) and are active from the start;
            // only their sizes differ.
            smartBombCollisionAreas[0] = new CollisionArea();
            smartBombCollisionAreas[0].active = true;
            smartBombCollisionAreas[0].pos.x = 0;
            smartBombCollisionAreas[0].pos.y = 0;
            smartBombCollisionAreas[0].size.x = 194;
            smartBombCollisionAreas[0].size.y = 112;
            smartBombCollisionAreas[1] = new CollisionArea();
            smartBombCollisionAreas[1].active = true;
            smartBombCollisionAreas[1].pos.x = 0;
            smartBombCollisionAreas[1].pos.y = 0;
            smartBombCollisionAreas[1].size.x = 64;
            smartBombCollisionAreas[1].size.y = 60;
            player = new Player(this, gameObjectPropertiesCollection, engine.soundEffectCollection, engine.imageCollection, engine);
            this.introMusic = engine.musicCollection.get("sounds/Z_SludgeTheme1.mp3");
            this.titleMusic = engine.musicCollection.get("sounds/music.mp3");
            this.stage1Music = engine.musicCollection.get("sounds/Z_SomethingIsDifferent1.mp3");
            sparkPart.setProperties(gameObjectPropertiesCollection.get("spark.g2d"));
            sparkScript = engine.getScriptCollection().get("spark.txt");
            gorePart.setProperties(gameObjectPropertiesCollection.get("gore_part.g2d"));
            goreLargePart.setProperties(gameObjectPropertiesCollection.get("gore_arm.g2d"));
            goreScript = engine.getScriptCollection().get("gore.txt");
            goreScript45 = engine.getScriptCollection().get("gore45.txt");
            // Alternating the two scripts means an even gore animation moves with gore.txt and an
            // odd one with gore45.txt.
            goreScripts[0] = goreScript;
            goreScripts[1] = goreScript45;
            goreScripts[2] = goreScript;
            goreScripts[3] = goreScript45;
            goreScripts[4] = goreScript;
            goreScripts[5] = goreScript45;
            goreScripts[6] = goreScript;
            pickup.setProperties(gameObjectPropertiesCollection.get("pickups.g2d"));
            spreadPickupScript = engine.getScriptCollection().get("spread_pickup.txt");
            spreadPickupCoinScript = engine.getScriptCollection().get("spread_pickup_coin.txt");
            // Registers the "carexplosion" effect that smartBombArea and a dying
            // barrel_make_hole_in_wall object activate by name.
            engine.particleEffectManager.load("carexplosion", "particles/Particles_CarExplosion2.txt", 20, 20, engine.imageCollection);
            setupObstaclesForObjects(engine, gameObjectPropertiesCollection);
            bossManager = new BossManager(engine.imageCollection, engine, gameObjectPropertiesCollection);
            // A continue is offered only when both saved keys load non-null; these are the same
            // keys that saveProgress writes. If either is missing, continueData keeps its
            // defaults.
            string st = StaticHolder.resources.loadString("zc_stage");
            string coins = StaticHolder.resources.loadString("zc_coins");
            if (st != null && coins != null)
            {
                continueData.stage = StaticHolder.resources.parseIntFromString(st);
                continueData.coins = StaticHolder.resources.parseIntFromString(coins);
                continueData.hasContinue = true;
                continueData.setContinueText();
            }
            // One z-sort strategy instance is shared by the playing and shop states.
            ZSortStrategyBasedOnY zsb = new ZSortStrategyBasedOnY(270, 0.5f, 3.5f);
            statePlaying = new ZombieStatePlaying(this, bossManager, scoreDisplayManager, player, engine, zsb);
            stateShop = new ZombieStateShop(this, engine, player, zsb);
            stateTitle = new ZombieStateTitle(this, engine);
            stateInterlude = new ZombieStateInterlude(this, engine, player);
            stateManager = new ZombieStateManager(4, engine);
            stateManager.add(STATE_TITLE, stateTitle);
            stateManager.add(STATE_PLAYING, statePlaying);
            stateManager.add(STATE_INTERLUDE, stateInterlude);
            stateManager.add(STATE_SHOP, stateShop);
            // test is read only here, so changing it later has no effect on the starting state.
            if (test)
            {
                stateManager.set(STATE_PLAYING);
            }
            else
            {
                stateManager.set(STATE_TITLE);
            }
        }

        /// <summary>
        /// Attaches obstacle shapes to object properties. One box shape is shared by crate,
        /// cardboard box and safe; one car shape by parked car and truck; the bus has its own; one
        /// CircleObstacle(16) is shared by the barrel and every character type. Characters, and the
        /// dog, also get obstacleCollisionActive set, while the crates, vehicles and barrel only
        /// receive a shape; the dog receives the flag but no shape.
        /// </summary>
        private void setupObstaclesForObjects(Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
            RhombUnRotatedObstacle carObstacle = new RhombUnRotatedObstacle();
            carObstacle.x0 = -103;
            carObstacle.x1 = -83;
            carObstacle.y0 = -3;
            carObstacle.y1 = 37;
            carObstacle.width = 176;

            RhombUnRotatedObstacle busObstacle = new RhombUnRotatedObstacle();
            busObstacle.x0 = -123;
            busObstacle.y0 = -3;
            busObstacle.x1 = -98;
            busObstacle.y1 = 47;
            busObstacle.width = 222;

            // A single instance is attached to all the properties below, so a change to it affects
            // all of them.
            ObstacleArea zombieObstacle = new CircleObstacle(16);

            RhombUnRotatedObstacle boxObstacle = new RhombUnRotatedObstacle();
            boxObstacle.x0 = -32;
            boxObstacle.x1 = -23;
            boxObstacle.y0 = -8;
            boxObstacle.y1 = 10;
            boxObstacle.width = 56;

            GameObjectProperties crateProperties = gameObjectPropertiesCollection.get("crate.g2d");
            crateProperties.setAsObstacle(boxObstacle);
            GameObjectProperties cardboardeti = gameObjectPropertiesCollection.get("cardboard_box.g2d");
            cardboardeti.setAsObstacle(boxObstacle);
            GameObjectProperties safeti = gameObjectPropertiesCollection.get("safe.g2d");
            safeti.setAsObstacle(boxObstacle);
            GameObjectProperties barrelProperties = gameObjectPropertiesCollection.get("barrel.g2d");
            barrelProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties carProperties = gameObjectPropertiesCollection.get("car_parked.g2d");
            carProperties.setAsObstacle(carObstacle);
            GameObjectProperties carTruckProperties = gameObjectPropertiesCollection.get("truck.g2d");
            carTruckProperties.setAsObstacle(carObstacle);
            GameObjectProperties busProperties = gameObjectPropertiesCollection.get("bus.g2d");
            busProperties.setAsObstacle(busObstacle);
            GameObjectProperties zombieProperties = gameObjectPropertiesCollection.get("allen1.g2d");
            zombieProperties.obstacleCollisionActive = true;
            zombieProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties bruteProperties = gameObjectPropertiesCollection.get("brute.g2d");
            bruteProperties.obstacleCollisionActive = true;
            bruteProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties zombeThreeProperties = gameObjectPropertiesCollection.get("allen3.g2d");
            zombeThreeProperties.obstacleCollisionActive = true;
            zombeThreeProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties zombieFiveProperties = gameObjectPropertiesCollection.get("allen5.g2d");
            zombieFiveProperties.obstacleCollisionActive = true;
            zombieFiveProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties fastZombieProperties = gameObjectPropertiesCollection.get("zombie_fast.g2d");
            fastZombieProperties.obstacleCollisionActive = true;
            fastZombieProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties ralphProperties = gameObjectPropertiesCollection.get("ralph.g2d");
            ralphProperties.obstacleCollisionActive = true;
            ralphProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties ralphBossProperties = gameObjectPropertiesCollection.get("ralph_boss.g2d");
            ralphBossProperties.obstacleCollisionActive = true;
            ralphBossProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties zombieKidProperties = gameObjectPropertiesCollection.get("zombie_kid.g2d");
            zombieKidProperties.obstacleCollisionActive = true;
            zombieKidProperties.setAsObstacle(zombieObstacle);
            GameObjectProperties dogProperties = gameObjectPropertiesCollection.get("dog.g2d");
            dogProperties.obstacleCollisionActive = true;
        }

        public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            return false;
        }

        public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            return null;
        }

        /// <summary>
        /// Returns true for every pattern without looking at the variables.
        /// </summary>
        public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables)
        {
            return true;
        }

        /// <summary>
        /// Bosses are handed off and return early. Other objects get creation-time tweaks chosen by
        /// their properties name: zombie kids sometimes play a vocal sound, and barrels get a
        /// random appearance.
        /// </summary>
        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
            if (gameObject.extraInteger == BOSS_EXTRA_INTEGER)
            {
                bossManager.bossTime(gameObject);
                return;
            }
            if ("zombie_kid.g2d".Equals(gameObject.propertiesName))
            {
                // For random() in [0,1), i is 0 to 3, so only one of the four outcomes plays vocal
                // sound 5.
                int i = (int)(StaticHolder.math.random() * 4.0);
                if (i == 2)
                {
                    statePlaying.vocalSound(5, engine);
                }
            }

            if ("barrel.g2d".Equals(gameObject.propertiesName))
            {
                // Gives values 0 to 4; mapping 1 to 0 means animation 1 never appears and
                // animation 0 comes up twice as often: 0 has a 2/5 chance, and 2, 3 and 4 each
                // have 1/5.
                int animation = (int)(StaticHolder.math.random() * 5.0);
                if (animation == 1)
                {
                    animation = 0;
                }
                gameObject.animationRunnerVariables.setAnimation(animation);
            }
        }

        /// <summary>
        /// gameObject1 is the object being hit and gameObject2 the object hitting it, except in the
        /// pickups check, which looks at gameObject2. The branches are tested in order, and the
        /// first matching branch that returns decides the result. The method returns true only when
        /// the player torso is hit and player.hit accepts it; every other path returns false.
        /// </summary>
        public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            if (
               "dog.g2d".Equals(gameObject1.propertiesName) ||
               "brute.g2d".Equals(gameObject1.propertiesName) ||
               "ralph_boss.g2d".Equals(gameObject1.propertiesName) ||
               "zombie_kid.g2d".Equals(gameObject1.propertiesName)
                )
            {
                fleshHit.play(1, false);
                splatterIfHitBySpecialAttack(gameObject1, gameObject2);
                return false;
            }
            if ("ralph.g2d".Equals(gameObject1.propertiesName))
            {

                fleshHit.play(1, false);
                // When energy is below 600, ralph splatters once, switches to animation 2, stops
                // moving and has its script replaced. The animation check keeps this from
                // repeating on later hits.
                if (gameObject1.energy < 600 && gameObject1.animationRunnerVariables.animation != 2)
                {
                    splatter(gameObject1);
                    gameObject1.animationRunnerVariables.setAnimation(2);
                    gameObject1.movement.speed = 0;
                    gameObject1.scriptHolder[0].init(nullScript);
                }
                splatterIfHitBySpecialAttack(gameObject1, gameObject2);
                return false;
            }
            // Checked only after the character branches above have returned, so a pickup touching
            // one of those characters is never collected.
            if ("pickups.g2d".Equals(gameObject2.propertiesName))
            {
                player.pickup(gameObject2);
                return false;
            }
            if ("player_torso.g2d".Equals(gameObject1.propertiesName))
            {
                // If player.hit returns false, the torso falls through the remaining checks, none
                // of which match it, and the method ends returning false.
                if (player.hit(gameObject2.position.x))
                {
                    return true;
                }
            }
            // Truck, bus, lightpole and safe hits do not return here; they fall through to the
            // later checks, which don't match these names, and reach the final return false.
            if
            (
                "truck.g2d".Equals(gameObject1.propertiesName) ||
                "bus.g2d".Equals(gameObject1.propertiesName) ||
                "lightpole.g2d".Equals(gameObject1.propertiesName) ||
                "safe.g2d".Equals(gameObject1.propertiesName)
            )
            {
                carHit.play(1, false);
                sparkIfHitBySpecialAttack(gameObject1, gameObject2);
            }
            if ("car_parked.g2d".Equals(gameObject1.propertiesName))
            {
                carHit.play(1, false);
                sparkIfHitBySpecialAttack(gameObject1, gameObject2);
                // A parked car below 600 energy switches from animation 0 to 2 once; any other
                // current animation is left unchanged.
                if (gameObject1.energy < 600 && gameObject1.animationRunnerVariables.animation == 0)
                {
                    gameObject1.animationRunnerVariables.setAnimation(2);
                }
                return false;
            }
            if ("barrel.g2d".Equals(gameObject1.propertiesName) ||
                "barrel_make_hole_in_wall.g2d".Equals(gameObject1.propertiesName))
            {
                carHit.play(1, false);
                return false;
            }
            // For animations below 4 each hit steps the animation by 2, so 0 becomes 2, 1 becomes
            // 3, 2 becomes 4 and 3 becomes 5; at 4 or above only gore is added. A hitter whose
            // extraInteger is 9999, the value smartBombArea gives its blast object, sets animation
            // 7 with the flame sound instead.
            if (
                "allen1.g2d".Equals(gameObject1.propertiesName) ||
                "allen3.g2d".Equals(gameObject1.propertiesName) ||
                "allen5.g2d".Equals(gameObject1.propertiesName)
                )
            {
                fleshHit.play(1, false);
                splatterIfHitBySpecialAttack(gameObject1, gameObject2);
                int animation = gameObject1.animationRunnerVariables.animation;
                if (animation < 4)
                {
                    splatter(gameObject1);
                    if(gameObject2.extraInteger == 9999)
                    {
                        zombieFlame.play(1, false);
                        gameObject1.animationRunnerVariables.setAnimation(7);
                    }
                    else {
                        gameObject1.animationRunnerVariables.setAnimation(animation + 2);
                    }
                }
                else {
                    splatter(gameObject1);
                }
                return false;
            }
            // Fast zombies only splatter, with no hit sound and no animation change.
            if ("zombie_fast.g2d".Equals(gameObject1.propertiesName))
            {
                splatter(gameObject1);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Computes the midpoint as (attacker - target) * 0.5 + target. For example, an attacker at
        /// (100,40) and a target at (60,20) give (40,20) * 0.5 = (20,10), plus (60,20) = (80,30).
        /// The midpoint is always computed, but gore is only spawned for the special-attack
        /// extraInteger.
        /// </summary>
        private void splatterIfHitBySpecialAttack(GameObject gameObject, GameObject specialAttackObject)
        {
            tempSplxxObj.position.init(specialAttackObject.getPositionsInWorldSpace(getBackgroundPosition()));
            tempSplxxObj.position.sub(gameObject.getPositionsInWorldSpace(getBackgroundPosition()));
            tempSplxxObj.position.mul(0.5f);
            tempSplxxObj.position.add(gameObject.getPositionsInWorldSpace(getBackgroundPosition()));
            if (specialAttackObject.extraInteger == SPECIAL_ATTACK_EXTRA_INTEGER)
            {
                splatter(tempSplxxObj);
            }
        }

        /// <summary>
        /// Same midpoint calculation as splatterIfHitBySpecialAttack, but spawns sparks, which
        /// collisionOccured uses for vehicles, the lightpole and the safe.
        /// </summary>
        private void sparkIfHitBySpecialAttack(GameObject gameObject, GameObject specialAttackObject)
        {
            tempSplxxObj.position.init(specialAttackObject.getPositionsInWorldSpace(getBackgroundPosition()));
            tempSplxxObj.position.sub(gameObject.getPositionsInWorldSpace(getBackgroundPosition()));
            tempSplxxObj.position.mul(0.5f);
            tempSplxxObj.position.add(gameObject.getPositionsInWorldSpace(getBackgroundPosition()));
            if (specialAttackObject.extraInteger == SPECIAL_ATTACK_EXTRA_INTEGER)
            {
                spark(tempSplxxObj);
            }
        }

        /// <summary>
        /// True for the three allen variants, the same set that collisionOccured treats with the
        /// step-by-two hit animations.
        /// </summary>
        private bool isThreeHitter(GameObject gameObject)
        {
            return
               "allen1.g2d".Equals(gameObject.propertiesName) ||
               "allen3.g2d".Equals(gameObject.propertiesName) ||
               "allen5.g2d".Equals(gameObject.propertiesName);
        }

        /// <summary>
        /// Places a single pickup at the dying object's world position with no movement script; its
        /// animation selects the pickup type.
        /// </summary>
        private void pickupSingle(GameObject gameObject1, Engine engine, int pickupType)
        {
            int animation = pickupType;
            pickup.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
            pickup.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y;
            tmp = engine.gameObjectManager.addObject(5, pickup, nullScript);
            tmp.animationRunnerVariables.setAnimation(animation);
            tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
        }

        /// <summary>
        /// Spawns numPickups pickups at the same point; for zero nothing is spawned. Non-coin
        /// pickups always use spreadPickupScript. Coins use spreadPickupCoinScript, except at the
        /// maximum multiplier, where they switch to spreadPickupScript and their animation moves
        /// from 6 to 8.
        /// </summary>
        private void pickupSpread(GameObject gameObject1, Engine engine, int numPickups, int pickupType)
        {
            for (int i = 0; i < numPickups; i++)
            {
                int animation = pickupType;
                pickup.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
                pickup.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y;
                if (pickupType == PICKUP_COIN_ANIM)
                {
                    if (player.isMultiplierMax())
                    {
                        animation += 2;
                        tmp = engine.gameObjectManager.addObject(5, pickup, spreadPickupScript);
                    }
                    else {
                        tmp = engine.gameObjectManager.addObject(5, pickup, spreadPickupCoinScript);
                    }
                }
                else {
                    tmp = engine.gameObjectManager.addObject(5, pickup, spreadPickupScript);
                }
                tmp.animationRunnerVariables.setAnimation(animation);
                tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
            }
        }

        /// <summary>
        /// Plays the splatter sound and spawns seven large parts within ±10 of the object's world
        /// position. Each part's animation, 4 to 6, also picks its script from goreScripts: 4 and 6
        /// use gore.txt and 5 uses gore45.txt.
        /// </summary>
        private void splinter(GameObject gameObject1)
        {
            zombieSplatter.play(1, false);
            for (int i = 0; i < NUM_SPLINTER_PARTS; i++)
            {
                // For random() in [0,1) this gives 4, 5 or 6, which stays inside the 7-slot
                // goreScripts array.
                int animation = 4 + (int)(StaticHolder.math.random() * 3.0);
                goreLargePart.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
                goreLargePart.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y;
                goreLargePart.position.x += (float)(StaticHolder.math.random() * 20.0) - 10;
                goreLargePart.position.y += (float)(StaticHolder.math.random() * 20.0) - 10;
                tmp = engine.gameObjectManager.addObject(4, goreLargePart, goreScripts[animation]);
                tmp.animationRunnerVariables.setAnimation(animation);
                tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
            }
        }

        /// <summary>
        /// Spawns nine spark parts 32 units above the object with ±10 jitter, all with animation 0.
        /// They are taken out of z-sorting and pinned to z 4. No sound is played here; callers play
        /// the hit sound.
        /// </summary>
        private void spark(GameObject gameObject1)
        {
            for (int i = 0; i < NUM_SPARK_PARTS; i++)
            {
                int animation = 0;
                sparkPart.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
                sparkPart.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y - 32;
                sparkPart.position.x += (float)(StaticHolder.math.random() * 20) - 10;
                sparkPart.position.y += (float)(StaticHolder.math.random() * 20) - 10;
                tmp = engine.gameObjectManager.addObject(4, sparkPart, sparkScript);
                tmp.animationRunnerVariables.setAnimation(animation);
                tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
                tmp.zSortable = false;
                tmp.z = 4;
            }
        }

        /// <summary>
        /// Spawns three small gore parts 40 units above the object, each with a random angle from 0
        /// to 360, a random speed from 0 to 0.9 and a random animation from 0 to 3, and no script.
        /// It then spawns three large parts whose random animation from 0 to 3 also selects their
        /// gore script. The angle and speed stay on the gorePart template between calls.
        /// </summary>
        private void splatter(GameObject gameObject1)
        {
            zombieSplatter.play(1, false);
            for (int i = 0; i < NUM_GORE_PARTS; i++)
            {
                gorePart.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
                gorePart.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y - 40;
                gorePart.position.x += (float)(StaticHolder.math.random() * 20.0) - 10;
                gorePart.position.y += (float)(StaticHolder.math.random() * 20.0) - 10;
                gorePart.movement.angle = (float)StaticHolder.math.random() * 360;
                gorePart.movement.speed = (float)StaticHolder.math.random() * 0.9f;
                tmp = engine.gameObjectManager.addObject(4, gorePart, nullScript);
                int animation = (int)(StaticHolder.math.random() * 4.0);
                tmp.animationRunnerVariables.setAnimation(animation);
                tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
            }
            for (int i = 0; i < NUM_GORE_LARGE_PARTS; i++)
            {
                int animation = (int)(StaticHolder.math.random() * 4);
                goreLargePart.position.x = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).x;
                goreLargePart.position.y = gameObject1.getPositionsInWorldSpace(getBackgroundPosition()).y;
                goreLargePart.position.x += (float)(StaticHolder.math.random() * 20.0) - 10;
                goreLargePart.position.y += (float)(StaticHolder.math.random() * 20.0) - 10;
                tmp = engine.gameObjectManager.addObject(4, goreLargePart, goreScripts[animation]);
                tmp.animationRunnerVariables.setAnimation(animation);
                tmp.relative.setNew(RelativeType.WORLD, tmp, getBackgroundPosition());
            }
        }

        /// <summary>
        /// Reacts to a destroyed object according to its properties name. Branches that return skip
        /// the final giveScore call; the crate, box, safe and dog branches, and any unmatched name,
        /// fall through to it.
        /// </summary>
        public void objectDead(GameObject go, Engine e)
        {
            if ("main_bullet.g2d".Equals(go.propertiesName))
            {
                if
                (
                    "car_parked.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "barrel.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "barrel_make_hole_in_wall.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "crate.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "bus.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "lightpole.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "safe.g2d".Equals(go.lastHitBy.propertiesName) ||
                    "truck.g2d".Equals(go.lastHitBy.propertiesName)
                )
                {
                    // A bullet that last hit a car, barrel, crate, bus, lightpole, safe or truck
                    // switches to animation 2. Every dying bullet leaves z-sorting at z 4 and
                    // gives no score.
                    go.animationRunnerVariables.animation = 2;
                }
                go.zSortable = false;
                go.z = 4;
                return;
            }
            else if ("player_torso.g2d".Equals(go.propertiesName))
            {
                // Six splatters around the torso: two at the starting y, two 16 units higher and
                // two 16 units lower. The offsets −16, +32 and −16 add up to zero, so the position
                // ends where it started before player.dead and doGameOver run.
                splatter(go);
                splatter(go);
                go.position.y -= 16;
                splatter(go);
                splatter(go);
                go.position.y += 32;
                splatter(go);
                splatter(go);
                go.position.y -= 16;
                player.dead();
                statePlaying.doGameOver();
                return;
            }
            else if ("car_parked.g2d".Equals(go.propertiesName) || "truck.g2d".Equals(go.propertiesName) || "bus.g2d".Equals(go.propertiesName))
            {
                // Vehicles explode at their own position using smart bomb animation 0, are
                // deactivated and give score.
                smartBombArea(go, e, 0, 0, 0);
                go.active = false;
                giveScore(go);
                return;
            }
            else if ("barrel_make_hole_in_wall.g2d".Equals(go.propertiesName))
            {
                // This barrel only shows the explosion particles, 24 units above itself; there is
                // no blast, no sound and no score.
                e.particleEffectManager.activate("carexplosion", go.position.x, go.position.y - 24, go.z + 0.5f);
                return;
            }
            else if ("barrel.g2d".Equals(go.propertiesName))
            {
                // Regular barrels explode 8 units higher than vehicles and use smart bomb
                // animation 1.
                smartBombArea(go, e, 0, -8, 1);
                giveScore(go);
                return;
            }
            else if ("cardboard_box.g2d".Equals(go.propertiesName) || "crate.g2d".Equals(go.propertiesName) || "safe.g2d".Equals(go.propertiesName))
            {
                // Breakables always splinter; what they drop depends on extraInteger, and a value
                // with no match drops nothing.
                splinter(go);
                if (go.extraInteger == PICKUP_COIN_XI)
                {
                    pickupSpread(go, e, 5, PICKUP_COIN_ANIM);
                }
                else if (go.extraInteger == PICKUP_LARGE_HEALTH_XI)
                {
                    pickupSingle(go, e, PICKUP_LARGE_HEALTH_ANIM);
                }
                else if (go.extraInteger == PICKUP_SMALL_HEALTH_XI)
                {
                    pickupSingle(go, e, PICKUP_SMALL_HEALTH_ANIM);
                }
                else if (go.extraInteger == PICKUP_PISTOL_XI)
                {
                    pickupSingle(go, e, PICKUP_PISTOL_ANIM);
                }
                else if (go.extraInteger == PICKUP_UZI_XI)
                {
                    pickupSingle(go, e, PICKUP_UZI_ANIM);
                }
                else if (go.extraInteger == PICKUP_SHOTGUN_XI)
                {
                    pickupSingle(go, e, PICKUP_SHOTGUN_ANIM);
                }
                else if (go.extraInteger == PICKUP_AMMO_XI)
                {
                    // An ammo drop becomes ten coins when the player has no equipped weapon.
                    if (player.hasEquipedWeapon())
                        pickupSingle(go, e, PICKUP_AMMO_ANIM);
                    else {
                        pickupSpread(go, e, 10, PICKUP_COIN_ANIM);
                    }
                }
            }
            else if ("dog.g2d".Equals(go.propertiesName))
            {
                // Three splatters stepping 8 right and 12 down each time; the final −16 and −24
                // undo the two steps, restoring the dog's position.
                splatter(go);
                go.position.y += 12;
                go.position.x += 8;
                splatter(go);
                go.position.y += 12;
                go.position.x += 8;
                splatter(go);
                go.position.y -= 24;
                go.position.x -= 16;
            }
            giveScore(go);
        }

        /// <summary>
        /// Only objects with objectType 0 give score. The object's relative mode and position are
        /// copied into tmp2 and converted to screen space against the background offset, then
        /// passed with go.score and this object to player.addScore.
        /// </summary>
        private void giveScore(GameObject go)
        {
            if (go.objectType != 0)
            {
                return;
            }
            tmp2.relative.value = go.relative.value;
            tmp2.position.init(go.position);
            tmp2.toScreenSpace(position);
            player.addScore(go.score, tmp2.position, this);
        }

        /// <summary>
        /// Shows the explosion particles at the object's position plus (x,y), at z go.z + 0.5, and
        /// plays the explosion sound. It then sets up smartBombObject from go with the two fixed
        /// collision areas and extraInteger 9999, which collisionOccured checks to pick the flame
        /// animation for allen zombies. gameObjectManager.smartBombArea is then run twice with
        /// different argument pairs.
        /// </summary>
        private void smartBombArea(GameObject go, Engine e, int x, int y, int animation)
        {
            e.particleEffectManager.activate("carexplosion", go.position.x + x, go.position.y + y, go.z + 0.5f);
            carExplosionSound.play(1, false);
            smartBombObject.init(0, go, nullScript, 0);
            smartBombObject.animationRunnerVariables.animation = animation;
            smartBombObject.collisionAreas = smartBombCollisionAreas;
            smartBombObject.collisionActive = true;
            smartBombObject.extraInteger = 9999;
            e.gameObjectManager.smartBombArea(30, 200, smartBombObject, 0, smartBombObject, false, getBackgroundPosition());
            e.gameObjectManager.smartBombArea(90, 100, smartBombObject, 0, smartBombObject, false, getBackgroundPosition());
        }

        public void draw(Engine engine)
        {
            stateManager.draw(engine);
        }

        public void drawPressStartScreen(Engine engine)
        {
        }

        public bool shouldQuit()
        {
            return shouldQuitB;
        }

        /// <summary>
        /// Background layer 3 is never drawn; every other layer is.
        /// </summary>
        public bool willDrawLayer(BackgroundLayerData backgroundLayerData)
        {
            if (backgroundLayerData.layerIndex == 3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the "${continue_game_text}" token is resolved, to the saved continue text; any
        /// other text gives null.
        /// </summary>
        public ColoredCharacterIntArray getText(string text)
        {
            if ("${continue_game_text}".Equals(text))
            {
                return toCCIA(continueData.continueText);
            }
            return null;
        }

        /// <summary>
        /// Builds a character array sized to the text length and fills it with the text in white.
        /// </summary>
        private ColoredCharacterIntArray toCCIA(string txt)
        {
            ColoredCharacterIntArray triangle = new ColoredCharacterIntArray(txt.Length);
            triangle.add(txt, Font.WHITE);
            return triangle;
        }

        public V2 getScreenSizeInTiles()
        {
            return screenSizeInTiles;
        }

        public void removed(GameObject gameObject, Engine engine) { }
        public V2 getPlayerPosInScreenSpace()
        {
            return player.getPosition();
        }

        /// <summary>
        /// Returns the same script for every pattern type.
        /// </summary>
        public Script getBulletPatternScript(int type)
        {
            return nullScript;
        }

        /// <summary>
        /// Converts the given coordinates to world space by adding the background offset and
        /// raising y by 43, the same offset used in the shadow set for ralph_shot.g2d. It returns
        /// one shared object for every call and type, so each call overwrites the previous
        /// position.
        /// </summary>
        public GameObject getBulletPatternGameObject(int type, float x, float y)
        {
            bulletPatternObject.position.x = x + getBackgroundPosition().x;
            bulletPatternObject.position.y = (y + getBackgroundPosition().y) - 43;
            bulletPatternObject.z = 4;
            bulletPatternObject.relative.value = RelativeType.WORLD;
            return bulletPatternObject;
        }

        public GameObject getPlayerObjectForAim(GameObject gameObject)
        {
            return player.getPlayerObject();
        }

        /// <summary>
        /// Returns the live field rather than a copy, so callers see later changes to the offset.
        /// </summary>
        public V2 getBackgroundPosition()
        {
            return this.position;
        }

        public V4 getClippingArea()
        {
            return clip;
        }

        public bool shouldRunShowingWindow()
        {
            return !gamePaused;
        }

        /// <summary>
        /// The parameter player shadows the field, hence this.player below. Input is applied only
        /// for player index 0, only while STATE_PLAYING is current, and not while paused.
        /// </summary>
        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
            if (gamePaused)
            {
                return;
            }
            if (player == 0 && stateManager.isState(STATE_PLAYING))
            {
                this.player.update(inputAdapter, engine, position);
            }
        }

        /// <summary>
        /// Always returns true after handing the frame to the current state.
        /// </summary>
        public bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            stateManager.update(engine, InputAdapters);
            return true;
        }

        public bool shouldEngineControlledObjectAndBackgroundBeUpdated()
        {
            return true;
        }

        /// <summary>
        /// Sets the first two slots to 100, so the array passed in needs at least two elements.
        /// </summary>
        public void energyDecrease(int[] energyDecreses)
        {
            energyDecreses[0] = 100;
            energyDecreses[1] = 100;
        }

        public void addScoreDisplay(int score, int multiplier, V2 screenPosition)
        {
            scoreDisplayManager.add(screenPosition, score, multiplier);
        }


        public void gotFocused(WindowComponent component) { }
        public void gotPressed(WindowButton component, int button, int controllerIndex) { }

        /// <summary>
        /// Forwards window actions to whichever state is current, together with the manager, so a
        /// state can switch states itself.
        /// </summary>
        public void actionFired(string action, string parameter, int controllerIndex)
        {
            stateManager.getState().actionFired(stateManager, engine, action, parameter, controllerIndex);
        }

        public ContinueData getContinueData()
        {
            return continueData;
        }

        public void setPaused(bool b)
        {
            this.gamePaused = b;
        }

        /// <summary>
        /// Writes stage and coins as decimal strings under the keys engineInitialized reads.
        /// hasContinue is not stored; on load it is derived from both keys being present.
        /// </summary>
        public void saveProgress()
        {
            StaticHolder.resources.saveString((continueData.stage + ""), "zc_stage");
            StaticHolder.resources.saveString((continueData.coins + ""), "zc_coins");
        }

        /// <summary>
        /// bulletPattern indexes bulletPatternSequences, where only slot 0 is filled here. A single
        /// init-variables object is reused for every call; the angle is reset to 0 and the start
        /// position is copied from gameObject.position before the pattern is emitted.
        /// </summary>
        public void fireBulletPattern(int bulletPattern, GameObject gameObject)
        {
            bulletPatternInitVariables.angle = 0;
            bulletPatternInitVariables.bulletPatternSequence = bulletPatternSequences[bulletPattern];
            bulletPatternInitVariables.gameObject = gameObject;
            bulletPatternInitVariables.position.init(gameObject.position);
            engine.gameObjectManager.emitBulletPattern(bulletPatternInitVariables, false);
        }

        public void quickInit(){ }
    }
}
