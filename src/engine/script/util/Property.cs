/*
 * Maps a script property name to an integer code and applies script operations to the matching
 * target: per-script variables on the ScriptHolder, the shared event slots and camera flag on
 * GlobalEvents, or fields and helpers of the GameObject. Commands call set, add, sub, mul or
 * addRandom with a ValueInterface that is evaluated against the same object, holder and runner;
 * get works the other way round and writes the current value into the passed ValueInterface. Each
 * operation switches on type and supports its own subset of codes, and codes without a case in
 * that operation do nothing.
 */
using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.adapters;

namespace com.alrania.engine.script.util
{
	public class Property
	{
		/// <summary>
		/// Codes 0 to 45. The name-matching constructor stores the index of the matching
		/// CommandMapper.properties entry, so a name resolves to the constant whose value equals
		/// its position in that table.
		/// </summary>
		public const int WORLD_POS_X = 0;
		public const int WORLD_POS_Y = 1;
		public const int SPEED = 2;
		public const int FACING = 3;
		public const int DIRECTION = 4;
		public const int AIM = 5;
		public const int ANIMATION_MIRROR_X = 6;
		public const int ANIMATION_MIRROR_Y = 7;
		public const int ANIMATION = 8;
		public const int FORCED_JUMP = 9;
		public const int JUMP = 10;
		public const int DROP = 11;
		public const int EVENT_0 = 12;
		public const int EVENT_1 = 13;
		public const int EVENT_2 = 14;
		public const int EVENT_3 = 15;
		public const int EVENT_4 = 16;
		public const int CAMERA_MOVE = 17;
		public const int GRAVITY = 18;
		public const int VAR_0 = 19;
		public const int VAR_1 = 20;
		public const int VAR_2 = 21;
		public const int VAR_3 = 22;
		public const int VAR_4 = 23;
		public const int POS_Z = 24;
		public const int INSIDE_SCREEN = 25;
		public const int CAMERA_X = 26;
		public const int CAMERA_Y = 27;
		public const int BKG_COLLISION = 28;
		public const int MAIN_X = 29;
		public const int MAIN_Y = 30;
		public const int RELATIVE_SCREEN = 31;
		public const int ALPHA = 32;
		public const int MAIN_1 = 33;
		public const int MAIN_2 = 34;
		public const int MAIN_ANY = 35;
		public const int MAIN_CLOSEST = 36;
		public const int SCALE = 37;
		public const int SHADOW_X = 38;
		public const int SHADOW_Y = 39;
		public const int SHADOW = 40;
		public const int BULLET_PATTERN = 41;
		/// <summary>
		/// In every writing operation, POS_X and POS_Y write the same raw position fields as
		/// WORLD_POS_X and WORLD_POS_Y. Only get tells screen space and world space apart.
		/// </summary>
		public const int POS_X = 42;
		public const int POS_Y = 43;
		public const int EXTRA_INTEGER = 44;
		public const int COLLISION = 45;
		/// <summary>
		/// Needed only for AIM types 2 to 4, which read running objects of group 2 from it. Only
		/// the three-argument constructor sets it.
		/// </summary>
		private GameObjectManager gameObjectManager;

		/// <summary>
		/// Stays -1 when no name matches, so every switch then falls through and nothing happens.
		/// The single-string constructor leaves it at its default of 0.
		/// </summary>
		public int type;
		private string propertyText = "";
		/// <summary>
		/// Passed as the offset argument of aimAt when the aim type is 1.
		/// </summary>
		private V2 nulloffset = new V2();
		
		/// <summary>
		/// Scans CommandMapper.properties in order and keeps the first entry for which
		/// stringFunctions.contains(propertyString, entry) is true, so an earlier entry beats a
		/// later one that would also match.
		/// </summary>
		public Property (string propertyString, ValueInterface value, GameObjectManager gameObjectManager)
		{
			this.gameObjectManager = gameObjectManager;
			propertyText = propertyString;
			type = -1;
			for (int i = 0; i < CommandMapper.propertiesLength; i++) {
				if (StaticHolder.stringFunctions.contains(propertyString,CommandMapper.properties[i])){
					type = i;
					return;
				}
			}
		}

