using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games
{
    /// <summary>
    /// This represents a player profile. 
    /// </summary>
    public class FasterPlayer : BasePlayer
    {
        /** An instance of the playerutil. Contains the shared functions between the two players. */
        private PlayerUtil playerUtil;

        /** This contains all relevant player information. */
        private PlayerVariables playerVariables;

        /** The text displayed in when this player is not active. */
        private string PRESS_START_TEXT;

        /**
         * Constructor: Sets all variables for this player.
         */
        public FasterPlayer(string pressStartText,
	        Engine engine, PlayerUtil playerUtil, PlayerVariables playerVariables,
	        GameObjectProperties mainProp, string podPropName, int startX, int startY, GameObjectPropertiesCollection gameObjectPropertiesCollection, int playerNumber, ScriptCollection scriptCollection) 
        {
		    PRESS_START_TEXT = pressStartText;
		
		    this.playerUtil = playerUtil;
		    this.playerVariables = playerVariables;

		    //Set speed.
		    playerVariables.DEFAULT_MOVE_SPEED = 1.5f;

		    //FirePower.
		    playerVariables.MAX_FIRE_POWER = 1;

		    //ShieldPower
		    playerVariables.MAX_SHIELD_POWER = 2;

		    //Main Character moving speed.
		    playerVariables.mainCharacterSpeed = playerVariables.DEFAULT_MOVE_SPEED;

		    //Create a main sphere.
		    playerVariables.mainSphere = new GameObject();
		    // The sphere and the smart bomb are built only from these fixed property names, so
		    // both must exist in the collection.
		    playerVariables.mainSphere.setProperties(gameObjectPropertiesCollection.get("main_sphere.g2d"));

		    //Create the smart bomb.
		    playerVariables.smartBomb = new GameObject();
		    playerVariables.smartBomb.setProperties(gameObjectPropertiesCollection.get("smart_bomb.g2d"));	

		    //Main Character script.
		    playerVariables.mainGubbeScript = new Script();
		
		    //Get the filename for the main character.
		    playerVariables.mainProp = mainProp;

		    //Create the main character.
		    playerVariables.mainCharacter = new GameObject();

		    //Set startx, starty.
            playerVariables.startX = startX;
		    playerVariables.startY = startY;
		    playerVariables.playerNumber = playerNumber;
		
		    //Create a pod collection for this player.
		    playerVariables.mainPodCollection = new MainPodCollection(podPropName, gameObjectPropertiesCollection);
		    playerVariables.mainSphereScript = scriptCollection.get("main_sphere.txt");

            playerVariables.homingScript = scriptCollection.get("main_homing.txt");

		    // Index 0 holds the jump value 5 and index 1 holds 5.7.
		    playerVariables.jumpPowerValues[0] = 5;
		    playerVariables.jumpPowerValues[1] = 5.7f;

	    }
	
	
	    /**
	     * Called in run. Updates the FasterPlayer.
	     * @param inputAdapter The engines inputadapter used in this profile.
	     * @param engine The current engine.
	     * @param backgroundPosition The current background position.
	     * @param oscar The current Oscar.
	     */
        public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar)
        {
		    playerUtil.update(inputAdapter, engine, backgroundPosition, oscar, playerVariables, this);
	    }
	
	
	    /**
	     * Creates and adds this profiles main character, if it should be created.
	     * @param engine The current engine. 
	     * @param backgroundPosition The current background position.
	     */
        public void createAndAddMainCharacter(Engine engine, V2 backgroundPosition)
        {
		    playerUtil.createAndAddMainCharacter(engine, backgroundPosition, playerVariables);
	    }
	
	
	    /**
	     * Clears this player. Removes all pods, resets script and score.
	     */
        public void clear()
        {
		    playerUtil.clear(playerVariables);
	    }
	
    	
	    /**
	     * Called when a FireObject is created. Sets properties accordingly to firepower.
	     * @param gameObject The FireObject that was created.
	     */
        public void fireCreated(GameObject gameObject)
        {
                
		    //firePower is 0.
		    if (playerVariables.firePower == 0) {
			    gameObject.energy = 50;
                gameObject.animationRunnerVariables.animation = 0;
			    gameObject.movement.speed = 8;
            }
            else //firePower is 1.
            if (playerVariables.firePower == 1) {
                gameObject.energy = 100;
                gameObject.movement.speed = 8;
			    gameObject.animationRunnerVariables.animation = 2;
            }
            else //firePower is 2.
            if (playerVariables.firePower == 2) {
                gameObject.energy = 150;
                gameObject.movement.speed = 8;
			    gameObject.animationRunnerVariables.animation = 3;
            }
            else //Highest possible firepower.
            if (playerVariables.firePower == 3) {
                gameObject.energy = 150;
                gameObject.movement.speed = 10;
                gameObject.animationRunnerVariables.animation = 3;
            }    		
	    }
	
	
	    /**
	     * Called when a secondary weapon is created. Fires secondary weapon if there is one.
	     * @param objectType The type of the GameObject that is fired.
	     * @param Object gameObject, The GameObject that is fired.
	     * @param gom The GameObjectManager.
	     * @return true, if the weapon was the homing missile, and therefore should be added in gom. False otherwise.
	     */
        public bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gom)
        {
		    // A secondary weapon fires only once the cooldown counter has run down to zero or
		    // below. Each fire method sets the next cooldown: grenade 20, laser 10, rocket 10,
		    // homing 60.
		    if (playerVariables.lastFiredSecondaryWeaponCounter <= 0) {
			    // The checks are not in numeric order: 3 (rocket) is tested before 2 (homing).
			    // Only one branch can match, so the order does not change the result.
			    if (playerVariables.currentSecondaryWeapon == 0)
				    return fireGrenade(gameObject);
			    else
			    if (playerVariables.currentSecondaryWeapon == 1)
				    return fireLaser(gameObject);
			    else
			    if (playerVariables.currentSecondaryWeapon == 3)
				    return fireRocket(gameObject);
                else
			    if (playerVariables.currentSecondaryWeapon == 2)
				    return fireHoming(objectType, gameObject, gom);
		    }		
		    // This is reached while the cooldown is still running, or when currentSecondaryWeapon
		    // matches none of 0 to 3. In both cases true is returned with no properties set.
		    return true;
        }
	
	
	    /**
	     * Called to fire a laser. Sets propoerties for GameObject gameObject.
	     * @param gameObject The GameObject to set properties on.
	     * @return False. Laster is not added in GameObjectManager.
	     */
	    private bool fireLaser(GameObject gameObject) 
        {
		    playerVariables.lastFiredSecondaryWeaponCounter = 10;
		    gameObject.movement.speed = 12;
		    gameObject.energy = 20;
		    gameObject.scale.x = 1;
		    gameObject.scale.y = 1;
		    return false;
	    }
	
	
	    /**
	     * Called to fire a rocket. Sets propoerties for GameObject gameObject.
	     * @param gameObject The GameObject to set properties on.
	     * @return False. Rocket is not added in GameObjectManager.
	     */	
        private bool fireRocket(GameObject gameObject) 
        {
		    playerVariables.lastFiredSecondaryWeaponCounter = 10;
		    gameObject.movement.speed = 6;
            // The rocket's angle depends on mirrored.x. For example, mirrored.x = 1 gives 1*45+90
            // = 135, and mirrored.x = -1 gives -45+90 = 45. Rotation gets the same value so the
            // sprite faces the way it moves.
            gameObject.movement.angle = (playerVariables.mainGubbe.mirrored.x * 45) + 90;
            gameObject.rotation = (playerVariables.mainGubbe.mirrored.x * 45) + 90;
		    gameObject.energy = 40;
            return false;
	    }
	
	
	    /**
	     * Called to fire a homing missile. Sets propoerties for GameObject gameObject.
	     * @param objectType The objectType to add. Is added in GameObjectManager..
	     * @param gameObject The GameObject to set properties on.
         * @param gom The GameOBjectManager.
	     * @return true. Homing missile is added in GameObjectManager.
	     */
	    private bool fireHoming(int objectType, GameObject gameObject, GameObjectManager gom) 
        {
            // The default heading is 180. It changes to 0 only when mirrored.x is exactly -1.
            gameObject.movement.angle = 180;
            gameObject.rotation = 180;
            if(playerVariables.mainGubbe.mirrored.x == -1) {
                gameObject.movement.angle = 0;
                gameObject.rotation = 0;            
            }
		    // The missile aims at the closest object in gom.getRunningObjects(0). Movement and
		    // facing are set above, before the aim is set.
		    gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, 5, 0, gom.getRunningObjects(0), -1);
		    playerVariables.lastFiredSecondaryWeaponCounter = 60;
		    gameObject.movement.speed = 4;
		    gameObject.scale.x = 1;
		    gameObject.scale.y = 1;		
		    gameObject.energy = 70;		
		    // Homing is the only secondary weapon added to gom here, with its own script. The
		    // other weapons return false and are not added.
		    gom.addObject(objectType, gameObject, playerVariables.homingScript);
            return true;
	    }
	
	
	    /**
	     * Called to fire a grenade. Sets propoerties for GameObject gameObject.
	     * @param gameObject The GameObject to set properties on.
	     * @return False. Grenade is not added in GameObjectManager.
	     */
        private bool fireGrenade(GameObject gameObject) 
        {
		    playerVariables.lastFiredSecondaryWeaponCounter = 20;
		    gameObject.movement.speed = 4;
		    gameObject.energy = 100;
		    gameObject.gravityRunner.impactAction = 1;   
		    return false;
	    }
	
	
	    /**
	     * Called once when this profile should create its main character. Creates it.
	     * @param engine The current engine.
	     */
        public void makeMainEnterStage(Engine engine)
        {
		    playerUtil.makeMainEnterStage(engine, playerVariables);
        }


	    /**
	     * Called when the main character dies. Plays the explosion and lowers the shield power.
	     * @param explosionSound The sound to play.
	     */
        public void makeDead(SoundAdapter explosionSound)
        {
		    // The dead counter is set before shieldPower is lowered. The timer runs even when this
		    // death brings shieldPower to zero or below.
		    playerVariables.dead = 180;
		    explosionSound.play(50, false);
		    playerVariables.shieldPower--;

		    //Still alive, recreate the main sphere and remove all pods.
		    if (playerVariables.shieldPower > 0) {
			    playerVariables.createMainSphere = true;
			    playerVariables.mainPodCollection.clear();
		    }
        }

        public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject, SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound)
        {
            return playerUtil.checkIfHit(oscar, engine, gameObject, explosionSound, pickupSound, pickupStarSound, captiveSound, playerVariables);
        }

        public bool isDead()
        {
            // An inactive profile counts as dead, as does one that is game over. drawHud is only
            // called on this path while active, so there it means game over.
            return playerVariables.gameOver || !playerVariables.active;
        }

        public void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter)
        {
            //If active, draw the player status.
            if (playerVariables.active)
            {
                // The shared buffer is reset first so that text from the last draw does not carry
                // over.
                characterIntArray.reset();
                // Using blinkCounter % 120 < 60 gives 60 frames of "Game Over" and then 60 frames
                // of the score. For example, 130 % 120 = 10, which shows "Game Over".
                if (isDead() && (blinkCounter % 120) < 60)
                    //If dead, print Game Over.
                    characterIntArray.add(" Game Over");
                else
                {
                    // playerNumber starts at 0, so 1 is added for display. Player 0 shows as "1p".
                    characterIntArray.add(playerVariables.playerNumber + 1);
                    characterIntArray.add("p ");
                    characterIntArray.add(playerVariables.score);
                }

                //Write player number and score.
                engine.getFontCollection().getFont("font.png").drawText(x, y, characterIntArray, 1);
                // Each HUD row moves y down: 12 pixels after the text line, then 10 after the
                // shield bar.
                y += 12;

                //Shield power.
                playerUtil.drawBarWithStart(engine, x, y, 59, playerVariables.shieldPower, playerVariables.MAX_SHIELD_POWER);
                y += 10;

                //Fire power
                playerUtil.drawBarWithStart(engine, x, y, 67, playerVariables.firePower, playerVariables.MAX_FIRE_POWER);

                //Your current abilities. 
                y = 170;
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 81, 0); //Button B
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x + 8, y, 82, 0); //Ref. mark.
                engine.getFontCollection().getFont("font.png").drawText(x + 16, y, getAbilityText(), 1); //Text
                y += 10;
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x, y, 83, 0); //Button A
                engine.getFontCollection().getFont("font_specials.png").drawCharacter(x + 8, y, 84, 0); //Ref. mark.
                engine.getFontCollection().getFont("font.png").drawText(x + 16, y, getSecondaryWeaponText(), 1); //Text
            }
            else
            {
                //Write player info, or blink "press start to play".
                if ((blinkCounter % 120) < 60)
                {
                    // For the second player, the text is drawn 8 pixels further left than for
                    // player 0.
                    if (playerVariables.playerNumber == 0)
                        engine.getFontCollection().getFont("font.png").drawText(x, y, PRESS_START_TEXT, 1);
                    else
                        engine.getFontCollection().getFont("font.png").drawText(x - 8, y, PRESS_START_TEXT, 1);
                }
                else
                    if (playerVariables.playerNumber == 0)
                        engine.getFontCollection().getFont("font.png").drawText(x, y, " Player 1", 1);
                    else
                        engine.getFontCollection().getFont("font.png").drawText(x - 8, y, " Player 2", 1);
            }
        }

        private string getSecondaryWeaponText() 
        {
            // Indexing is offset by one, so secondaryWeaponText holds one more entry than there
            // are weapons, and entry 0 belongs to a currentSecondaryWeapon of -1. Values of 0 to 3
            // read entries 1 to 4.
            return playerVariables.secondaryWeaponText[playerVariables.currentSecondaryWeapon + 1];
        }

        private string getAbilityText() 
        {
            return playerVariables.abilityText[playerVariables.abilityType];
        }
	

	    /**
	     * Called if a specific GameObject is one of the player characters. 
	     * @param gameObject1 The GameObject to check.
	     * @return true if it is a player object, false otherwise.
	     */
	    public bool isPlayer(GameObject gameObject1) 
        {
		    // The object must be the exact same reference as mainGubbe. Its propertiesName must
		    // also match mainProp's name, so a reused object with other properties fails the
		    // check.
		    if(gameObject1 != null && 
			    gameObject1 == playerVariables.mainGubbe && playerVariables.mainProp.name.Equals(gameObject1.propertiesName))
				    return true;
        	
		    return false;
	    }
	
	
	    /**
	     * Called to check if this profile is active.
	     * @return true if active, false otherwise.
	     */
        public bool isActive() 
        {
		    return playerVariables.active;
	    }


	    /**
	     * Sets this profile to active if true, inactive otherwise.
	     * @param b The new status of if this profile is active or not.
	     */
        public void setActive(bool b) 
        {
		    playerVariables.active = b;
	    }
	
	
	    /**
	     * Sets the status of if this player should be flashing or not.
	     * @param i The new playerVariables.undeadFlashingCounter
	     */
        public void setUndeadFlashingCounter(int i) 
        {
		    playerVariables.undeadFlashingCounter = i;
	    }
	
	
	    /**
	     * Called to get the current secondary weapon.
	     * @return The current secondary weapon.
	     */
        public int getCurrentSecondaryWeapon()
        {
		    return playerVariables.currentSecondaryWeapon;
	    }
	
	
	    /**
	     * Called to add score to player.
	     * @param score The score to add.
	     */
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
	

	    public void playerWasCreated() {	
	    }
    }
}
