/*
 * Holds the shared definition of one game object type. load reads it from the "gameobjects/<name>"
 * resource stream and resolves scripts and the animated object through their collections. Shadow
 * and obstacle settings are applied afterwards through the setters. The constructor creates the
 * vectors and color that load and setShadow write into.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.obstacles;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject
{
	public class GameObjectProperties
	{
		public AnimatedObject animatedObject;
		public int type;
		public Script defaultScript;
		public Script deadScript;
		public bool gravity;
		public int impactAction;
		public bool elevator;
		public bool autoClip;
		public bool bkgCollisionActive;
		public int energy;	
		public int score;
		public int collidesWith;
		public int spriteCollisionType;
		public V2 spriteCollisionPos;
		public V2 spriteCollisionSize;
		public int idleAnimation;
		public int jumpAnimation;
		public int fallAnimation;
		public int deadAnimation;
		public CollisionArea[] collisionAreas;
		public string name;
		
		public ObstacleArea obstacleArea;
		public bool obstacleCollisionActive;
		
		public bool shadowActive;
		public float shadowAlpha;
		public float shadowX;
		public float shadowY;
		public float shadowZ;
		public V2 shadowScale;
		public EngineColor shadowColor;
		public LayerList backgroundLayerForShadow;
		public Image2D shadowImage;
		
		public float zSortXOffset;
		public float zSortYOffset;
		
		public GameObjectProperties()
		{
			shadowScale = new V2();
			shadowColor = new EngineColor();
			spriteCollisionPos = new V2();
			spriteCollisionSize = new V2();	
		}
		
		/// <summary>
		/// Reads fields in a fixed stream order, so any change here must match the file format.
		/// Flags are true only when stored as 1. The animated object is resolved after all reads,
		/// and the stream is closed last.
		/// </summary>
		public void load(Resources resources, string goName, AnimatedObjectCollection animatedObjectCollection, AnimatedImageCollection imageCollection, ScriptCollection scriptCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			Stream istream = resources.startStream("gameobjects/" + goName);
			name = goName;
			// The first string in the stream is read and discarded to keep the following fields
			// aligned.
			istream.readString();
			string animObj = istream.readString();
			// The stored type is one less than the file value, so a file value of 1 becomes type
			// 0.
			type = istream.readInt() - 1;
			gravity = istream.readInt() == 1;

			jumpAnimation = istream.readInt();
			fallAnimation = istream.readInt();
			idleAnimation = istream.readInt();
			deadAnimation = istream.readInt();		
			
			elevator = istream.readInt() == 1;
			autoClip = istream.readInt() == 1;
			bkgCollisionActive = istream.readInt() == 1;
			energy = istream.readInt();
			score = istream.readInt();
			spriteCollisionType = istream.readInt();
			collidesWith = istream.readInt();
			spriteCollisionPos.x = istream.readFloat();
			spriteCollisionPos.y = istream.readFloat();
			spriteCollisionSize.x = istream.readFloat();
			spriteCollisionSize.y = istream.readFloat();
			
			defaultScript = scriptCollection.get(istream.readString());
			deadScript = scriptCollection.get(istream.readString());
			
			impactAction = istream.readInt();
			
			// The stream holds a count followed by five values per area: the active flag, position
			// x and y, and size x and y. A count of 0 gives an empty array.
			int cAreasSize = istream.readInt();
			collisionAreas = new CollisionArea[cAreasSize];
			for (int i = 0; i < cAreasSize; i++) 
			{
				collisionAreas[i] = new CollisionArea();
				collisionAreas[i].active = istream.readInt() == 1;
				collisionAreas[i].pos.x = istream.readFloat();
				collisionAreas[i].pos.y = istream.readFloat();
				collisionAreas[i].size.x = istream.readFloat();
				collisionAreas[i].size.y = istream.readFloat();
			}
			
			animatedObject = animatedObjectCollection.add(animObj);
			istream.close();
		}
		
		public void setAsObstacle(ObstacleArea obstacleArea)
		{
			this.obstacleArea = obstacleArea;
		}
		
		/// <summary>
		/// The layer is assigned after the seven-argument overload, which clears it, so this order
		/// keeps the layer.
		/// </summary>
		public void setShadow(float shadowAlpha, float shadowX, float shadowY, float shadowZ, float scaleW, float scaleH, EngineColor color, LayerList backgroundLayerForShadow)
		{
			setShadow(shadowAlpha, shadowX, shadowY, shadowZ, scaleW, scaleH, color);
			this.backgroundLayerForShadow = backgroundLayerForShadow;
		}
		
		/// <summary>
		/// Enables the shadow and writes into the existing shadowScale and shadowColor (the color
		/// through set) instead of replacing them. It resets backgroundLayerForShadow to null but
		/// leaves shadowImage unchanged.
		/// </summary>
		public void setShadow(float shadowAlpha, float shadowX, float shadowY, float shadowZ, float scaleW, float scaleH, EngineColor color)
		{
			shadowActive = true;
			this.shadowAlpha = shadowAlpha;
			this.shadowX = shadowX;
			this.shadowY = shadowY;
			this.shadowZ = shadowZ;
			this.shadowScale.x = scaleW;
			this.shadowScale.y = scaleH;
			this.shadowColor.set(color);
			this.backgroundLayerForShadow = null;
		}
		
		/// <summary>
		/// Like the eight-argument setShadow, it also stores the image that the shadow uses.
		/// </summary>
		public void setShadowWithImage(Image2D shadowImage, float shadowAlpha, float shadowX, float shadowY, float shadowZ, float scaleW, float scaleH, EngineColor color, LayerList backgroundLayerForShadow)
		{
			setShadow(shadowAlpha, shadowX, shadowY, shadowZ, scaleW, scaleH, color);
			this.backgroundLayerForShadow = backgroundLayerForShadow;
			this.shadowImage = shadowImage;
		}
	}
}
