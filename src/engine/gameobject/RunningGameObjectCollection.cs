/*
 * Keeps a fixed pool of game object slots that are allocated once and then reused, marking a slot
 * as taken by its active flag. Objects enter through addObject and, on each update call, run a
 * frame of their script and then the updater. Collisions are tested by calling checkCollision on
 * one collection with another collection as the argument, so each object here is tested against
 * every object there. Unless the engine callback takes over a collision, the default handling puts
 * an object on a standable object or makes both objects lose energy. The scratch objects and
 * vectors are shared by all methods, so each call overwrites what the last one left in them.
 */
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.obstacles;
using com.alrania.engine.background;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.particles;

namespace com.alrania.engine.gameobject
{
  public class RunningGameObjectCollection
  {
    /// <summary>
    /// Static, not const: it sets the slot count only for collections later built with the
    /// two-argument constructor.
    /// </summary>
    public static int MAX_NUMBER_OF_RUNNING_OBJECTS = 100;
    
    /// <summary>
    /// Slots are created once in create and never replaced; a slot is in use while its active flag
    /// is set.
    /// </summary>
    private GameObject[] gameObjects;
    /// <summary>
    /// This limit bounds only addObject and hasFreeSpots, while every other loop scans the whole
    /// array, so it must not exceed the slot count.
    /// </summary>
    private int max;
    private GameObjectManager gameObjectManager;

    /// <summary>
    /// Passed to the gravity runner when an object lands on a standable object during collision
    /// handling.
    /// </summary>
    private GravityRunnerTargetObject gravityRunnerTarget;

    private Engine engine;

    /// <summary>
    /// Scratch objects set up from the objects under test and moved to screen space, so the
    /// collision areas are compared on these rather than on the pool slots themselves.
    /// </summary>
    private GameObject collisionObj0;
    private GameObject collisionObj1;

    /// <summary>
    /// Index 0 holds the tested object's energy and index 1 the other object's; the callback may
    /// change both before they are subtracted crosswise.
    /// </summary>
    private int[] energyDecreses;

    /// <summary>
    /// Scratch vector used by getClosestObject for distances and by setZBasedOnStrategy for sort
    /// positions.
    /// </summary>
    private V2 tmpV;
    
    private V2 tmpPos;
    
    private GameObject tmpGo;
    
    public RunningGameObjectCollection(GameObjectManager gameObjectManager, Engine engine, int numRunningObjects)
    {      
      create(gameObjectManager, engine, numRunningObjects);
    }
    
    public RunningGameObjectCollection(GameObjectManager gameObjectManager, Engine engine)
    {      
      create(gameObjectManager, engine, MAX_NUMBER_OF_RUNNING_OBJECTS);
    }

    private void create(GameObjectManager gameObjectManager, Engine engine, int numRunningObjects)
    {
      tmpV = new V2();
      tmpPos = null;
      
      gravityRunnerTarget = new GravityRunnerTargetObject();      
      collisionObj0 = new GameObject();
      collisionObj1 = new GameObject();      
      energyDecreses = new int[2];
      
      this.engine = engine;    
      this.gameObjectManager = gameObjectManager;
      gameObjects = new GameObject[numRunningObjects];
      for (int a = 0; a < gameObjects.Length; a++)
      {
        gameObjects[a] = new GameObject();
      }
      max = numRunningObjects;
    }


    /// <summary>
    /// Takes the first inactive slot among the first max slots, initialises it from the given
    /// object and script with a fresh id, and reports it through objectCreated. It returns the pool
    /// slot itself, which is reused once it goes inactive, or null when no slot is free.
    /// </summary>
    public GameObject addObject(int delay, GameObject gameObject, Script script, GameObject createdBy)
    {
      for (int a = 0; a < max; a++)
      {
        if (!gameObjects[a].active)
        {                
          gameObjects[a].init(delay, gameObject, script, gameObjectManager.getGameObjectId());

          engine.gameObjectManager.engineCallback.objectCreated(gameObjects[a], createdBy, engine);
          return gameObjects[a]; 
        }
      }
      return null;
    }

