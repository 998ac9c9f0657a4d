/*
 * Represents a running game entity: its transform, movement, energy, collision setup, shadow and
 * scripts. An instance builds its helper objects once. It is then filled from a properties
 * definition by setProperties, or copied from a template object by init, parked with clear, and
 * drawn each frame with draw. Positions are either world-relative or screen-relative, and the
 * conversion helpers return shared scratch vectors that the next call overwrites. draw consumes
 * the one-frame hit flag, and aimAt turns this object toward another object's collision centre.
 */
using System;
using com.alrania.engine.background;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine.script;
using com.alrania.engine.scene;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.obstacles;

namespace com.alrania.engine.gameobject
{
	public class GameObject
	{
		public int objectType;
		public bool active;
		public int id;
		public V2 position;
		public float z;
		public bool zSortable;
		public V2 size;
		public V2 scale;
		public float rotation;
		public Movement movement;
		public int energy;
		public int score;
		public int energyMax;
		public bool collisionActive;
		public int collisionWith;
		public CollisionArea[] collisionAreas;
		
		/// <summary>
		/// Each axis is 1 for normal or -1 for flipped; getCenteredCollisionPosition tests for
		/// exactly -1 when deciding whether to mirror the collision offset.
		/// </summary>
		public V2 mirrored;
		public bool autoClip;
		public float autoClipPadding;
		public GravityRunner gravityRunner;
		public GameObject parent;
		
		private const int MAX_CHILDREN = 10;
		public GameObject[] children;
		public RelativeType relative;
		
		public Aim aim;
		public ScriptHolder[] scriptHolder;
		public AnimatedObject animatedObject;
		public AnimationRunnerVariables animationRunnerVariables;
		public int autoClipCounter;
		public V2 autoClipPoint;
		public bool dead;
		/// <summary>
		/// draw passes this to the sprite draw once and then resets it, so a hit shows for a single
		/// drawn frame.
		/// </summary>
		public bool hit;
		public GameObject lastHitBy;
		private const int TIME_BEFORE_CLIPPING_GETS_ACTIVE = 120;
		public int deadAnimation;
		public Script deadScript;
		public String propertiesName;
		public GameObjectProperties properties;
		public bool visible;
		public float alpha;
		public float r, g, b;
		public bool collisionStandable;
		
		public bool standingOnElevator;
		public GameObject elevatorObject;
		
		public int extraInteger;

		const int NUM_SCRIPT_RUNNERS = 5;
		// what areas in world coords is this object outside
		public bool outsideCamera;
		
		public bool simpleBackgroundCollisionAction;
		public bool isCollidingWithBackground;
		
		public TrackedGameObjectInits destroyedOrPickedUpTracker;
		public int destroyedOrPickedUpTrackerIndex;
		
		public bool obstacleCollisionActive;
		public int obstacleAreaIndex;
		public ObstacleArea obstacleArea;
		
		/// <summary>
		/// While positive, draw returns at once and nothing of the object is shown.
		/// </summary>
		public int delay;
		
		public float gravity = .25f;
		public float jumpGravitySubtractor = .25f;
		
		public bool shadowActive;
		public float shadowAlpha;
		public float shadowX, shadowY, shadowZ;
		public V2 shadowScale;
		public EngineColor shadowColor;
		public LayerList backgroundLayerForShadow;
		
		
		/// <summary>
		/// Scratch vectors reused by the position helpers and aimAt; any vector they return is
		/// overwritten by the next such call.
		/// </summary>
		private V2 tmppos, tmppos2;
		private V2 tmpColPos;
		
		public Image2D shadowImage;
		
