/*
 * Loads a level description from a resource stream: map and tileset names, camera size and maximum
 * speed, per-layer depth and parallax values, and a list of object spawn records. On each update,
 * every spawn record not yet activated is tested against the camera rectangle widened by the
 * record's padding plus the camera maximum speed. Records that pass are configured into one reused
 * GameObject and handed to the manager. load has to run before update matters, because until then
 * the record array is empty. reset re-arms records, except tracked ones the tracker does not allow
 * to reset.
 */
using System;

using com.alrania.engine.background;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine;

namespace com.alrania.engine.scene
{
	public class Scene
	{
		private BackgroundMapCollection background;
		private GameObjectInit[] gameObjectInits;
		
		private AdapterCollection adapterCollection;
		private AnimatedObjectCollection animatedObjects;
		private GameObjectPropertiesCollection gameObjectPropertiesCollection;
		private ScriptCollection scriptCollection;
		
		private int cameraMaxSpeed;
		
		/// <summary>
		/// Single GameObject reused for every spawn; addGameObjectToWorld overwrites its fields
		/// before each manager.addObject call.
		/// </summary>
		private GameObject go;
		private V2 cameraSize;
		/// <summary>
		/// Scratch vectors rewritten on every isTimeToActivate call instead of allocating new ones.
		/// </summary>
		private V2 tmpCameraPos;
		private V2 tmpCameraSize;
		
		public GlobalEvents globalEvents;	
		
		public int mapIndex;
		private int tileSetIndex;
		
		/// <summary>
		/// Owned copy; setClippingArea copies the four fields, so later changes to the caller's V4
		/// do not reach it.
		/// </summary>
		private V4 clippingArea;
		
		private EngineCallback engineCallback;
		
		/// <summary>
		/// Stays null when no GameObjectInitsToKeepTrackOf was given; reset treats null as "re-arm
		/// every record".
		/// </summary>
		private TrackedGameObjectInits trackedGameObjectInits;
		
		private GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf;
		
		/// <summary>
		/// When true, the horizontal range no longer limits activation; yCheckDisabled does the
		/// same vertically.
		/// </summary>
		private bool xCheckDisabled = false;
		
		private bool yCheckDisabled = false;
		
