/*
 * Controls the player knight of an auto-running slash game. The constructor loads the knight,
 * sword-area and fire object templates, plus a normal and a gold image for each body part. init
 * spawns the knight, and after that update runs once per frame: it moves the knight forward, keeps
 * the background following it vertically, handles the one-button jump and air slash, and sweeps
 * enemies with the sword area after a slash. The gold sword and gold body are shown by swapping
 * images inside the shared "main.p2d" animation, and knightHit uses the gold body as a one-hit
 * shield.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.games.knightslash.states;

namespace com.alrania.games.knightslash
{
    public class KnightBoy
    {
        /// <summary>
        /// Template passed to addObject by init; knightObject holds the object that addObject
        /// returns and that update drives.
        /// </summary>
        private GameObject knightInit = new GameObject();
        /// <summary>
        /// Template for the gold-sword shot. The constructor sets its speed to 15 and its angle to
        /// 180 once, and every mainFire reuses it.
        /// </summary>
        private GameObject mainFireGameObject = new GameObject();

        /// <summary>
        /// Bounds for isEnemyWithinRange: an enemy must be more than SWORD_RANGE_MIN ahead in x and
        /// closer than SWORD_RANGE_MAX.
        /// </summary>
        public const float SWORD_RANGE_MIN = 80;
        public const float SWORD_RANGE_MAX = 340;

        /// <summary>
        /// Animation numbers that init and the slash set on the knight.
        /// </summary>
        private const int IDLE = 4;
        private const int SLASH = 5;

        private Engine engine;
        private GameObject knightObject;
        /// <summary>
        /// Updates left before releasing the button can cut a jump short. It keeps counting below
        /// zero.
        /// </summary>
        private int jumpCounter;
        private Platforms platforms;
        private Script script = new Script();
        /// <summary>
        /// Updates left in the current slash; button input is ignored while it is above zero.
        /// </summary>
        private int slashCounter;
        private SlashGame slashGame;
        /// <summary>
        /// Updates left in which the sword area is applied after a slash.
        /// </summary>
        private int smartBombCounter;
        private GameObject swordArea = new GameObject();

        private Image2D goldSword;
        private Image2D goldBody;
        private Image2D goldLeftArm;
        private Image2D goldRightArm;
        private Image2D goldLeftLeg;
        private Image2D goldRightLeg;
        private Image2D goldLeftFoot;
        private Image2D goldRightFoot;

        public bool hasGoldBody;
        public bool hasGoldSword;
        private Image2D sword;
        private Image2D body;
        private Image2D leftArm;
        private Image2D rightArm;
        private Image2D leftLeg;
        private Image2D rightLeg;
        private Image2D leftFoot;
        private Image2D rightFoot;

        /// <summary>
        /// Updates of invulnerability after the gold body absorbed a hit. The knight blinks while
        /// it runs.
        /// </summary>
        private int undeadCounter;

        public KnightBoy(Engine engine, Platforms platforms, SlashGame slashGame)
        {
            this.slashGame = slashGame;
            this.engine = engine;
            swordArea.setProperties(engine.getGameObjectPropertiesCollection().get("mainswordarea.g2d"));
            knightInit.setProperties(engine.getGameObjectPropertiesCollection().get("main.g2d"));
            mainFireGameObject.setProperties(engine.getGameObjectPropertiesCollection().get("main_fire.g2d"));
            mainFireGameObject.movement.speed = 15;
            mainFireGameObject.movement.angle = 180;
            this.platforms = platforms;
            goldSword = engine.imageCollection.getImage("main_gold_sword.png");
            goldBody = engine.imageCollection.getImage("main_body_gold.png");
            goldLeftArm = engine.imageCollection.getImage("main_leftarm_gold.png");
            goldRightArm = engine.imageCollection.getImage("main_rightarm_gold.png");
            goldLeftLeg = engine.imageCollection.getImage("main_leftleg_gold.png");
            goldRightLeg = engine.imageCollection.getImage("main_rightleg_gold.png");
            goldLeftFoot = engine.imageCollection.getImage("main_leftfoot_gold.png");
            goldRightFoot = engine.imageCollection.getImage("main_rightfoot_gold.png");
            
            sword = engine.imageCollection.getImage("main_sword.png");
            body = engine.imageCollection.getImage("main_body.png");
            leftArm = engine.imageCollection.getImage("main_leftarm.png");
            rightArm = engine.imageCollection.getImage("main_rightarm.png");
            leftLeg = engine.imageCollection.getImage("main_leftleg.png");
            rightLeg = engine.imageCollection.getImage("main_rightleg.png");
            leftFoot = engine.imageCollection.getImage("main_leftfoot.png");
            rightFoot = engine.imageCollection.getImage("main_rightfoot.png");
        }

        /// <summary>
        /// Changes images in the shared "main.p2d" animation, so everything drawn with that
        /// animation shows the gold sword.
        /// </summary>
        public void setGoldSword()
        {
            hasGoldSword = true;
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_sword.png", goldSword);
        }

        public void setNormalSword()
        {
            hasGoldSword = false;
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_sword.png", sword);
        }

        /// <summary>
        /// Swaps the body, arm, leg and foot images for the gold set; setNormalBody puts the normal
        /// set back.
        /// </summary>
        public void setGoldBody()
        {
            hasGoldBody = true;
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_body.png", goldBody);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftarm.png", goldLeftArm);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightarm.png", goldRightArm);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftfoot.png", goldLeftFoot);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightfoot.png", goldRightFoot);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftleg.png", goldLeftLeg);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightleg.png", goldRightLeg);
        }

        public void setNormalBody()
        {
            hasGoldBody = false;
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_body.png", body);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftarm.png", leftArm);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightarm.png", rightArm);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftfoot.png", leftFoot);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightfoot.png", rightFoot);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_leftleg.png", leftLeg);
            engine.animatedObjects.get("main.p2d").replaceAllImages("main_rightleg.png", rightLeg);
        }

        public void init()
        {
            // Resets the counters so a new run starts with no slash, sword-area or invulnerability
            // time left over.
            smartBombCounter = 0;
            slashCounter = 0;
            undeadCounter = 0;
            // The start x is pulled back by the game speed times 60; for example, speed 2 gives
            // 200 - 120 = 80.
            knightInit.position.x = 200 - slashGame.speed*60;
            knightInit.position.y = 400;
            knightInit.animationRunnerVariables.animation = IDLE;
            knightObject = engine.gameObjectManager.addObject(2, knightInit, script);
            knightObject.gravityRunner.setMaxClimbValue(60);
        }

        public void mainFire(V2 position)
        {
            // The shot starts offset from the given position by +260 in x and -30 in y.
            mainFireGameObject.position.init(position);
            mainFireGameObject.position.x += 260;
            mainFireGameObject.position.y -= 30;
            engine.gameObjectManager.addObject(3, mainFireGameObject, script);
        }

        public void update(WindowInputHelper inputAdapters, float speed, V2 backgroundPosition)
        {
            if (!knightObject.active) return;
            knightObject.alpha = 1;
            if (undeadCounter > 0)
            {
                undeadCounter--;
                // Blinks in two-update steps: counts 59 and 58 give alpha 0.5, and 57 and 56 give
                // 1.
                knightObject.alpha = ((undeadCounter % 4)>=2)?0.5f:1f;
            }
            knightObject.position.x += speed;
            // While the knight's y is below 200, the background follows it; for example, y 150
            // gives a background y of -50. Otherwise the background y stays at 0.
            if (knightObject.position.y < 200)
            {
                backgroundPosition.y = knightObject.position.y - 200;
            }
            else
            {
                backgroundPosition.y = 0;
            }
            if (slashCounter > 0)
            {
                slashCounter--;
                // When the 25-update slash ends, the sword area becomes active for 20 updates, and
                // a gold sword also fires a shot.
                if (slashCounter == 0)
                {
                    smartBombCounter = 20;
                    if (hasGoldSword)
                    {
                        mainFire(knightObject.position);
                    }
                }
            }
            if (smartBombCounter > 0)
            {
                smartBombCounter--;
                // The sword area is moved to the knight on every update while it is active.
                swordArea.position.init(knightObject.position);
                engine.gameObjectManager.smartBombArea(0, 2, swordArea, 0, knightObject, false, backgroundPosition);
            }
            if (slashCounter == 0)
            {
                if (inputAdapters.isPressedUnrepeated(14))
                {
                    // Pressing button 14 while falling or jumping slashes instead of jumping: the
                    // jump is cancelled, the slash animation plays followed by idle, gravity
                    // animations are overridden, and the method returns before the fall check. On
                    // the ground, or when the slash animation is already playing, the press starts
                    // a jump instead.
                    if (knightObject.animationRunnerVariables.animation != SLASH)
                    {
                        if (knightObject.gravityRunner.isFalling() || knightObject.gravityRunner.isJumping())
                        {
                            knightObject.gravityRunner.cancelJump(knightObject);
                            knightObject.animationRunnerVariables.setAnimationAndAfterAnimation(SLASH, IDLE);
                            knightObject.gravityRunner.setOverrideGravityAnimations(true);
                            slashCounter = 25;
                            return;
                        }
                    }
                    
                    knightObject.gravityRunner.setOverrideGravityAnimations(false);
                    // jumpCounter is set to 10 and decremented in this same update, so releasing
                    // the button can cancel the jump no sooner than ten updates after the press.
                    jumpCounter = 10;
                    knightObject.gravityRunner.initiateJump(knightObject, 10, false);
                }
                else if (!inputAdapters.isPressed(14) && knightObject.gravityRunner.isJumping())
                {
                    if (jumpCounter <= 0)
                    {
                        knightObject.gravityRunner.cancelJump(knightObject);
                    }
                }
                jumpCounter--;
            }
            // Falling past y 600 ends the run through slashGame.killKnight.
            if (knightObject.position.y > 600)
            {
                slashGame.killKnight(knightObject);
            }
        }

        public bool isEnemyWithinRange(V2 mainPosition)
        {
            RunningGameObjectCollection runningObjctsCollection = engine.gameObjectManager.getRunningObjects(0);
            // Scans every slot of running object group 0 and skips inactive objects.
            for (int i=0; i < RunningGameObjectCollection.MAX_NUMBER_OF_RUNNING_OBJECTS; i++)
            {
                GameObject gameObject = runningObjctsCollection.get(i);
                if (!gameObject.active) continue;
                if (!gameObject.active) continue;
                // Counts only objects made from "enemies.g2d" whose collisionWith is not 2, that
                // are more than SWORD_RANGE_MIN ahead in x, and that are closer than
                // SWORD_RANGE_MAX as measured by position.size.
                if (gameObject.position.x > mainPosition.x + SWORD_RANGE_MIN && "enemies.g2d".Equals(gameObject.propertiesName) && gameObject.collisionWith != 2)
                {
                    if (gameObject.position.size(mainPosition) < SWORD_RANGE_MAX)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the hit is absorbed, which is always the case during invulnerability.
        /// Outside invulnerability, any hit removes the gold sword. A gold body absorbs one hit: it
        /// is swapped back to normal, the knight gets 60 updates of invulnerability, the enemy
        /// loses one energy and the shatter explosion is shown. False means nothing absorbed the
        /// hit.
        /// </summary>
        public bool knightHit(GameObject enemy, GameObject main)
        {
            if (undeadCounter > 0)
            {
                return true;
            }
            if(hasGoldSword)
            {
                setNormalSword();
            }
            if(hasGoldBody)
            {
                setNormalBody();
                undeadCounter = 60;
                enemy.energy--;
                slashGame.createExplosionShatter(main, engine);
                return true;
            }
            return false;
        }

        public bool isDead()
        {
            // The knight counts as dead until init has spawned it.
            if (knightObject == null)
            {
                return true;
            }
            return !knightObject.active;
        }

        /// <summary>
        /// Reapplies the images of the shared animation so that they match hasGoldBody and
        /// hasGoldSword.
        /// </summary>
        public void setGoldIfEquiped()
        {
            if (hasGoldBody)
            {
                setGoldBody();
            }
            else
            {
                setNormalBody();
            }
            if (hasGoldSword)
            {
                setGoldSword();
            }
            else
            {
                setNormalSword();
            }
        }
    }
}