		public GameObject()
		{
			tmppos = new V2();
			tmppos2 = new V2();
			autoClipPoint = new V2();
			shadowColor = new EngineColor();
			shadowScale = new V2();
			tmpColPos = new V2();
			scriptHolder = new ScriptHolder[NUM_SCRIPT_RUNNERS];
			for (int i=0; i<NUM_SCRIPT_RUNNERS; i++)
			{
				scriptHolder[i] = new ScriptHolder();	
			}
			create();
		}
		/// <summary>
		/// Wraps one holder in a one-slot array; init addresses slots 1 to 4 directly, so init
		/// needs the five-slot array built by the parameterless constructor.
		/// </summary>
		public GameObject(ScriptHolder scriptHolder)
		{
			tmppos = new V2();
			tmppos2 = new V2();
			autoClipPoint = new V2();
			shadowColor = new EngineColor();
			shadowScale = new V2();
			tmpColPos = new V2();
			this.scriptHolder = new ScriptHolder[1];
			this.scriptHolder[0] = scriptHolder;
			create();
		}
		/// <summary>
		/// Allocates the vectors and helpers that init and clear later write into field by field,
		/// so both constructors must run it before init is used.
		/// </summary>
		public void create()
		{
			mirrored = new V2();
			mirrored.x = 1.0f;
			mirrored.y = 1.0f;
			position = new V2();
			size = new V2();
			scale = new V2(1,1);
			movement = new Movement();
			relative = new RelativeType();
			aim = new Aim();
			gravityRunner = new GravityRunner();
			children = new GameObject[MAX_CHILDREN];
			animationRunnerVariables = new AnimationRunnerVariables();
		}
		public void setProperties(GameObjectProperties properties)
		{
			this.properties = properties;
			shadowActive = properties.shadowActive;
			shadowX = properties.shadowX;
			shadowY = properties.shadowY;
			shadowZ = properties.shadowZ;
			shadowScale.init(properties.shadowScale);
			shadowColor.set(properties.shadowColor);
			shadowAlpha = properties.shadowAlpha;
			backgroundLayerForShadow = properties.backgroundLayerForShadow;
			shadowImage = properties.shadowImage;
			
			
			objectType = properties.type;
			obstacleArea = properties.obstacleArea;
			obstacleCollisionActive = properties.obstacleCollisionActive;
			autoClip = properties.autoClip;
			
			propertiesName = properties.name;
			energy = properties.energy;
			score = properties.score;
			collisionWith = properties.collidesWith;
			// Sprite collision is on only when the definition's spriteCollisionType is 3; any
			// other value turns it off.
			collisionActive = properties.spriteCollisionType == 3;
			collisionAreas = properties.collisionAreas;
			collisionStandable = properties.elevator;
			
			gravityRunner.active = properties.gravity;
			gravityRunner.fallAnimation = properties.fallAnimation;
			gravityRunner.idleAnimation = properties.idleAnimation;
			gravityRunner.jumpAnimation = properties.jumpAnimation;
			deadAnimation = properties.deadAnimation;
			deadScript = properties.deadScript;
			animatedObject = properties.animatedObject;
			gravityRunner.impactAction = properties.impactAction;
			// Simple background collision is set only when background collision is on and gravity
			// is off, so a gravity-driven definition always gets false here.
			simpleBackgroundCollisionAction = properties.bkgCollisionActive && properties.gravity == false;
		}
		public void init(int delay, GameObject obj, Script script, int id)
		{
			// A null template only deactivates the object and leaves every other field as it was.
			if (obj == null)
			{
				active = false;
				return;
			}
			this.id = id;
			this.delay = delay;
			
			active = true;
			dead = false;
			hit = false;
			
			shadowActive = obj.shadowActive;
			shadowX = obj.shadowX;
			shadowY = obj.shadowY;
			shadowZ = obj.shadowZ;
			shadowAlpha = obj.shadowAlpha;
			shadowScale.init(obj.shadowScale);
			shadowColor.set(obj.shadowColor);
			backgroundLayerForShadow = obj.backgroundLayerForShadow;
			shadowImage = obj.shadowImage;
			
			
			objectType = obj.objectType;
			// Reference fields such as properties, animatedObject, collisionAreas, obstacleArea
			// and shadowImage are shared with the template rather than copied.
			properties = obj.properties;
			propertiesName = obj.propertiesName;
			energy = obj.energy;
			// The starting energy also becomes the maximum, e.g. a template energy of 30 gives
			// energy 30 and energyMax 30.
			energyMax = obj.energy;
			score = obj.score;
			
			// The counter restarts at 120 on every init, whatever the template held.
			autoClipCounter = TIME_BEFORE_CLIPPING_GETS_ACTIVE;
			autoClipPoint.x = obj.autoClipPoint.x;
			autoClipPoint.y = obj.autoClipPoint.y;
			autoClip = obj.autoClip;
			autoClipPadding = obj.autoClipPadding;
			
			mirrored.x = obj.mirrored.x;
			mirrored.y = obj.mirrored.y;
			
			position.init(obj.position);
			z = obj.z;
			// zSortable is forced on regardless of the template.
			zSortable = true;
			size.init(obj.size);
			scale.init(obj.scale);
			animatedObject = obj.animatedObject;
			
			
			rotation = obj.rotation;
			movement.init(obj.movement);
			relative.init(obj.relative);
			aim.init(obj.aim);
			
			scriptHolder[0].init(script);
			scriptHolder[1].init(null);
			scriptHolder[2].init(null);
			scriptHolder[3].init(null);
			scriptHolder[4].init(null);
			
			// Runner state is wiped, and only the template's current animation index is carried
			// over.
			animationRunnerVariables.clear();
			animationRunnerVariables.animation = obj.animationRunnerVariables.animation;
			
			collisionActive = obj.collisionActive;
			collisionAreas = obj.collisionAreas;
			collisionWith = obj.collisionWith;
			collisionStandable = obj.collisionStandable;
			
			simpleBackgroundCollisionAction = obj.simpleBackgroundCollisionAction;
			
			deadAnimation = obj.deadAnimation;
			deadScript = obj.deadScript;
			
			gravity = obj.gravity;
			jumpGravitySubtractor = obj.jumpGravitySubtractor;
			
			// The gravity runner is handed this object as its owner, not the template.
			gravityRunner.init(obj.gravityRunner, this);
			standingOnElevator = false;
			
			extraInteger = obj.extraInteger;
			
			// The tint resets to white and fully opaque, and the object is made visible, whatever
			// the template had.
			r = 1.0f;
			g = 1.0f;
			b = 1.0f;
			alpha = 1.0f;
			visible = true;	
			outsideCamera = false;
			
			destroyedOrPickedUpTracker = obj.destroyedOrPickedUpTracker;
			destroyedOrPickedUpTrackerIndex = obj.destroyedOrPickedUpTrackerIndex;
			
			obstacleArea = obj.obstacleArea;
			obstacleCollisionActive = obj.obstacleCollisionActive;
		}
		