		public Scene(AdapterCollection adapterCollection, BackgroundMapCollection background,
			AnimatedObjectCollection animatedObjects, GameObjectPropertiesCollection gameObjectPropertiesCollection,
			ScriptCollection scriptCollection,	GlobalEvents globalEvents, EngineCallback engineCallback,
			GameObjectInitsToKeepTrackOf gameObjectInitsToKeepTrackOf)
		{
			this.adapterCollection = adapterCollection;
			this.background = background;
			this.animatedObjects = animatedObjects;
			this.gameObjectPropertiesCollection = gameObjectPropertiesCollection;
			this.scriptCollection = scriptCollection;
			this.globalEvents = globalEvents;
			this.engineCallback = engineCallback;
			this.gameObjectInitsToKeepTrackOf = gameObjectInitsToKeepTrackOf;
			
			// An empty array lets update, reset and getNumOfObject run as no-ops before load.
			gameObjectInits = new GameObjectInit[0];
			go = new GameObject();
			cameraSize = new V2();
			tmpCameraPos = new V2();
			tmpCameraSize = new V2();
			
			clippingArea = new V4();
		}


		
		/// <summary>
		/// Fields are read strictly in file order, so any change here must match the file layout
		/// exactly or every later read is misaligned.
		/// </summary>
		public void load(String filename)
		{	
			Stream s = adapterCollection.getResources().startStream(filename);
			
			String backgroundFilename = s.readString();
			String tilesetFilename = s.readString();
			
			// These two integers are not used, but they still have to be read to keep the stream
			// aligned; the string below is skipped the same way.
			s.readInt();
			s.readInt();
			
			cameraSize.x = s.readInt();
			cameraSize.y = s.readInt();
			
			s.readString();
			cameraMaxSpeed = s.readInt();
			
			// The "maps/" prefix is added here; the returned indices back getMap and
			// getTileSetIndex.
			mapIndex = background.addMap("maps/" + backgroundFilename);
			tileSetIndex = background.addTileset("maps/" + tilesetFilename);
			
			int layerPropertiesLength = s.readInt();
			LayerProperties[] layerProperties = new LayerProperties[layerPropertiesLength];
			// The array is handed to the map before it is filled; because the map receives the
			// same array reference, the loop's writes are what the map sees.
			background.getMap(mapIndex).setlayerProperties(layerProperties);
			
			for(int i = 0; i < layerPropertiesLength; i++) {
				layerProperties[i] = new LayerProperties();
				layerProperties[i].z = s.readFloat();
				layerProperties[i].positionMultiplicatorX = s.readFloat();
				// Only one multiplier is stored per layer, so vertical parallax always equals
				// horizontal.
				layerProperties[i].positionMultiplicatorY = layerProperties[i].positionMultiplicatorX;
			}

			int numOfTrackedGameObjects = 0;
			
			int gameObjectInitsLength = s.readInt();
			gameObjectInits = new GameObjectInit[gameObjectInitsLength];
			for(int i = 0; i < gameObjectInitsLength; i++){
				
				int objectType = s.readInt();
				GameObjectProperties gameObjectProperties;
				
				GameObjectInit gameObjectInit = new GameObjectInit();
				
				String objectName = s.readString();
				// Type 1 builds fresh non-interactive properties with its animation; any other
				// type looks up properties by name and records the filename that the tracker
				// checks.
				if(objectType == 1) {
					gameObjectProperties = new GameObjectProperties();
					gameObjectProperties.type = GameObjectManager.NON_INTERACITVE;
					gameObjectProperties.animatedObject = animatedObjects.add(objectName);
				} else {
					gameObjectProperties = gameObjectPropertiesCollection.get(objectName);
					gameObjectInit.gameObjectFilename = objectName;
				}
				// For looked-up properties, this name is written onto the object returned by the
				// collection.
				gameObjectProperties.name = objectName;
							
				gameObjectInit.gameObjectProperties = gameObjectProperties;
				gameObjectInit.mirroredX = s.readInt() == 1;
				gameObjectInit.mirroredY = s.readInt() == 1;
				gameObjectInit.scriptFilename = s.readString();
				gameObjectInit.script = scriptCollection.get(gameObjectInit.scriptFilename);
				gameObjectInit.startPosition.x = s.readFloat();
				gameObjectInit.startPosition.y = s.readFloat();
				gameObjectInit.activationType = s.readInt();
				gameObjectInit.activationTime = s.readInt();
				gameObjectInit.activationPadding = s.readFloat();
				gameObjectInit.activationCameraSide = s.readInt();
				gameObjectInit.direction = s.readFloat();
				gameObjectInit.speed = s.readFloat();
				gameObjectInit.rotation = s.readFloat(); 
				gameObjectInit.animation = s.readInt();
				gameObjectInit.relativeToScreen = s.readInt() == 1;
				gameObjectInit.extraInteger = s.readInt();
				gameObjectInits[i] = gameObjectInit;
				
				// The first pass only counts tracked records so that TrackedGameObjectInits can be
				// sized; the second pass below fills it.
				if(gameObjectInitsToKeepTrackOf != null && gameObjectInitsToKeepTrackOf.shouldTrack(gameObjectInit.gameObjectFilename)) {
					numOfTrackedGameObjects++;
				}
				
			}
			
			if(gameObjectInitsToKeepTrackOf != null) {
				trackedGameObjectInits = new TrackedGameObjectInits(numOfTrackedGameObjects);
				for(int i = 0; i < gameObjectInitsLength; i++) {
					if(gameObjectInitsToKeepTrackOf.shouldTrack(gameObjectInits[i].gameObjectFilename)) {
				    	trackedGameObjectInits.add(i);
				    	// The tracker index is the record's position in gameObjectInits, which is
				    	// the index that reset passes to shouldReset.
				    	gameObjectInits[i].destroyedOrPickedUpTrackerIndex = i;
				    	gameObjectInits[i].destroyedOrPickedUpTracker = trackedGameObjectInits;
					}
				}
			}
			
			s.close();
		}
		
		/// <summary>
		/// A record activates at most once until reset clears its activated flag.
		/// </summary>
		public void update(GameObjectManager manager, int time)
		{
			for(int i = 0; i < gameObjectInits.Length; i++){
				if(!gameObjectInits[i].activated && isTimeToActivate(time, gameObjectInits[i])) {
					gameObjectInits[i].activated = true;
					addGameObjectToWorld(gameObjectInits[i], manager);
				}
			}
		}
		
		public int getNumOfObject(String objectPropertyName)
		{
			int num = 0;
			for(int i = 0; i < gameObjectInits.Length; i++){
				if(gameObjectInits[i].gameObjectProperties.name.Equals(objectPropertyName))
					num++;
			}
			return num;
		}
		