		/// <summary>
		/// Keeps only the text for getText. Type stays at its default of 0, and gameObjectManager
		/// is not set.
		/// </summary>
		public Property(string propertyText){
			this.propertyText = propertyText;
		}

		/// <summary>
		/// Uses a code directly without a name lookup. propertyText stays empty and
		/// gameObjectManager is not set.
		/// </summary>
		public Property (int type)
		{
			this.type = type;
		}
		
		/// <summary>
		/// Most cases read the value with getFloatValue. AIM, BULLET_PATTERN, ANIMATION,
		/// RELATIVE_SCREEN, EXTRA_INTEGER and COLLISION use getIntValue, and CAMERA_MOVE, SHADOW
		/// and GRAVITY use asBooleanValue. Read-only codes such as CAMERA_X, MAIN_X or
		/// INSIDE_SCREEN have no case here.
		/// </summary>
		public void set(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			switch(type){
			case VAR_0:
				scriptHolder.variable0 = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_1:
				scriptHolder.variable1 = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_2:
				scriptHolder.variable2 = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_3:
				scriptHolder.variable3 = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_4:
				scriptHolder.variable4 = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			// EVENT_n writes slot n of the runner's GlobalEvents, so every script sharing that
			// runner sees the new value.
			case EVENT_0:
				scriptRunner.globalEvents.setEvent(0, value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case EVENT_1:
				scriptRunner.globalEvents.setEvent(1, value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case EVENT_2:
				scriptRunner.globalEvents.setEvent(2, value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case EVENT_3:
				scriptRunner.globalEvents.setEvent(3, value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case EVENT_4:
				scriptRunner.globalEvents.setEvent(4, value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case CAMERA_MOVE:
				scriptRunner.globalEvents.cameraMove = value.asBooleanValue(gameObject, scriptHolder, scriptRunner);
				break;
			// Fires the pattern at once through the engine callback. Nothing is stored, and get
			// has no case for this code.
			case BULLET_PATTERN:
				int pattern = value.getIntValue(gameObject, scriptHolder, scriptRunner);
				scriptRunner.globalEvents.engineCallback.fireBulletPattern(pattern, gameObject);
				break;
			case SHADOW:
				gameObject.shadowActive = value.asBooleanValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SHADOW_X:
				gameObject.shadowX = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SHADOW_Y:
				gameObject.shadowY = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			// 0 switches aiming off and 1 aims at the player given by getPlayerObjectForAim.
			// Values 2, 3 and 4 aim at the closest running object of group 2 in facing, movement
			// or movement-and-facing mode, passing variable0 and variable1 as extra arguments. Any
			// other number changes nothing.
			case AIM:
				int aimType = value.getIntValue(gameObject, scriptHolder, scriptRunner);
				if (aimType == 1){
					gameObject.aimAt(scriptRunner.globalEvents.engineCallback.getPlayerObjectForAim(gameObject), scriptRunner.globalEvents.engineCallback.getBackgroundPosition(), nulloffset);
				}else if (aimType == 0){
					gameObject.aim.active = false;
				}else if (aimType == 2){
					gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_FACING, scriptHolder.variable0, scriptHolder.variable1, gameObjectManager.getRunningObjects(2), -1);
				}else if (aimType == 3){
					gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT, scriptHolder.variable0, scriptHolder.variable1, gameObjectManager.getRunningObjects(2), -1);
				}else if (aimType == 4){
					gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, scriptHolder.variable0, scriptHolder.variable1, gameObjectManager.getRunningObjects(2), -1);
				}
				break;
			case WORLD_POS_X:
			case POS_X:
				gameObject.position.x = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case WORLD_POS_Y:
			case POS_Y:
				gameObject.position.y = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case POS_Z:
				gameObject.z = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			// fixAlpha runs after every alpha change in this class, here and in add, sub and mul.
			case ALPHA:
				gameObject.alpha = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				gameObject.fixAlpha();
				break;
			// FACING drives the drawn rotation, while DIRECTION below changes the movement angle.
			case FACING:
				gameObject.rotation = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case DIRECTION:
				gameObject.movement.angle = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SPEED:
				gameObject.movement.speed = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case ANIMATION:
				gameObject.animationRunnerVariables.setAnimation(value.getIntValue(gameObject, scriptHolder, scriptRunner));
				break;
			case ANIMATION_MIRROR_X:
				gameObject.mirrored.x = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case ANIMATION_MIRROR_Y:
				gameObject.mirrored.y = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			// FORCED_JUMP and JUMP differ only in the true or false passed as the last argument to
			// initiateJump.
			case FORCED_JUMP:
				gameObject.gravityRunner.initiateJump(gameObject, value.getFloatValue(gameObject, scriptHolder, scriptRunner),true);
				break;
			case JUMP:
				gameObject.gravityRunner.initiateJump(gameObject, value.getFloatValue(gameObject, scriptHolder, scriptRunner),false);
				break;
			case DROP:
				gameObject.gravityRunner.drop(gameObject, value.getFloatValue(gameObject, scriptHolder, scriptRunner),false);
				break;
			// Only a value of 1 selects screen-relative mode; every other number selects
			// world-relative. setNew receives the current camera position.
			case RELATIVE_SCREEN:
				int relativeType;
				if (value.getIntValue(gameObject, scriptHolder,scriptRunner) == 1){
					relativeType = RelativeType.SCREEN;
				}else{
					relativeType = RelativeType.WORLD;
				}
				gameObject.relative.setNew(relativeType, gameObject, scriptRunner.globalEvents.getCamera());
				break;
			// Switching gravity on first calls init on the runner for this object and then sets it
			// active. Switching it off only clears active.
			case GRAVITY:
				if (value.asBooleanValue(gameObject, scriptHolder,scriptRunner)){
					gameObject.gravityRunner.init(gameObject.gravityRunner, gameObject);
					gameObject.gravityRunner.active = true;

				}else{
					gameObject.gravityRunner.active = false;
				}
				break;
			// The value is evaluated separately for each axis.
			case SCALE:
				gameObject.scale.x = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				gameObject.scale.y = value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case EXTRA_INTEGER:
				gameObject.extraInteger = value.getIntValue(gameObject, scriptHolder, scriptRunner);
				break;
			// Any nonzero integer enables collision, and get reports it back as 1 or 0.
			case COLLISION:
				gameObject.collisionActive = (value.getIntValue (gameObject, scriptHolder, scriptRunner) == 0) ? false : true;
				break;
			}
		}
		
		/// <summary>
		/// Covers positions, Z, alpha, facing, direction, speed, animation, scale, shadow offsets,
		/// the extra integer and the five variables. Events, flags, aim, mirroring and jumps are
		/// not changed here.
		/// </summary>
		public void add(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			switch(type){
			case WORLD_POS_X:
			case POS_X:
				gameObject.position.x += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case WORLD_POS_Y:
			case POS_Y:
				gameObject.position.y += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case POS_Z:
				gameObject.z +=value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case ALPHA:
				gameObject.alpha += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				gameObject.fixAlpha();
				break;
			case FACING:
				gameObject.rotation += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case DIRECTION:
				gameObject.movement.angle += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SPEED:
				gameObject.movement.speed += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			// Adds to the current animation index and passes the sum to setAnimation. Example:
			// animation 2 plus 3 requests animation 5.
			case ANIMATION:
				gameObject.animationRunnerVariables.setAnimation(gameObject.animationRunnerVariables.animation +value.getIntValue(gameObject, scriptHolder, scriptRunner));
				break;
			case SCALE:
				gameObject.scale.x += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				gameObject.scale.y += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SHADOW_X:
				gameObject.shadowX += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SHADOW_Y:
				gameObject.shadowY += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case EXTRA_INTEGER:
				gameObject.extraInteger += value.getIntValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_0:
				scriptHolder.variable0 += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_1:
				scriptHolder.variable1 += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_2:
				scriptHolder.variable2 += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_3:
				scriptHolder.variable3 += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case VAR_4:
				scriptHolder.variable4 += value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			}
		}
		
		/// <summary>
		/// Instead of returning the value, this writes it into the passed ValueInterface for the
		/// caller to read afterwards. Flags use setBooleanValue, integer fields use setIntValue,
		/// and codes without a case leave value untouched.
		/// </summary>
		public void get(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			switch(type){
			case VAR_0: value.setFloatValue(scriptHolder.variable0);break;
			case VAR_1: value.setFloatValue(scriptHolder.variable1);break;
			case VAR_2: value.setFloatValue(scriptHolder.variable2);break;
			case VAR_3: value.setFloatValue(scriptHolder.variable3);break;
			case VAR_4: value.setFloatValue(scriptHolder.variable4);break;
			case EVENT_0: value.setFloatValue(scriptRunner.globalEvents.getEvent(0));break;
			case EVENT_1: value.setFloatValue(scriptRunner.globalEvents.getEvent(1));break;
			case EVENT_2: value.setFloatValue(scriptRunner.globalEvents.getEvent(2));break;
			case EVENT_3: value.setFloatValue(scriptRunner.globalEvents.getEvent(3));break;
			case EVENT_4: value.setFloatValue(scriptRunner.globalEvents.getEvent(4));break;
			case CAMERA_MOVE: value.setBooleanValue(scriptRunner.globalEvents.cameraMove);break;
			case CAMERA_X: value.setFloatValue(scriptRunner.globalEvents.getCameraX());break;
			case CAMERA_Y: value.setFloatValue(scriptRunner.globalEvents.getCameraY());break;
			// Background collision is reported as the float 1 or 0, while COLLISION below reports
			// an int.
			case BKG_COLLISION: value.setFloatValue(gameObject.isCollidingWithBackground ? 1.0f : 0.0f);break;
			case SHADOW: value.setBooleanValue(gameObject.shadowActive);break;
			case SHADOW_X: value.setFloatValue(gameObject.shadowX);break;
			case SHADOW_Y: value.setFloatValue(gameObject.shadowY);break;
			// POS_X and POS_Y read screen-space coordinates and WORLD_POS_X and WORLD_POS_Y read
			// world-space ones; both are derived from the object's position and the current
			// camera.
			case POS_X: value.setFloatValue(gameObject.getScreenSpacePosition(scriptRunner.globalEvents.getCamera()).x);break;
			case POS_Y: value.setFloatValue(gameObject.getScreenSpacePosition(scriptRunner.globalEvents.getCamera()).y);break;
			case WORLD_POS_X: value.setFloatValue(gameObject.getPositionsInWorldSpace (scriptRunner.globalEvents.getCamera ()).x);break;
			case WORLD_POS_Y: value.setFloatValue(gameObject.getPositionsInWorldSpace (scriptRunner.globalEvents.getCamera ()).y);break;
			case POS_Z: value.setFloatValue(gameObject.z);break;
			case ALPHA: value.setFloatValue(gameObject.alpha);break;
			case FACING: value.setFloatValue(gameObject.rotation);break;
			case DIRECTION: value.setFloatValue(gameObject.movement.angle);break;
			case SPEED: value.setFloatValue(gameObject.movement.speed);break;
			case ANIMATION: value.setIntValue(gameObject.animationRunnerVariables.animation);break;
			case ANIMATION_MIRROR_X: value.setFloatValue(gameObject.mirrored.x);break;
			case ANIMATION_MIRROR_Y: value.setFloatValue(gameObject.mirrored.y);break;
			case GRAVITY: value.setBooleanValue(gameObject.gravityRunner.active);break;
			// Reports true when the object is not flagged as outside the camera.
			case INSIDE_SCREEN: value.setBooleanValue(!gameObject.outsideCamera);break; 
			// Reads the player's screen-space position from the engine callback. These codes are
			// read-only, since no writing operation handles them.
			case MAIN_X: value.setFloatValue(scriptRunner.globalEvents.engineCallback.getPlayerPosInScreenSpace().x);break;
			case MAIN_Y: value.setFloatValue(scriptRunner.globalEvents.engineCallback.getPlayerPosInScreenSpace().y);break;
			// Only the x component of scale is reported.
			case SCALE: value.setFloatValue(gameObject.scale.x);break;
			case EXTRA_INTEGER: value.setIntValue(gameObject.extraInteger);break;
			case COLLISION: value.setIntValue(gameObject.collisionActive ? 1 : 0);break;
			}
		}
		
		/// <summary>
		/// Handles fewer codes than add: variables, scale, shadow offsets and animation are not
		/// multiplied.
		/// </summary>
		public void mul(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			switch(type){
			case WORLD_POS_X: case POS_X: gameObject.position.x *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case WORLD_POS_Y: case POS_Y: gameObject.position.y *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case POS_Z: gameObject.z *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case ALPHA: gameObject.alpha *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);gameObject.fixAlpha();break;
			case FACING: gameObject.rotation *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case DIRECTION: gameObject.movement.angle *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case SPEED: gameObject.movement.speed *= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			// Integer multiplication through getIntValue. Example: 3 times 2 gives 6.
			case EXTRA_INTEGER: gameObject.extraInteger *= value.getIntValue(gameObject, scriptHolder, scriptRunner);break;
			}
		}
		
		/// <summary>
		/// Draws one random factor per call and adds that factor times the value. Example: a value
		/// of 10 with a factor of 0.25 raises the target by 2.5.
		/// </summary>
		public void addRandom(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			float random =(float) StaticHolder.math.random();
			switch(type){
			case VAR_0: scriptHolder.variable0 += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case VAR_1: scriptHolder.variable1 += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case VAR_2: scriptHolder.variable2 += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case VAR_3: scriptHolder.variable3 += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case VAR_4: scriptHolder.variable4 += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			// The int cast truncates toward zero. Example: 0.7 times 3 gives 2.1, which becomes 2.
			case EXTRA_INTEGER: gameObject.extraInteger += (int)(random * value.getIntValue(gameObject, scriptHolder, scriptRunner));break;
			// Both axes share one random factor, but the value is evaluated separately for each.
			case SCALE: 
				gameObject.scale.x += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				gameObject.scale.y += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));
				break;
			case WORLD_POS_X: case POS_X: gameObject.position.x += (random* value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case WORLD_POS_Y: case POS_Y: gameObject.position.y += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case POS_Z: gameObject.z += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case FACING: gameObject.rotation += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case DIRECTION: gameObject.movement.angle += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			case SPEED: gameObject.movement.speed += (random * value.getFloatValue(gameObject, scriptHolder, scriptRunner));break;
			}
		}
		
