/*
 * Keeps one player's state in a PlayerVariables object and hands most per-frame work (movement
 * update, character creation, clearing, stage entry and hit checks) to a PlayerUtil, passing that
 * same variables object on each call. The player's own code decides how new shots are set up:
 * fireCreated tunes primary fire by fire power, and fireSecondaryWeaponCreated applies a cooldown
 * and dispatches to one of four weapon setups. It also draws the HUD for its slot and tracks
 * score, death and shield loss. getVariables returns the live variables object, so changes a
 * caller makes there are the values the player itself reads.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games
{
    public class Player : BasePlayer
    {
        private PlayerUtil playerUtil;
        private PlayerVariables playerVariables;
        /// <summary>
        /// Text drawn in one half of the blink cycle while this player slot is not active.
        /// </summary>
        private string PRESS_START_TEXT;

        /// <summary>
        /// Fills the passed variables object with this game's tuning and with the objects the
        /// player owns: a main sphere and a smart bomb built from their property files, an empty
        /// script, a blank main character, a pod collection and two scripts looked up by file name.
        /// </summary>
        public Player(string pressStartText, Engine engine, PlayerUtil playerUtil, PlayerVariables playerVariables,
                GameObjectProperties mainProp, string podPropName, int startX, int startY,
                GameObjectPropertiesCollection gameObjectPropertiesCollection, int playerNumber,
                ScriptCollection scriptCollection)
        {

            this.PRESS_START_TEXT = pressStartText;
            this.playerUtil = playerUtil;
            this.playerVariables = playerVariables;
            playerVariables.DEFAULT_MOVE_SPEED = 1.25f;
            playerVariables.MAX_FIRE_POWER = 3;
            playerVariables.MAX_SHIELD_POWER = 3;
            // Must follow the DEFAULT_MOVE_SPEED assignment above, because it copies that value;
            // if it were placed earlier it would copy whatever the field held before.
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
            playerVariables.mainPodCollection = new MainPodCollection(podPropName, gameObjectPropertiesCollection);
            playerVariables.mainSphereScript = scriptCollection.get("main_sphere.txt");
            playerVariables.homingScript = scriptCollection.get("main_homing.txt");
            // jumpPowerValues must already exist with at least two slots, because only indexes 0
            // and 1 are written here.
            playerVariables.jumpPowerValues[0] = 5;
            playerVariables.jumpPowerValues[1] = 5.7f;
        }

        public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar)
        {
            // Per-frame work is done entirely by PlayerUtil. This player is passed as the last
            // argument, so that code gets the player as well as its variables.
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
        /// Sets up a newly created primary shot from the current fire power. Levels 0, 1 and 2 give
        /// energy 50, 100 and 150 with different animations at speed 8. Level 3 keeps the level-2
        /// energy and animation but raises the speed to 10. Any other fire power leaves the object
        /// as it was created.
        /// </summary>
        public void fireCreated(GameObject gameObject)
        {
            if (playerVariables.firePower == 0)
            {
                gameObject.energy = 50;
                gameObject.animationRunnerVariables.animation = 0;
                gameObject.movement.speed = 8;
            }
            else if (playerVariables.firePower == 1)
            {
                gameObject.energy = 100;
                gameObject.animationRunnerVariables.animation = 2;
                gameObject.movement.speed = 8;
            }
            else if (playerVariables.firePower == 2)
            {
                gameObject.energy = 150;
                gameObject.animationRunnerVariables.animation = 3;
                gameObject.movement.speed = 8;
            }
            else if (playerVariables.firePower == 3)
            {
                gameObject.energy = 150;
                gameObject.animationRunnerVariables.animation = 3;
                gameObject.movement.speed = 10;
            }
        }

        /// <summary>
        /// A shot is only configured while lastFiredSecondaryWeaponCounter is zero or below; each
        /// weapon then restarts it (laser and rocket 10, grenade 20, homing 60), and this method
        /// never lowers it. Weapon numbers 0 to 3 map to grenade, laser, homing and rocket. true
        /// comes back from the homing path, which has already added the object itself. It also
        /// comes back, with the object untouched, when the cooldown is running or the weapon number
        /// matches none of the four. The other three weapons return false.
        /// </summary>
        public bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gom)
        {
            if (playerVariables.lastFiredSecondaryWeaponCounter <= 0)
            {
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
            }
            return true;
        }

        private bool fireLaser(GameObject gameObject)
        {
            playerVariables.lastFiredSecondaryWeaponCounter = 10;
            gameObject.movement.speed = 12;
            gameObject.energy = 20;
            // Scale is reset to 1 on both axes here and in fireHoming, but not for rockets or
            // grenades.
            gameObject.scale.x = 1;
            gameObject.scale.y = 1;
            return false;
        }

        private bool fireRocket(GameObject gameObject)
        {
            playerVariables.lastFiredSecondaryWeaponCounter = 10;
            gameObject.movement.speed = 6;
            // mirrored.x picks the launch angle: with 1 the rocket flies at 135 degrees, with -1
            // at 45. Rotation gets the same value, so the sprite turns with its direction of
            // travel.
            gameObject.movement.angle = playerVariables.mainGubbe.mirrored.x * 45 + 90;
            gameObject.rotation = playerVariables.mainGubbe.mirrored.x * 45 + 90;
            gameObject.energy = 40;
            return false;
        }

        private bool fireHoming(int objectType, GameObject gameObject, GameObjectManager gom)
        {
            // Starts at 180 and switches to 0 only when mirrored.x is exactly -1, so the starting
            // direction follows the character's mirroring.
            gameObject.movement.angle = 180;
            gameObject.rotation = 180;
            if (playerVariables.mainGubbe.mirrored.x == -1)
            {
                gameObject.movement.angle = 0;
                gameObject.rotation = 0;
            }
            // Targets the closest object among the running objects the manager returns for type 0.
            gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, 5,
                    0, gom.getRunningObjects(0), -1);
            playerVariables.lastFiredSecondaryWeaponCounter = 60;
            gameObject.movement.speed = 4;
            gameObject.scale.x = 1;
            gameObject.scale.y = 1;
            gameObject.energy = 70;
            // Unlike the other weapons, homing adds the object itself, using the homing script
            // fetched in the constructor, before returning true.
            gom.addObject(objectType, gameObject, playerVariables.homingScript);
            return true;
        }

        private bool fireGrenade(GameObject gameObject)
        {
            playerVariables.lastFiredSecondaryWeaponCounter = 20;
            gameObject.movement.speed = 4;
            gameObject.energy = 100;
            // Only the grenade sets impactAction on the gravity runner; the other weapons leave it
            // unchanged.
            gameObject.gravityRunner.impactAction = 1;
            return false;
        }

        public void makeMainEnterStage(Engine engine)
        {
            playerUtil.makeMainEnterStage(engine, playerVariables);
        }

        /// <summary>
        /// Sets the dead counter to 180, plays the explosion and takes one point of shield power. A
        /// new main sphere is requested and the pods are cleared only if shield power is still
        /// above zero afterwards. Going from 1 to 0, for example, skips both steps and keeps the
        /// pods.
        /// </summary>
        public void makeDead(SoundAdapter explosionSound)
        {
            playerVariables.dead = 180;
            explosionSound.play(50, false);
            playerVariables.shieldPower--;
            if (playerVariables.shieldPower > 0)
            {
                playerVariables.createMainSphere = true;
                playerVariables.mainPodCollection.clear();
            }
        }

        public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject, SoundAdapter explosionSound,
                SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound)
        {
            return playerUtil.checkIfHit(oscar, engine, gameObject, explosionSound, pickupSound, pickupStarSound,
                    captiveSound, playerVariables);
        }

        public bool isDead()
        {
            // True both for a finished game and for any player slot that is not active.
            return playerVariables.gameOver || !playerVariables.active;
        }

        /// <summary>
        /// Draws one of two HUDs for this slot. An active slot gets a score line, two bars, and
        /// then ability and weapon rows pinned at y 170 and 180, whatever y was passed in. An
        /// inactive slot gets a single text line that changes every 60 ticks of blinkCounter.
        /// </summary>
        public void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter)
        {
            if (playerVariables.active)
            {
                characterIntArray.reset();
                // Inside the active branch, isDead can only be true through gameOver. A remainder
                // below 60 means the first half of each 120-tick cycle, so Game Over alternates
                // with the score; with blinkCounter 130 the remainder is 10 and Game Over shows.
                if (isDead() && ((blinkCounter % 120) < 60))
                {
                    characterIntArray.add(" Game Over");
                }
                else
                {
                    // The number is shown one-based, so player 0 reads as 1p followed by the
                    // score.
                    characterIntArray.add(playerVariables.playerNumber + 1);
                    characterIntArray.add("p ");
                    characterIntArray.add(playerVariables.score);
                }
                engine.getFontCollection().getFont("font.png").drawText(x, y, characterIntArray, 1);
                // The shield bar sits 12 below the text line and the fire bar another 10 below it.
                // Each bar is filled against its own maximum of 3, set in the constructor.
                y += 12;
                playerUtil.drawBarWithStart(engine, x, y, 59, playerVariables.shieldPower,
                        playerVariables.MAX_SHIELD_POWER);
                y += 10;
                playerUtil.drawBarWithStart(engine, x, y, 67, playerVariables.firePower, playerVariables.MAX_FIRE_POWER);
                // This is an absolute position: the ability and weapon rows ignore the y argument.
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
                if (((blinkCounter % 120) < 60))
                {
                    // Player 2's text is drawn 8 units further left than player 1's, both for the
                    // press-start text and for the player label.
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
            // The lookup is shifted by one, so weapon 0 reads entry 1, and the table needs one
            // more entry than the highest weapon number.
            return playerVariables.secondaryWeaponText[playerVariables.currentSecondaryWeapon + 1];
        }

        private string getAbilityText()
        {
            return playerVariables.abilityText[playerVariables.abilityType];
        }

        public bool isPlayer(GameObject gameObject1)
        {
            // Needs both the same object reference as the current main character and a matching
            // properties name; a null argument yields false.
            if (gameObject1 != null && gameObject1 == playerVariables.mainGubbe
                    && playerVariables.mainProp.name.Equals(gameObject1.propertiesName))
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

        public void addScore(int score)
        {
            playerVariables.score += score;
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