    /// <summary>
    /// For each active slot a delay above zero is counted down by one and nothing else runs. At
    /// zero the script frame runs first and the updater runs only if the script left the object
    /// active, so clipping happens after scripting.
    /// </summary>
    public void update(ScriptRunner runner, GameObjectUpdater updater, 
                       V2 cameraPosition, V2 cameraSize, V4 clippingArea, 
                       Map map, ObstacleHandler obstacleHandler,
                       ScriptCollection scriptCollection)
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active)
        {        
          if (gameObjects[a].delay == 0)
          {
            // We shall run one frame further    
            runner.runFrame(gameObjects[a]);     
            
            if (gameObjects[a].active)
            {
              // We want min one script cycle per gameObject cycle clipping will be done after running scripts
              updater.update(gameObjects[a], cameraPosition, cameraSize, 
                             clippingArea, map, gameObjectManager, 
                             obstacleHandler, scriptCollection);	        
            }
            else
            {
              // game object has called suicide, set it to active, so that the interface is triggered and we can free up stuff
              gameObjects[a].active = true;
              gameObjectManager.engineCallback.removed(gameObjects[a], engine);
              gameObjects[a].active = false;
              gameObjects[a].id = -1;
            }
          }
          else
          {
            // For example, a delay of 2 skips two update calls and the script first runs on the
            // third.
            gameObjects[a].delay--;            
          }          
        }
      }
    }

    /// <summary>
    /// Draws active objects in slot order, all at the given z.
    /// </summary>
    public void draw(FrameInterpolator frameInterpolator, V2 cameraPosition, float z)
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active)
        {        
          gameObjects[a].draw(frameInterpolator, cameraPosition, z, gameObjectManager);
        }
      }
    }

    /// <summary>
    /// Each active object here that has collision on, or every active object when
    /// overrideCollisionActive is set, is tested against all objects in runningGameObjects, which
    /// may be this same collection.
    /// </summary>
    public void checkCollision(RunningGameObjectCollection runningGameObjects, V2 cameraPosition, V2 cameraSize, bool overrideCollisionActive, bool rotateCollisionWithRotation)
    {      
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active)
        {        
					if (gameObjects[a].collisionActive || overrideCollisionActive)
					{
						runningGameObjects.checkCollisionWithObject(gameObjects[a], cameraPosition, gameObjectManager.engineCallback, rotateCollisionWithRotation);
					}
        }
      }
    }
    
    private void checkCollisionWithObject(GameObject gameObject, V2 cameraPosition, EngineCallback engineCallback,
                                          bool rotateCollisionWithRotation)
    {
      // The tested object is copied into scratch space once and reused for every candidate in the
      // loop below.
      collisionObj0.init(0, gameObject, null, 0);
      collisionObj0.toScreenSpace(cameraPosition);

      for (int a = 0; a < gameObjects.Length; a++)
      {
        int ct = gameObjects[a].objectType;
        bool doCollide = true;

        // Type filter: candidates of type 1 or 3 are skipped when the tested object's
        // collisionWith is 2, and candidates of type 0 are skipped when either side's
        // collisionWith is 1.
        if (ct == 1 ||
            ct == 3)
        {
            if (gameObject.collisionWith == 2)
            {
                doCollide = false;
            }
        }
        else if (ct == 0)
        {
            if (gameObjects[a].collisionWith == 1)
            {
                doCollide = false;
            }
            if (gameObject.collisionWith == 1)
            {
                doCollide = false;
            }
        }

        // A candidate must be active, have collision on, not already be hit, and not be the tested
        // object itself.
        if (gameObjects[a].active && gameObjects[a].collisionActive && !gameObjects[a].hit && gameObjects[a] != gameObject)
        {
          if (doCollide)
          {
            collisionObj1.init(0, gameObjects[a], null, 0);
            collisionObj1.toScreenSpace(cameraPosition);
          
            // Each side's current animation index selects which collision area is compared.
            int b = gameObjects[a].animationRunnerVariables.animation;
            int c = gameObject.animationRunnerVariables.animation;

            bool check = false;
            if (rotateCollisionWithRotation)
            {
              check = gameObjects[a].collisionAreas[b].check(collisionObj1, collisionObj0, 
                                                             gameObject.collisionAreas[c]);
            }
            else
            {
              check = gameObjects[a].collisionAreas[b].checkWithoutRotation(collisionObj1, collisionObj0, 
                                                         gameObject.collisionAreas[c]);
            }

            if (check)
						{
							// A true result means the callback handled the collision, and none of
							// the default handling below runs.
							bool handlingCapabilityOfCollision = engineCallback.collisionOccured(gameObject, gameObjects[a], engine);

							if (!handlingCapabilityOfCollision)
							{
								if (gameObjects[a].collisionStandable)
								{
									// An object already on an elevator is left alone; otherwise
									// the gravity runner decides whether it actually landed, and
									// elevatorObject is set to this candidate whether or not the
									// landing was valid.
									if (!gameObject.standingOnElevator)
									{
										gameObject.gravityRunner.update(gameObject, cameraPosition, gravityRunnerTarget, false);
										gameObject.standingOnElevator = gameObject.gravityRunner.lastCollisionIsValid;
										gameObject.elevatorObject = gameObjects[a];
									}
								}
								else
								{
									// A type 5 candidate only has its energy set to -1; neither
									// object gets its hit flag set and neither loses energy.
									if (gameObjects[a].objectType != 5)
									{
										// Example: energies 3 and 5 left unchanged by the callback
										// leave the tested object at -2 and the candidate at 2.
										energyDecreses[0] = gameObject.energy;
										energyDecreses[1] = gameObjects[a].energy;
										engineCallback.energyDecrease(energyDecreses);
										gameObject.energy -= energyDecreses[1];
										gameObject.hit = true;
										gameObjects[a].hit = true;                  
										gameObjects[a].energy -= energyDecreses[0];
									}
									else
									{
										gameObjects[a].energy = -1;
									}
									// In both non-standable branches each object records the other
									// as the one that last hit it.
									gameObjects[a].lastHitBy = gameObject;
									gameObject.lastHitBy = gameObjects[a];
								}
							}
						}
          }
        }
      }
    }
    
    /// <summary>
    /// Frees every slot without calling the removed callback.
    /// </summary>
    public void clear()
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        gameObjects[a].active = false;
        gameObjects[a].id = -1;
      }
    }

    /// <summary>
    /// Returns the active, collidable object whose centred collision position is nearest to
    /// position, or null when none is closer than 99999. Objects with collisionWith 2 are skipped
    /// unless includeOnlyObjectCollisions is true, and objects with no centred position are
    /// ignored.
    /// </summary>
    public GameObject getClosestObject(V2 position, bool includeOnlyObjectCollisions)
    {
      float minDistance = 99999;
      tmpGo = null;
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active && gameObjects[a].collisionActive)
        {
          if (gameObjects[a].collisionWith != 2 || includeOnlyObjectCollisions)
          {
            tmpPos = gameObjects[a].getCenteredCollisionPosition();
            if (tmpPos != null)
            {
              tmpV.set(tmpPos, position);
              float distance = tmpV.size();
              if (distance < minDistance)
              {
                minDistance = distance;
                tmpGo = gameObjects[a];
              }
            }
          }
        }
      }
      return tmpGo;
    }

    /// <summary>
    /// No bounds check, and the slot is returned whether it is active or not.
    /// </summary>
    public GameObject get(int objectNumber)
    {
      return gameObjects[objectNumber];
    }

    /// <summary>
    /// Every active object that is not dead and not standable loses hits energy and is marked as
    /// hit by gameObject; evenUncollidables also turns collision on for these objects.
    /// </summary>
    public void smartBomb(int hits, GameObject gameObject, bool evenUncollidables)
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active && !gameObjects[a].dead && !gameObjects[a].collisionStandable)
        {
          if (evenUncollidables)
          {
            gameObjects[a].collisionActive = true;
          }
          gameObjects[a].energy -= hits;
          gameObjects[a].hit = true;
          gameObjects[a].lastHitBy = gameObject;
        }
      }
    }
    
    /// <summary>
    /// Each sortable object gets the strategy's z for its offset screen position plus 0.001 per
    /// sortable object before it in slot order. For example, three objects at the same spot get z,
    /// z+0.001 and z+0.002, so ties break by slot order.
    /// </summary>
    public void setZBasedOnStrategy(ZSortStrategy zSortStrategy, V2 cameraPosition)
    {
      float offset = 0;
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active && gameObjects[a].zSortable)
        {
          tmpV.init(gameObjects[a].getScreenSpacePosition(cameraPosition));
          tmpV.x += gameObjects[a].properties.zSortXOffset;
          tmpV.y += gameObjects[a].properties.zSortYOffset;
          gameObjects[a].z = offset + zSortStrategy.getZFor(tmpV);
          offset += 0.001f;
        }
      }
    }
    
    public bool notEmpty()
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active)
        {
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Registers the obstacle area of each live object at its screen position and keeps the index
    /// the handler returns on that object.
    /// </summary>
    public void addObstacles(V2 cameraPosition, ObstacleHandler obstacleHandler)
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active && !gameObjects[a].dead && gameObjects[a].obstacleArea != null)
        {
          gameObjects[a].obstacleAreaIndex = obstacleHandler.add(gameObjects[a].getScreenSpacePosition(cameraPosition), gameObjects[a].obstacleArea);
        }
      }
    }
    
    public bool notEmptyAndCollidesWith(int collidesWith)
    {
      for (int a = 0; a < gameObjects.Length; a++)
      {
        if (gameObjects[a].active && gameObjects[a].collisionWith == collidesWith && !gameObjects[a].dead)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Works like smartBomb, but only objects whose current collision area overlaps that of
    /// gameObjectWithArea are hit, always using the rotated check. The callback receives the target
    /// first and can take the hit over; byGameObject is recorded as the one that hit them.
    /// </summary>
    public void smartBombArea(EngineCallback engineCallback, int hits, GameObject gameObjectWithArea, GameObject byGameObject, bool evenUncollidables, V2 cameraPosition)
    {
      collisionObj0.init(0, gameObjectWithArea, null, 0);
      collisionObj0.toScreenSpace(cameraPosition);
    
      for (int a = 0; a < gameObjects.Length; a++)
	    {
	      if (gameObjects[a].active && !gameObjects[a].dead && !gameObjects[a].collisionStandable)
	      {
	        collisionObj1.init(0, gameObjects[a], null, 0);
          collisionObj1.toScreenSpace(cameraPosition);
	      
          int b = gameObjects[a].animationRunnerVariables.animation;
	        int c = collisionObj0.animationRunnerVariables.animation;
	        bool check = gameObjects[a].collisionAreas[b].check(collisionObj1, collisionObj0,
                                                              collisionObj0.collisionAreas[c]);
	        if (check)
	        {
							bool handlingCapabilityOfCollision = engineCallback.collisionOccured(gameObjects[a], gameObjectWithArea, engine);

							if (!handlingCapabilityOfCollision)
							{
								if (evenUncollidables)
								{
									gameObjects[a].collisionActive = true;
								}
								gameObjects[a].energy -= hits;
								gameObjects[a].hit = true;
								gameObjects[a].lastHitBy = byGameObject;
							}
	        }
	      }
	    }
    }
    
    public void setMax(int num)
    {
      max = num;
    }
    
    /// <summary>
    /// Counts inactive slots among the first max and returns true as soon as num are found. With
    /// num zero or less it returns true only if at least one slot is free.
    /// </summary>
    public bool hasFreeSpots(int num)
    {
      int s = 0;
      for (int a = 0; a < max; a++)
	    {
	      if (!gameObjects[a].active)
	      {
	        s++;
          if (s >= num)
		      {
		        return true;
		      }
		    }
		  }
		  return false;
    }
    
    /// <summary>
    /// Counts across the whole array, not only the first max slots.
    /// </summary>
    public int getNumberOfActiveObjects()
    {
      int a = 0;
      for (int i = 0; i < gameObjects.Length; i++)
      {
        if (gameObjects[i].active)
        {
          a++;
        }
      }
      return a;
    }
  }
}
