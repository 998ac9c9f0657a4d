/*
 * Owns six collections of running game objects, indexed by the type constants ENEMY through
 * PICKUP, and drives them each frame. update runs collisions, then per-collection updates, then
 * the 20 bullet-pattern slots, then optional z-sorting. draw renders the collections in a fixed
 * order. Objects enter through the addObject overloads or through emitObject and fire, which
 * consult the engine callback first. Delayed smart bombs and bullet-pattern sequences live in
 * fixed pools of 10 and 20 slots, and requests are dropped when a pool has no free slot.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.gameobject.obstacles;
using com.alrania.engine.gameadapters;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {
	public class GameObjectManager : FireCallBack {

		public const int NUM_PATTERNS = 20;
		public const int NUM_DELAYED_SMARTBOMBS = 10;

		public const int BOTH_BULLETS_AND_OBJECTS = 0;
		public const int ONLY_BULLETS = 1;
		public const int ONLY_OBJECTS = 2;
		
		/// <summary>
		/// Each of these constants is the index of one collection in runningGameObjects.
		/// </summary>
		public const int ENEMY = 0;
		public const int ENEMY_BULLET = 1;
		public const int MAIN = 2;
		public const int MAIN_BULLET = 3;
		public const int NON_INTERACITVE = 4;
		public const int PICKUP = 5;

		/// <summary>
		/// When this is null, no sorting happens and draw raises z by 0.1 between collections
		/// instead.
		/// </summary>
		private ZSortStrategy zSortStrategy;
		
		private RunningGameObjectCollection[] runningGameObjects;
		private DelayedSmartBomb[] delayedSmartBombs;
		private ScriptRunner runner;

		private GameObjectUpdater updater;
		public FrameInterpolator frameInterpolator;
		public EngineCallback engineCallback;

		private Engine engine;

		private BulletPatternSequenceRunner bulletPatternSequenceRunner;
		private BulletPatternSequenceVariables[] bulletPatternSequenceVariables;

		public GameObject nullObject;

		private bool enemyBulletRotationOnCollisionArea;
		/// <summary>
		/// Reusable scratch object for getAngleToClosestMainScreenSpace, so that method allocates
		/// nothing per call.
		/// </summary>
		private GameObject tmp;

		/// <summary>
		/// Zero offset passed to aimAt.
		/// </summary>
		private V2 nulloffset;
		private V2 nullPosition;
		private GameObject go;

		/// <summary>
		/// Counter handed out by getGameObjectId, starting at 0.
		/// </summary>
		private int globalId;

		private GameObject tmpObject;

		public GameObjectManager (GlobalEvents globalEvents, EngineCallback engineCallback, InterpolationCollection interpolationCollection, Engine engine) {

			updater = new GameObjectUpdater();
			frameInterpolator = new FrameInterpolator(interpolationCollection);
			this.engineCallback = engineCallback;

			tmp = new GameObject();
			nulloffset = new V2();
			nullPosition = new V2();

			nullObject = new GameObject();

			delayedSmartBombs = new DelayedSmartBomb[NUM_DELAYED_SMARTBOMBS];
			
			bulletPatternSequenceRunner = new BulletPatternSequenceRunner();
			// Holds one slot per NUM_PATTERNS (20); addBulletPatternSequence and
			// clearBulletPatterns also assume 20 slots.
			bulletPatternSequenceVariables = new BulletPatternSequenceVariables[20];
			
			for (int i = 0; i < NUM_DELAYED_SMARTBOMBS; i++) {
				delayedSmartBombs[i] = new DelayedSmartBomb();
			}
			
			runner = new ScriptRunner (globalEvents);
			
			// One collection per type constant. Those built without a number take
			// RunningGameObjectCollection's default; the others pass 20 for MAIN, 100 for
			// MAIN_BULLET, 900 for NON_INTERACITVE and 500 for ENEMY_BULLET.
			runningGameObjects = new RunningGameObjectCollection[6];
			
			runningGameObjects[0] = new RunningGameObjectCollection (this, engine);
			
			runningGameObjects[2] = new RunningGameObjectCollection (this, engine, NUM_PATTERNS);
			
			runningGameObjects[3] = new RunningGameObjectCollection (this, engine, 100);
			runningGameObjects[4] = new RunningGameObjectCollection (this, engine, 900);
			
			runningGameObjects[5] = new RunningGameObjectCollection (this, engine);
			
			runningGameObjects[1] = new RunningGameObjectCollection (this, engine, 500);
			
			for (int i = 0; i < NUM_PATTERNS; i++) {
				bulletPatternSequenceVariables[i] = new BulletPatternSequenceVariables();
				bulletPatternSequenceVariables[i].active = false;
			}
			
			this.engine = engine;
			
		}
		
		/// <summary>
		/// type must be one of the constants ENEMY through PICKUP, since it indexes
		/// runningGameObjects directly.
		/// </summary>
		public void setObjectLimit(int type, int num) {
			runningGameObjects[type].setMax(num);
		}
		
		public void setEnemyBulletRotationOnCollisionArea(bool value) {
			this.enemyBulletRotationOnCollisionArea = value;
		}
		
		/// <summary>
		/// Sets objectType so the object records the collection it was put in; nullObject stands as
		/// its creator.
		/// </summary>
		public GameObject addDelayedObject (int delay, int type, GameObject gameObject, Script script) {
			gameObject.objectType = type;
			
			return addObject (delay, gameObject, runningGameObjects[type], script, nullObject);
		}
		public GameObject addObject (int type, GameObject gameObject, Script script) {
			gameObject.objectType = type;
			
			return addObject (0, gameObject, runningGameObjects[type], script, nullObject);
		}
		
		public GameObject addObject (int delay, int type, GameObject gameObject, Script script, GameObject createdBy) {
			gameObject.objectType = type;
			
			return addObject (delay, gameObject, runningGameObjects[type], script, createdBy);
		}
		
		/// <summary>
		/// Every public overload funnels here, and the caller gets back whatever the collection's
		/// addObject returns.
		/// </summary>
		private GameObject addObject (int delay, GameObject gameObject, RunningGameObjectCollection collection, Script script, GameObject createdBy) {
			return collection.addObject(delay, gameObject, script, createdBy);
		}
		
		/// <summary>
		/// Collisions are checked before the collections update, and delayed bombs are ticked
		/// first, so a bomb that expires this frame hits objects before they move.
		/// </summary>
		public void update (ObstacleHandler obstacleHandler, V2 cameraPosition, V2 cameraSize, V4 clippingArea, Map map) {

			runningGameObjects[0].addObstacles(cameraPosition, obstacleHandler);
			
			updateDelayedSmartBombs();
			
			// ENEMY is checked against MAIN_BULLET.
			runningGameObjects[0].checkCollision (runningGameObjects[3], cameraPosition, cameraSize, false, true);
			
			// MAIN is checked against PICKUP, then ENEMY, then ENEMY_BULLET. For enemy bullets the
			// last argument comes from setEnemyBulletRotationOnCollisionArea.
			runningGameObjects[2].checkCollision (runningGameObjects[5], cameraPosition, cameraSize, true, true);
			runningGameObjects[2].checkCollision (runningGameObjects[0], cameraPosition, cameraSize, false, true);
			runningGameObjects[2].checkCollision (runningGameObjects[1], cameraPosition, cameraSize, false, enemyBulletRotationOnCollisionArea);
			
			for (int i = 0; i < runningGameObjects.Length; i++) {
				runningGameObjects[i].update (runner, updater, cameraPosition, cameraSize, clippingArea, map, obstacleHandler, engine.getScriptCollection());
			}
			
			// Every slot is passed to the runner every frame, active or not, together with the
			// player object the callback picks for that slot's owner.
			for (int i = 0; i < NUM_PATTERNS; i++) {
				bulletPatternSequenceRunner.update (this, bulletPatternSequenceVariables[i], engineCallback.getBackgroundPosition(), 
					engineCallback.getPlayerObjectForAim(bulletPatternSequenceVariables[i].gameObject));
			}
			
			if (zSortStrategy != null) {
				sortObjects(cameraPosition);
			}
		}
		
		private void sortObjects(V2 cameraPosition) {
			sortObjects(runningGameObjects[MAIN], cameraPosition);
			sortObjects(runningGameObjects[ENEMY], cameraPosition);
			sortObjects(runningGameObjects[MAIN_BULLET], cameraPosition);
			sortObjects(runningGameObjects[NON_INTERACITVE], cameraPosition);
			sortObjects(runningGameObjects[ENEMY_BULLET], cameraPosition);
			sortObjects(runningGameObjects[PICKUP], cameraPosition);
		}
		
		private void sortObjects(RunningGameObjectCollection runningGameObjectCollection, V2 cameraPosition) {
			for (int i = 0; i < runningGameObjects.Length; i++) {
				runningGameObjectCollection.setZBasedOnStrategy (zSortStrategy, cameraPosition);
			}
		}
		
		/// <summary>
		/// Draw order is ENEMY, PICKUP, MAIN, MAIN_BULLET, NON_INTERACITVE, ENEMY_BULLET. Without a
		/// z strategy, z steps from 0.1 up to 0.6; with one, every collection gets 0.1 and objects
		/// keep their sorted z.
		/// </summary>
		public void draw (V2 cameraPosition) {
			float z = 0.1f;
			
			runningGameObjects[0].draw (frameInterpolator, cameraPosition, z);
			if (zSortStrategy == null) {
				z += 0.1f;
			}
			runningGameObjects[5].draw (frameInterpolator, cameraPosition, z);
			if (zSortStrategy == null) {
				z += 0.1f;
			}
			runningGameObjects[2].draw (frameInterpolator, cameraPosition, z);
			if (zSortStrategy == null) {
				z += 0.1f;
			}
			runningGameObjects[3].draw (frameInterpolator, cameraPosition, z);
			if (zSortStrategy == null) {
				z += 0.1f;
			}
			
			runningGameObjects[4].draw (frameInterpolator, cameraPosition, z);
			if (zSortStrategy == null) {
				z += 0.1f;
			}
			
			runningGameObjects[1].draw (frameInterpolator, cameraPosition, z);
		}
		
		/// <summary>
		/// A creator relative to the screen has its offset turned into world coordinates by adding
		/// the background position, and the new object is always marked WORLD. If emmiterWillCreate
		/// returns null, the original object is kept. If emmiterCreated returns true, the callback
		/// has handled the object and nothing is added here.
		/// </summary>
		public void emitObject(int objectType, GameObject gameObject, Script script, GameObject createdBy) {
			if (createdBy.relative.value == RelativeType.SCREEN) {
				gameObject.position.x += engineCallback.getBackgroundPosition().x;
				gameObject.position.y += engineCallback.getBackgroundPosition().y;
			}
			
			gameObject.relative.value = RelativeType.WORLD;
			
			go = engineCallback.emmiterWillCreate (engine, gameObject, createdBy);
			if (go == null) {
				go = gameObject;
			}
			
			if (!engineCallback.emmiterCreated (objectType, go, script, this, engine, createdBy)) {
				addObject(0, objectType, go, script, createdBy);
			}
		}
		
		public void clearAll() {
			for (int i = 0; i < runningGameObjects.Length; i++) {
				runningGameObjects[i].clear();
			}
		}
		
		public RunningGameObjectCollection getRunningObjects (int array) {
			return runningGameObjects[array];
		}
		
		public void smartBomb(int hits, int objectArray, GameObject byGameObject, bool evenUncollidables) {
			runningGameObjects[objectArray].smartBomb(hits, byGameObject, evenUncollidables);
		}
		
		/// <summary>
		/// A delay of 0 applies the bomb at once; any other delay queues it.
		/// </summary>
		public void smartBombArea(int delay, int hits, GameObject gameObjectWithArea, int objectArray, GameObject byGameObject, bool evenUncollidables, V2 cameraPosition) {
			if (delay == 0) {
				runningGameObjects[objectArray].smartBombArea(engineCallback, hits, gameObjectWithArea, byGameObject, evenUncollidables, cameraPosition);
				return;
			}

			addSmartBombDelayed(delay, hits, gameObjectWithArea, objectArray, byGameObject, evenUncollidables, cameraPosition);
		}
		
		/// <summary>
		/// A slot is free when its delay is 0. If all ten slots are busy, the request is dropped.
		/// </summary>
		private void addSmartBombDelayed(int delay, int hits, GameObject gameObjectWithArea, int objectArray, GameObject byGameObject, bool evenUncollidables, V2 cameraPosition) {
			for (int i = 0; i < NUM_DELAYED_SMARTBOMBS; i++) {
				if (delayedSmartBombs[i].delay == 0) {
					delayedSmartBombs[i].set(delay, hits, gameObjectWithArea, objectArray, byGameObject, evenUncollidables, cameraPosition);
					return;
				}
			}
		}
		
		/// <summary>
		/// Counts each pending bomb down once per update and fires it on the update where it
		/// reaches 0. A delay of 3 fires on the third update after queuing, using the camera
		/// position stored at queue time.
		/// </summary>
		private void updateDelayedSmartBombs() {
			for (int i = 0; i < NUM_DELAYED_SMARTBOMBS; i++) {
				if (delayedSmartBombs[i].delay > 0) {
					delayedSmartBombs[i].delay--;
					if (delayedSmartBombs[i].delay == 0) {
						runningGameObjects[delayedSmartBombs[i].objectArray].smartBombArea(engineCallback, delayedSmartBombs[i].hits, delayedSmartBombs[i].gameObjectWithArea, delayedSmartBombs[i].byGameObject, delayedSmartBombs[i].evenUncollidables, delayedSmartBombs[i].cameraPosition);
					}
				}
			}
		}
		
		public Engine getEngine() {
			return engine;
		}
		
		/// <summary>
		/// Takes the first inactive slot. If all 20 slots are active, the sequence is not started.
		/// </summary>
		public void addBulletPatternSequence(BulletPatternInitVariables bulletPatternInitVariables, bool loop) {
			
			for (int i = 0; i < NUM_PATTERNS; i++) {
				if (!bulletPatternSequenceVariables[i].active) {
					bulletPatternSequenceRunner.init(bulletPatternInitVariables, bulletPatternSequenceVariables[i], loop);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// The callback can veto the pattern. A world-relative owner's position is first made
		/// screen-relative, then the owner's screen position is subtracted to leave an offset. For
		/// example, position (300,200) with background (100,0) becomes (200,200); with the owner on
		/// screen at (180,190), the offset is (20,10).
		/// </summary>
		public void emitBulletPattern(BulletPatternInitVariables bulletPatternInitVariables, bool loop) {
			
			if (engineCallback.emmiterWillCreateBulletPattern(bulletPatternInitVariables)) {
				if (bulletPatternInitVariables.gameObject.relative.value == RelativeType.WORLD) {
					bulletPatternInitVariables.position.x -= engineCallback.getBackgroundPosition().x;
					bulletPatternInitVariables.position.y -= engineCallback.getBackgroundPosition().y;
				}
				
				bulletPatternInitVariables.position.sub (bulletPatternInitVariables.gameObject.getScreenSpacePosition(engineCallback.getBackgroundPosition()));
				
				addBulletPatternSequence(bulletPatternInitVariables, loop);
			}
			
		}

		/// <summary>
		/// Callback for the bullet-pattern runner. A null object from the callback skips the shot.
		/// dir is shifted by -90 for both movement and rotation, so dir 90 gives angle 0. The
		/// object's own objectType picks its collection.
		/// </summary>
		public void fire (int type, float dir, float speed, float acc, float x, float y) {
			tmpObject = engineCallback.getBulletPatternGameObject(type, x, y);
			
			if (tmpObject == null) {
				return;
			}

			tmpObject.movement.angle = dir - 90;
			tmpObject.movement.speed = speed;
			tmpObject.rotation = dir - 90;
			tmpObject.movement.acceleration = acc;
			
			addObject (tmpObject.objectType, tmpObject, engineCallback.getBulletPatternScript(type));
		}

		/// <summary>
		/// Deactivates every active sequence.
		/// </summary>
		public void clearBulletPatterns () {
			for (int j = 0; j < 20; j++) {
				if (bulletPatternSequenceVariables[j].active) {
					bulletPatternSequenceVariables[j].active = false;
				}
			}
		}

		/// <summary>
		/// Returns the current value and then increments it, so the first id is 0.
		/// </summary>
		public int getGameObjectId () {
			return globalId++;
		}

		public void activateZSort (ZSortStrategy zSortStrategy) {
			this.zSortStrategy = zSortStrategy;
		}


		/// <summary>
		/// Places the scratch object at the given screen point, aims it at the player object the
		/// callback picks, and reads the resulting angle back.
		/// </summary>
		public float getAngleToClosestMainScreenSpace (float x, float y) {
			tmp.position.x = x;
			tmp.position.y = y;
			tmp.relative.value = RelativeType.SCREEN;
			
			tmp.aimAt (engineCallback.getPlayerObjectForAim(tmp), engineCallback.getBackgroundPosition(), nulloffset);
			
			return tmp.movement.angle;
		}

		public bool hasFreeSpots (int type, int num) {
			return runningGameObjects[type].hasFreeSpots (num);
		}

		/// <summary>
		/// arr needs room for at least six entries. It receives each collection's count at its type
		/// index, and the return value is their sum.
		/// </summary>
		public int getTotalNumberOfActiveObjects (int[] arr) {
			int c = 0;
			for (int a = 0; a < 6; a++) {
				arr[a] = runningGameObjects[a].getNumberOfActiveObjects();
				c += arr[a];
			}
			
			return c;
		}

		public bool canDrawShadow (LayerList backgroundLayerForShadow, float x, float y) {
			return backgroundLayerForShadow.canDrawShadow (engine.getScene().getMap(), x, y);
		}
		
		/// <summary>
		/// updateSimple and drawSimple work on objects held outside the collections; drawSimple
		/// uses a zero offset and z 0.
		/// </summary>
		public void updateSimple(GameObject go) {
			go.animatedObject.update(go.animationRunnerVariables);
		}
		
		public void drawSimple(GameObject go) {
			go.draw(frameInterpolator, nullPosition, 0, this);
		}
		
	}
}