		/// <summary>
		/// Returns the string the property was built from, or an empty string when it was built
		/// from a code.
		/// </summary>
		public String getText(){
			return propertyText;
		}
		
		/// <summary>
		/// Handles the same codes as add except ANIMATION, which sub leaves unchanged.
		/// </summary>
		public void sub(ValueInterface value, GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner){
			switch(type){
			case WORLD_POS_X: case POS_X: gameObject.position.x -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case WORLD_POS_Y: case POS_Y: gameObject.position.y -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case POS_Z: gameObject.z -=value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case ALPHA: gameObject.alpha -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);gameObject.fixAlpha();break;
			case FACING: gameObject.rotation -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case DIRECTION: gameObject.movement.angle -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case SPEED: gameObject.movement.speed -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case SCALE: 
				gameObject.scale.x -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				gameObject.scale.y -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);
				break;
			case SHADOW_X: gameObject.shadowX -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case SHADOW_Y: gameObject.shadowY -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case EXTRA_INTEGER: gameObject.extraInteger -= value.getIntValue(gameObject, scriptHolder, scriptRunner);break;
			case VAR_0: scriptHolder.variable0 -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case VAR_1: scriptHolder.variable1 -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case VAR_2: scriptHolder.variable2 -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case VAR_3: scriptHolder.variable3 -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			case VAR_4: scriptHolder.variable4 -= value.getFloatValue(gameObject, scriptHolder, scriptRunner);break;
			}
		}

	}
}