		/// <summary>
		/// Example: with activationPadding 10 and cameraMaxSpeed 6, padding is 16. With the camera
		/// at (100,50) and size (320,240), a start position must have x strictly within 84..436 and
		/// y strictly within 34..306. A side mask of ALL then activates at once. Otherwise a
		/// flagged side must also have the start position at least activationPadding outside the
		/// real view, e.g. LEFT with x 85: 85+10 &lt;= 100 is true. A record inside the unwidened
		/// view with a non-ALL mask returns false here.
		/// </summary>
		private bool isTimeToActivate(int time, GameObjectInit goi)
		{
			float padding = goi.activationPadding + cameraMaxSpeed;
			tmpCameraPos.x = engineCallback.getBackgroundPosition().x - padding;
			tmpCameraPos.y = engineCallback.getBackgroundPosition().y - padding;
			tmpCameraSize.x = cameraSize.x + padding * 2;
			tmpCameraSize.y = cameraSize.y + padding * 2;
			
			
			// && binds tighter than ||, so a disabled check passes on its own, whatever the
			// position.
			if(goi.startPosition.x > tmpCameraPos.x && goi.startPosition.x < tmpCameraPos.x + tmpCameraSize.x  ||
				xCheckDisabled) {
				if(goi.startPosition.y > tmpCameraPos.y && goi.startPosition.y < tmpCameraPos.y + tmpCameraSize.y ||
					yCheckDisabled) {
					if(goi.activationCameraSide == GameObjectInit.ALL)
						return true;
					if((goi.activationCameraSide & GameObjectInit.LEFT) != 0 && goi.startPosition.x + goi.activationPadding <= engineCallback.getBackgroundPosition().x)
						return true;
					if((goi.activationCameraSide & GameObjectInit.RIGHT) != 0 && goi.startPosition.x - goi.activationPadding >= engineCallback.getBackgroundPosition().x + cameraSize.x)
						return true;
					if((goi.activationCameraSide & GameObjectInit.UP) != 0 && goi.startPosition.y + goi.activationPadding <= engineCallback.getBackgroundPosition().y)
						return true;
					if((goi.activationCameraSide & GameObjectInit.DOWN) != 0 && goi.startPosition.y - goi.activationPadding >= engineCallback.getBackgroundPosition().y + cameraSize.y)
						return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Every field of the shared go is reassigned from the record and its properties, so values
		/// from the previous spawn cannot leak into the next one.
		/// </summary>
		private void addGameObjectToWorld(GameObjectInit gameObjectInit, GameObjectManager manager)
		{
			int objectType = gameObjectInit.gameObjectProperties.type;
			go.relative.value = RelativeType.WORLD;
			go.position.x = gameObjectInit.startPosition.x;
			go.position.y = gameObjectInit.startPosition.y;
			// Screen-relative spawns subtract the camera position; a start of (500,200) with the
			// camera at (420,180) becomes (80,20).
			if(gameObjectInit.relativeToScreen) {
				go.relative.value = RelativeType.SCREEN;
				go.position.x = gameObjectInit.startPosition.x - engineCallback.getBackgroundPosition().x;
				go.position.y = gameObjectInit.startPosition.y - engineCallback.getBackgroundPosition().y;
			}
			go.gravityRunner.active = gameObjectInit.gameObjectProperties.gravity;
			go.gravityRunner.fallAnimation = gameObjectInit.gameObjectProperties.fallAnimation;
			go.gravityRunner.idleAnimation = gameObjectInit.gameObjectProperties.idleAnimation;
			go.gravityRunner.jumpAnimation = gameObjectInit.gameObjectProperties.jumpAnimation;
			go.gravityRunner.impactAction = gameObjectInit.gameObjectProperties.impactAction;
			// Gravity and the jump subtractor are fixed at 0.25 for every spawn, whatever the
			// properties say.
			go.gravity = 0.25f;
			go.jumpGravitySubtractor = 0.25f;
			// Simple background collision is used only when background collision is on and gravity
			// is off.
			go.simpleBackgroundCollisionAction = gameObjectInit.gameObjectProperties.bkgCollisionActive && !gameObjectInit.gameObjectProperties.gravity;
			go.deadAnimation = gameObjectInit.gameObjectProperties.deadAnimation;
			go.deadScript = gameObjectInit.gameObjectProperties.deadScript;
			go.setAnimatedObject(gameObjectInit.gameObjectProperties.animatedObject);
			go.propertiesName = gameObjectInit.gameObjectProperties.name;
			go.properties = gameObjectInit.gameObjectProperties;
			go.objectType = gameObjectInit.gameObjectProperties.type;
			go.shadowActive = gameObjectInit.gameObjectProperties.shadowActive;
			go.shadowImage = gameObjectInit.gameObjectProperties.shadowImage;
			go.backgroundLayerForShadow = gameObjectInit.gameObjectProperties.backgroundLayerForShadow;
			go.shadowZ = gameObjectInit.gameObjectProperties.shadowZ;
			go.shadowX = gameObjectInit.gameObjectProperties.shadowX;
			go.shadowY = gameObjectInit.gameObjectProperties.shadowY;
			go.shadowAlpha = gameObjectInit.gameObjectProperties.shadowAlpha;
			go.shadowScale.init(gameObjectInit.gameObjectProperties.shadowScale);
			go.shadowColor.set(gameObjectInit.gameObjectProperties.shadowColor);
			go.obstacleArea = gameObjectInit.gameObjectProperties.obstacleArea;
			go.obstacleCollisionActive = gameObjectInit.gameObjectProperties.obstacleCollisionActive;
			// Mirror flags become -1 or 1 multipliers.
			go.mirrored.x = gameObjectInit.mirroredX ? -1 : 1;
			go.mirrored.y = gameObjectInit.mirroredY ? -1 : 1;
			go.energy = gameObjectInit.gameObjectProperties.energy;
			go.score = gameObjectInit.gameObjectProperties.score;
			// Sprite collision is active only for spriteCollisionType 3.
			go.collisionActive = gameObjectInit.gameObjectProperties.spriteCollisionType == 3;
			go.collisionAreas = gameObjectInit.gameObjectProperties.collisionAreas;
			go.collisionWith = gameObjectInit.gameObjectProperties.collidesWith;
			go.collisionStandable = gameObjectInit.gameObjectProperties.elevator;
			go.movement.speed = gameObjectInit.speed;
			go.movement.angle = gameObjectInit.direction;
			go.rotation = gameObjectInit.rotation;
			// Scale and the auto-clip point are reset explicitly because go is reused.
			go.scale.x = 1;
			go.scale.y = 1;
			go.autoClipPoint.x = 0;
			go.autoClipPoint.y = 0;
			go.autoClip = gameObjectInit.gameObjectProperties.autoClip;
			// Uses the same padding sum as isTimeToActivate's widened camera rectangle.
			go.autoClipPadding = gameObjectInit.activationPadding + cameraMaxSpeed;
			go.extraInteger = gameObjectInit.extraInteger;
			go.destroyedOrPickedUpTracker = gameObjectInit.destroyedOrPickedUpTracker;
			go.destroyedOrPickedUpTrackerIndex = gameObjectInit.destroyedOrPickedUpTrackerIndex;
			go.animationRunnerVariables.animation = gameObjectInit.animation;
			manager.addObject(objectType, go, gameObjectInit.script);			
		}
		
		/// <summary>
		/// Returns the callback's vector itself, not a copy.
		/// </summary>
		public V2 getCameraPosition() {
			return engineCallback.getBackgroundPosition();
		}
		
		public V2 getCameraSize()
		{
			return cameraSize;
		}
		
		public V2 getBackgroundSize()
		{
			return getMap().getBackgroundSize();
		}
		
		/// <summary>
		/// With a tracker, only records it permits are re-armed, so the others stay activated and
		/// do not respawn; without one, every record is re-armed. Global events are reset either
		/// way.
		/// </summary>
		public void reset()
		{
			for(int i = 0; i < gameObjectInits.Length; i++){
				if(trackedGameObjectInits != null) {
					if(trackedGameObjectInits.shouldReset(i)) {
						gameObjectInits[i].activated = false;
					}
				} else {
					gameObjectInits[i].activated = false;
				}
			}
			globalEvents.reset();
		}
		
		public Map getMap()
		{
			return background.getMap(mapIndex);
		}
		
		/// <summary>
		/// Registers the tileset under "maps/" and makes its index the current one.
		/// </summary>
		public void setTileSet(String tileSet) {
			tileSetIndex = background.addTileset("maps/" + tileSet);
		}
		
		public int getTileSetIndex()
		{
			return tileSetIndex;
		}
		
		public void setClippingArea(V4 clippingArea)
		{
			this.clippingArea.x0 = clippingArea.x0;
			this.clippingArea.y0 = clippingArea.y0;
			this.clippingArea.x1 = clippingArea.x1;
			this.clippingArea.y1 = clippingArea.y1;
		}
		
		public V4 getClippingArea()
		{
			return clippingArea;
		}
		
		public void setXCheckDisabled(bool value)
		{
			xCheckDisabled = value;
		}
		
		public void setYCheckDisabled(bool value)
		{
			yCheckDisabled = value;
		}
		
		/// <summary>
		/// Overrides the size read by load and changes the activation window from then on.
		/// </summary>
		public void setCameraSize(int w, int h)
		{
			cameraSize.x = w;
			cameraSize.y = h;
		}
	}
}
