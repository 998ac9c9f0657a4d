/*
 * A human-controlled player keeps nearly all of its state in a PlayerVariables object. Per-frame
 * update, spawning, hit checks and clearing are passed to PlayerUtil along with that object. The
 * constructor fills in tuning values, the sphere, the smart bomb, the pods and the scripts before
 * any of those delegated calls use them. This class itself tunes newly created shots by fire power
 * or by secondary weapon. It also draws the HUD, which shows the score and bars while the player
 * is active and a blinking press-start prompt while inactive.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.util;
using System;

namespace com.alrania.games
{
    public class HumanPlayer : BasePlayer
    {
        private PlayerUtil playerUtil;
        /// <summary>
        /// This is the shared state object; every PlayerUtil call receives it, so changes made
        /// there are seen here and the other way round.
        /// </summary>
        private PlayerVariables playerVariables;
        private string PRESS_START_TEXT;
        public HumanPlayer(string pressStartText, Engine engine, PlayerUtil playerUtil, PlayerVariables playerVariables,
            GameObjectProperties mainProp,
            String podPropName,
            int startX, int startY,
            GameObjectPropertiesCollection gameObjectPropertiesCollection,
            int playerNumber,
            ScriptCollection scriptCollection)
        {
            PRESS_START_TEXT = pressStartText;

            this.playerUtil = playerUtil;
            this.playerVariables = playerVariables;
            // These tuning values are written onto the supplied PlayerVariables, so they overwrite
            // whatever that object held before.
            playerVariables.DEFAULT_MOVE_SPEED = 1.5f;
            playerVariables.MAX_FIRE_POWER = 2;
            playerVariables.MAX_SHIELD_POWER = 1;
            // The character starts at the default move speed.
            playerVariables.mainCharacterSpeed = playerVariables.DEFAULT_MOVE_SPEED;
            playerVariables.mainSphere = new GameObject();
            playerVariables.mainSphere.setProperties(gameObjectPropertiesCollection.get("main_sphere.g2d"));

            playerVariables.smartBomb = new GameObject();
            playerVariables.smartBomb.setProperties(gameObjectPropertiesCollection.get("smart_bomb.g2d"));

            playerVariables.mainGubbeScript = new Script();
            playerVariables.mainProp = mainProp;
            playerVariables.mainCharacter = new GameObject();
            playerVariables.startX = startX;
            playerVariables.startY = startY;
            playerVariables.playerNumber = playerNumber;

            // The pod collection is built from podPropName, and makeDead clears it when a shield
            // is lost.
            playerVariables.mainPodCollection = new MainPodCollection(podPropName, gameObjectPropertiesCollection);
            playerVariables.mainSphereScript = scriptCollection.get("main_sphere.txt");
            playerVariables.homingScript = scriptCollection.get("main_homing.txt");
            // Only the first two jump power entries are set here, so jumpPowerValues needs at
            // least two slots.
            playerVariables.jumpPowerValues[0] = 5.4f;
            playerVariables.jumpPowerValues[1] = 6.1f;
        }

        public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar)
        {
            playerUtil.update(inputAdapter, engine, backgroundPosition, oscar, playerVariables, this);
        }

        public void createAndAddMainCharacter(Engine engine, V2 backgroundPosition)
        {
            playerUtil.createAndAddMainCharacter(engine, backgroundPosition, playerVariables);
        }

        public void clear()
        {
            playerUtil.clear(playerVariables);
        }

        /// <summary>
        /// This sets up a primary shot by firePower level: 0 gives energy 50, 1 gives 100 and 2
        /// gives 150, all at speed 8. Level 3 matches level 2 except for speed 10. Any other level
        /// leaves the object untouched.
        /// </summary>
        public void fireCreated(GameObject gameObject)
        {
            if (playerVariables.firePower == 0)
            {
                gameObject.energy = 50;
                gameObject.animationRunnerVariables.animation = 0;
                gameObject.movement.speed = 8f;
            }
            else if (playerVariables.firePower == 1)
            {
                gameObject.energy = 100;
                gameObject.animationRunnerVariables.animation = 2;
                gameObject.movement.speed = 8f;
            }
            else if (playerVariables.firePower == 2)
            {
                gameObject.energy = 150;
                gameObject.animationRunnerVariables.animation = 3;
                gameObject.movement.speed = 8f;
            }
            else if (playerVariables.firePower == 3)
            {
                gameObject.energy = 150;
                gameObject.animationRunnerVariables.animation = 3;
                gameObject.movement.speed = 10f;
            }
        }

        public bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gom)
        {
            // The cooldown test has no braces and guards the whole weapon chain. While the counter
            // is above zero, or when the weapon index is not 0 to 3, control reaches the final
            // return true. Otherwise the result is false for grenade, laser and rocket and true
            // for homing, which adds the object itself.
            if(playerVariables.lastFiredSecondaryWeaponCounter<=0)
            if (playerVariables.currentSecondaryWeapon == 0)
            {
                return fireGrenade(gameObject);
            }
            else if (playerVariables.currentSecondaryWeapon == 1)
            {
                return fireLaser(gameObject);
            }
            else if (playerVariables.currentSecondaryWeapon == 3)
            {
                return fireRocket(gameObject);
            }
            else if (playerVariables.currentSecondaryWeapon == 2)
            {
                return fireHoming(objectType, gameObject, gom);
            }
            return true;
        }


        private bool fireLaser(GameObject gameObject)
        {
            // This sets the cooldown that the guard in fireSecondaryWeaponCreated checks. It must
            // fall to zero or below before another secondary shot is set up.
            playerVariables.lastFiredSecondaryWeaponCounter = 10;
            gameObject.movement.speed = 12f;
            gameObject.energy = 20;
            gameObject.scale.x = 1f;
            gameObject.scale.y = 1f;
            return false;
        }

        private bool fireRocket(GameObject gameObject)
        {
            playerVariables.lastFiredSecondaryWeaponCounter = 10;
            gameObject.movement.speed = 6f;
            // With mirrored.x at 1 the angle is 135, and at -1 it is 45. Rotation and movement get
            // the same value so the sprite points the way it travels.
            gameObject.movement.angle = playerVariables.mainGubbe.mirrored.x * 45f + 90f;
            gameObject.rotation = playerVariables.mainGubbe.mirrored.x * 45f + 90f;
            gameObject.energy = 40;
            return false;
        }
        private bool fireHoming(int objectType, GameObject gameObject, GameObjectManager gom)
        {
            // The homing shot starts facing 180 and is turned to 0 when the character is mirrored
            // with x equal to -1.
            gameObject.movement.angle = 180f;
            gameObject.rotation = 180f;
            if (playerVariables.mainGubbe.mirrored.x == -1f)
            {
                gameObject.movement.angle = 0f;
                gameObject.rotation = 0f;
            }
            // The target is chosen from the running objects of type 0.
            gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, 5f, 0f, gom.getRunningObjects(0), -1);

            playerVariables.lastFiredSecondaryWeaponCounter = 60;
            gameObject.movement.speed = 4f;
            gameObject.scale.x = 1f;
            gameObject.scale.y = 1f;
            gameObject.energy = 70;
            // The homing shot is added here with its own script, which is why this path returns
            // true and the others return false.
            gom.addObject(objectType, gameObject, playerVariables.homingScript);
            return true;
        }
        private bool fireGrenade(GameObject gameObject)
        {
            playerVariables.lastFiredSecondaryWeaponCounter = 20;
            gameObject.movement.speed = 4f;
            gameObject.energy = 100;
            gameObject.gravityRunner.impactAction = 1;
            return false;
        }

        public void makeMainEnterStage(Engine engine)
        {
            playerUtil.makeMainEnterStage(engine, playerVariables);
        }

        public void makeDead(SoundAdapter explosionSound)
        {
            // shieldPower is decremented before it is tested. At 1 a death leaves 0, with no
            // sphere and no pod reset. At 2 it leaves 1, so the sphere is recreated and the pods
            // are cleared.
            playerVariables.dead = 180;
            explosionSound.play(50, false);
            playerVariables.shieldPower--;
            if (playerVariables.shieldPower > 0)
            {
                playerVariables.createMainSphere = true;
                playerVariables.mainPodCollection.clear();
            }
        }

        public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject,
            SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound)
        {
            return playerUtil.checkIfHit(oscar, engine, gameObject, explosionSound, pickupSound, pickupStarSound, captiveSound, playerVariables);
        }

        public bool isDead()
        {
            // Inside drawHud's active branch this reduces to a gameOver check, because active is
            // already known to be true there.
            return playerVariables.gameOver || !playerVariables.active;
        }

        public void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter)
        {
            if (playerVariables.active)
            {
                characterIntArray.reset();

                // The display alternates every half of a 120-count cycle. For example, a
                // blinkCounter of 130 gives 10, so "Game Over" is shown; 190 gives 70, so the
                // score is shown.
                if (isDead() && blinkCounter % 120 < 60)
                {
                    characterIntArray.add(" Game Over");
                }
                else
                {
                    // playerNumber is zero-based, so player 0 is shown as "1p".
                    characterIntArray.add(playerVariables.playerNumber + 1);
                    characterIntArray.add("p ");
                    characterIntArray.add(playerVariables.score);
                }
                engine.getFontCollection().getFont("font.png").drawText(x, y, characterIntArray, 1);
                // The shield bar sits 12 pixels below the text line, and the fire bar 10 pixels
                // below that.
                y += 12;
                playerUtil.drawBarWithStart(engine, x, y, 59, playerVariables.shieldPower, playerVariables.MAX_SHIELD_POWER);
                y += 10;
                playerUtil.drawBarWithStart(engine, x, y, 67, playerVariables.firePower, playerVariables.MAX_FIRE_POWER);
                // y is reset to a fixed 170 rather than offset from the parameter, so the ability
                // and weapon lines always sit at the same height.
                y = 170;
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 81, 0);
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x + 8, y, 82, 0);
                engine.getFontCollection().getFont("font.png").drawText(x + 16, y, getAbilityText(), 1);
                y += 10;
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 83, 0);
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x + 8, y, 84, 0);
                engine.getFontCollection().getFont("font.png").drawText(x + 16, y, getSecondaryWeaponText(), 1);
            }
            else
            {
                // While the player is inactive, the press-start text and the player label
                // alternate every 60 counts. Player 2's text is shifted 8 pixels left.
                if (blinkCounter % 120 < 60)
                {
                    if (playerVariables.playerNumber == 0)
                    {
                        engine.getFontCollection().getFont("font.png").drawText(x, y, PRESS_START_TEXT, 1);
                    }
                    else
                    {
                        engine.getFontCollection().getFont("font.png").drawText(x - 8, y, PRESS_START_TEXT, 1);
                    }
                }
                else
                {
                    if (playerVariables.playerNumber == 0)
                    {
                        engine.getFontCollection().getFont("font.png").drawText(x, y, " Player 1", 1);
                    }
                    else
                    {
                        engine.getFontCollection().getFont("font.png").drawText(x - 8, y, " Player 2", 1);
                    }
                }
            }
        }

        private string getSecondaryWeaponText()
        {
            // The +1 offset lets weapon index -1 map to entry 0, so secondaryWeaponText needs one
            // entry more than the highest weapon index.
            return playerVariables.secondaryWeaponText[playerVariables.currentSecondaryWeapon + 1];
        }

        private string getAbilityText()
        {
            // abilityType is used directly as the index and must lie inside abilityText.
            return playerVariables.abilityText[playerVariables.abilityType];
        }

        public bool isPlayer(GameObject gameObject1)
        {
            // The object must be the same reference as mainGubbe and also carry mainProp's
            // property name. A null object is rejected before either check.
            if (gameObject1 != null && gameObject1 == playerVariables.mainGubbe && playerVariables.mainProp.name.Equals(gameObject1.propertiesName))
            {
                return true;
            }
            return false;
        }

        public bool isActive()
        {
            return playerVariables.active;
        }

        public void setActive(bool b)
        {
            playerVariables.active = b;
        }

        public void setUndeadFlashingCounter(int i)
        {
            playerVariables.undeadFlashingCounter = i;
        }

        public int getCurrentSecondaryWeapon()
        {
            return playerVariables.currentSecondaryWeapon;
        }

        public void addScore(int score2)
        {
            // The score is added without limit, so negative values lower it.
            playerVariables.score += score2;
        }

        public int getScore()
        {
            return playerVariables.score;
        }

        public PlayerVariables getVariables()
        {
            return playerVariables;
        }

        public void playerWasCreated()
        {
            
        }
    }
}