		/// <summary>
		/// Parks the object; only the listed fields are reset, while energy, scripts, collision and
		/// shadow settings stay until the next init overwrites them.
		/// </summary>
		public void clear()
		{
			active = false;
			visible = true;
			id = -1;
			rotation = 0;
			movement.angle = 0;
			movement.speed = 0;
			position.x = 0;
			position.y = 0;
			z = 0;
			aim.active = false;
			aim.speed = 0;
			mirrored.x = 1.0f;
			mirrored.y = 1.0f;
			gravityRunner.active = false;
			outsideCamera = false;
			obstacleArea = null;
			obstacleCollisionActive = false;
			obstacleAreaIndex = -1;
		}
		public void setAnimatedObject(AnimatedObject animatedObject)
		{
			
			this.animatedObject = animatedObject;
		}
		public void draw(FrameInterpolator frameInterpolator, V2 cameraPosition, float z, GameObjectManager gameObjectManager)
		{
			if (delay > 0) return;
			
			
			// An invisible object still consumes the hit flag, so a hit received while hidden does
			// not show later.
			if (!visible)
			{
				hit = false;
				return;
			}
			
			
			// Example: position (100, 50) with camera (40, 10) draws at (60, 40); screen-relative
			// objects skip this subtraction below.
			float x = position.x - cameraPosition.x;
			float y = position.y - cameraPosition.y;
			
			
			

			if (relative.value == RelativeType.SCREEN)
			{
				x = position.x;
				y = position.y;
			}
			if (shadowActive)
			{
				// The shadow is tested at its world-space spot, the position plus the shadow
				// offset; with no background layer set it is always drawn, and always before the
				// main sprite.
				if (backgroundLayerForShadow == null || gameObjectManager.canDrawShadow(backgroundLayerForShadow, getPositionsInWorldSpace(cameraPosition).x + shadowX, getPositionsInWorldSpace(cameraPosition).y + shadowY))
				{
					// A fixed shadow image is used when present; otherwise the object's own
					// animation is redrawn with the shadow tint, alpha, scale and depth.
					if (shadowImage != null)
						shadowImage.draw(x + shadowX,
						             y + shadowY, 
						             0, 0, rotation, 1, 1,
						             shadowAlpha,
						             shadowScale.x, shadowScale.y, shadowZ, shadowColor.r, shadowColor.g, shadowColor.b, false);
					else
						animatedObject.draw(x + shadowX, y + shadowY, rotation, shadowScale, animationRunnerVariables, mirrored, frameInterpolator, shadowColor.r, shadowColor.g, shadowColor.b, shadowAlpha, false, shadowZ, gameObjectManager);
				}
			}
			// The caller's z is added to the object's own z to give the draw depth.
			animatedObject.draw(x, y, rotation, scale, animationRunnerVariables, mirrored, frameInterpolator, r,g,b, alpha, hit, this.z+z, gameObjectManager);
			
			hit = false;
		}
		/// <summary>
		/// Gets the centered collision position. If this object has a collision area the
		/// center of the collision area will be returned. Otherwise, the object's position will be returned.
		/// </summary>
		/// <returns>The centered collision position.</returns>
		public V2 getCenteredCollisionPosition()
		{
			// Returns the shared tmpColPos, so a caller must copy the result before calling again,
			// as aimAt does.
			tmpColPos.x = position.x;
			tmpColPos.y = position.y;
			
				// The area is picked by the current animation index, so collisionAreas needs an
				// entry for every animation that can play; an inactive area falls back to the
				// plain position.
				if (collisionAreas == null || !collisionAreas[animationRunnerVariables.animation].active) return tmpColPos;
				
					// A mirrored axis subtracts the offset: position x 100 with area x 8 gives 108
					// normally and 92 when mirrored.x is -1.
					if (mirrored.x == -1)
					{
						tmpColPos.x -= collisionAreas[animationRunnerVariables.animation].getPosX();
					}
					else
					{
						tmpColPos.x += collisionAreas[animationRunnerVariables.animation].getPosX();
					}
					if (mirrored.y == -1)
					{
						tmpColPos.y -= collisionAreas[animationRunnerVariables.animation].getPosY();
					}
					else
					{
						tmpColPos.y += collisionAreas[animationRunnerVariables.animation].getPosY();
					}
			return tmpColPos;
		}
		public void toScreenSpace(V2 cameraPosition)
		{
			// Converts only from world to screen, so a second call changes nothing; e.g. world x
			// 500 with camera x 320 becomes screen x 180.
			if (relative.value == RelativeType.WORLD)
			{
				relative.value = RelativeType.SCREEN;
				position.x -= cameraPosition.x;
				position.y -= cameraPosition.y;
			}
		}
		public void toWorldSpace(V2 cameraPosition)
		{
			// Reverse of toScreenSpace; it must be given the same camera position to land back on
			// the same world point.
			if (relative.value == RelativeType.SCREEN)
			{
				relative.value = RelativeType.WORLD;
				position.x += cameraPosition.x;
				position.y += cameraPosition.y;

			}
		}
		public void setPositionAndDirection(GameObject gameObject)
		{
			position.x = gameObject.position.x;	
			position.y = gameObject.position.y;
			movement.angle = gameObject.movement.angle;
			movement.speed = gameObject.movement.speed;
		
		}
		public void setAim(int targetType, int type, float speed, float offset, RunningGameObjectCollection targetGameObjects, int objectNumber)
		{
			this.aim.init(targetType, type, speed, offset, targetGameObjects, objectNumber);
		}
		public void aimAt(GameObject obj, V2 camera, V2 offset)
		{
			// Targets without active collision are ignored, and the current angle is kept.
			if (obj == null || obj.collisionActive == false) return;
				
			// Both centres are copied out first because getCenteredCollisionPosition returns a
			// reused vector.
			tmppos.init(getCenteredCollisionPosition());
			tmppos2.init(obj.getCenteredCollisionPosition());
			tmppos2.x += offset.x;
			tmppos2.y += offset.y;
			
			// get the position of this object in screen space
			if (relative.value == RelativeType.WORLD)
			{
				tmppos.sub(camera);
			}
				
			// get the position of the object (aim.objectNumber) in screen space
			if (obj.relative.value == RelativeType.WORLD)
			{
				tmppos2.sub(camera);
			}
			
			// subtract ao object vector from the the current object vector
			tmppos.sub(tmppos2);
				
			// Both points are now in screen space, so a world-relative object and a
			// screen-relative object can be compared; the heading is the angle of this centre
			// minus the target centre.
			movement.angle = tmppos.getAngle();
			
		}
		public void fixAlpha()
		{
			// Clamps alpha into the range 0 to 1; e.g. 1.3 becomes 1 and -0.2 becomes 0.
			if (alpha < 0) alpha = 0;
			if (alpha > 1) alpha = 1;
		}
		public V2 getScreenSpacePosition(V2 cameraPosition)
		{
			if (relative.value == RelativeType.SCREEN)
			{
				// Returns the live position, so writing to the result moves the object; the other
				// branch returns the scratch tmppos instead.
				return position;
			}
			else
			{
				tmppos.init(position);
				tmppos.sub(cameraPosition);
				return tmppos;
			}
		}
		public V2 getPositionsInWorldSpace(V2 cameraPosition)
		{
			// Mirrors getScreenSpacePosition: world-relative objects return their live position,
			// and screen-relative ones return a camera-shifted copy in tmppos.
			if (relative.value == RelativeType.WORLD)
			{
				// no need to recalculate... just return the position
				return position;
			}
			else
			{
					tmppos.init(position);
					tmppos.add(cameraPosition);
					return tmppos;
			}
		}
		
	}
}
