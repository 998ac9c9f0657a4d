/*
 * Describes one spawn point that emits either a game object or a bullet pattern. Its settings are
 * read by load or copied from another emitter. check decides from the emit type and the current
 * time whether to emit. The spawn is placed by rotating the stored offset by the caller's
 * direction and adding the caller's position. A single GameObject or BulletPatternInitVariables
 * instance per emitter is refilled and passed to the GameObjectManager on every emission. mirrorX
 * and mirrorY flip the offset, direction and mirroring signs in place.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.bulletscript;

namespace com.alrania.engine.gameobject
{
	public class Emitter
	{
		/// <summary>
		/// Values 0 to 5 select how a game object is emitted; 6 and 7 select bullet-pattern
		/// emission.
		/// </summary>
		public const int ONCE = 0;
		public const int REPEATING_IMMEDIATE = 1;
		public const int REPEATING_DELAYED = 2;
		public const int ON_GLOBAL_EVENT = 3;
		public const int ON_DESTROYED = 4;
		public const int ON_HIT = 5;
		
		public const int BULLETPATTERN_ONCE = 6;
		public const int BULLETPATTERN_REPEAT = 7;
		
		public int type;
		public GameObject gameObject;
		public BulletPatternSequence bulletPatternSequence;
		public BulletPatternInitVariables bulletPatternInitVariables;
		public V2 position;
		public float direction;
		public bool absoluteDirection;
		public float speed;
		public int atTime;
		public string eventName;
		public Script script;
		
		/// <summary>
		/// Holds +1 or -1 per axis and is copied onto the spawned object's mirrored vector.
		/// </summary>
		private V2 mirrored;
		
		private string filename;
		
		public Emitter()
		{
			mirrored = new V2();
		}
		
		/// <summary>
		/// Fields must be read in this order: name, type, offset x and y, direction, absolute flag
		/// (1 means true), speed, atTime and event name. The name gets ".b2s" for bullet-pattern
		/// types and ".g2d" otherwise. It is resolved through the matching collection, and a game
		/// object emitter takes the properties' default script.
		/// </summary>
		public void load(Stream istream, GameObjectPropertiesCollection gameObjectPropertiesCollection, BulletPatternSequenceCollection bulletPatternSequenceCollection)
		{
			filename = istream.readString();
			type = istream.readInt();
			
			if(type == BULLETPATTERN_ONCE || type == BULLETPATTERN_REPEAT)
			{
				filename += ".b2s";
				bulletPatternSequence = bulletPatternSequenceCollection.get(filename);
				bulletPatternInitVariables = new BulletPatternInitVariables();
			}
			else
			{
				filename += ".g2d";
				GameObjectProperties properties = gameObjectPropertiesCollection.get(filename);
				gameObject = new GameObject(); 
				gameObject.setProperties(properties);
				this.script = properties.defaultScript;
			}
			
			position = new V2();		
			position.x = istream.readFloat();
			position.y = istream.readFloat();
			direction = istream.readFloat();
			absoluteDirection = istream.readInt() == 1;
			speed = istream.readFloat();
			
			atTime = istream.readInt();
			
			eventName = istream.readString();
			
			mirrored.x = 1;
			mirrored.y = 1;
		}
		
		/// <summary>
		/// The sequence, game object and script are shared with the source emitter. The offset
		/// vector and the init variables are new instances, so the offsets and init variables of
		/// the two emitters can be changed independently.
		/// </summary>
		public void copy(Emitter copy)
		{
			type = copy.type;
			bulletPatternInitVariables = new BulletPatternInitVariables();
			bulletPatternSequence = copy.bulletPatternSequence;
			gameObject = copy.gameObject;
			position = new V2();
			position.x = copy.position.x;
			position.y = copy.position.y;
			direction = copy.direction;
			absoluteDirection = copy.absoluteDirection;
			speed = copy.speed;
			atTime = copy.atTime;
			eventName = copy.eventName;
			mirrored.x = copy.mirrored.x;
			mirrored.y = copy.mirrored.y;
			this.script = copy.script;
			filename = copy.filename;
		}
		
		private GameObject getGameObject(float x, float y, float direction)
		{
			// The angle is relative unless absoluteDirection is set. With a caller direction of 90
			// and an emitter direction of 45, the angle is 135; with the flag set, it is 45.
			gameObject.movement.angle = (direction + this.direction);
			if(absoluteDirection) 
			{
				gameObject.movement.angle = this.direction;
			}
			gameObject.movement.speed = speed;
			gameObject.position.x = position.x;
			gameObject.position.y = position.y;
			gameObject.position.rotate(direction);
			gameObject.position.x += x;
			gameObject.position.y += y;
			gameObject.mirrored.x = mirrored.x;
			gameObject.mirrored.y = mirrored.y;
			
			return gameObject;
		}
		
		private BulletPatternInitVariables getBulletPatternSequence(float x, float y, float direction, GameObject createdBy)
		{
			bulletPatternInitVariables.angle = (direction + this.direction);
			if(absoluteDirection) 
			{
				bulletPatternInitVariables.angle = this.direction;
			}
			bulletPatternInitVariables.position.x = position.x;
			bulletPatternInitVariables.position.y = position.y;
			bulletPatternInitVariables.position.rotate(direction);
			bulletPatternInitVariables.position.x += x;
			bulletPatternInitVariables.position.y += y;
			bulletPatternInitVariables.gameObject = createdBy;
			bulletPatternInitVariables.bulletPatternSequence = bulletPatternSequence;
			
			return bulletPatternInitVariables;
		}
		
		/// <summary>
		/// Bullet-pattern types emit only when atTime equals time, repeating in the manager when
		/// the type is BULLETPATTERN_REPEAT, and then return. Otherwise, the checks below decide on
		/// a game object emission.
		/// </summary>
		public void check(int overrideType, float x, float y, float direction, int time, GameObjectManager gameObjectManager, GameObject createdBy)
		{
			if(type == BULLETPATTERN_ONCE || type == BULLETPATTERN_REPEAT)
			{
				if(atTime == time)
				{				
					if(type == BULLETPATTERN_ONCE)
					{
						gameObjectManager.emitBulletPattern(getBulletPatternSequence(x, y, direction, createdBy), false);
					}
					else
					{
						gameObjectManager.emitBulletPattern(getBulletPatternSequence(x, y, direction, createdBy), true);
					}
					return;
				}
			}
			
			bool addGameObject = false;
			if(type == ONCE && atTime == time) 
			{
				addGameObject = true;
			}
			// With atTime 30, REPEATING_IMMEDIATE fires at times 0, 30, 60 and so on.
			// REPEATING_DELAYED skips time 0 and fires at 30, 60 and so on.
			if(type == REPEATING_IMMEDIATE && ((time % atTime) == 0))
			{
				addGameObject = true;
			}
			if(type == REPEATING_DELAYED && time != 0 && ((time % atTime) == 0))
			{
				addGameObject = true;
			}
			
			// Lets the caller force every emitter of a given type to fire, for example by passing
			// ON_HIT or ON_DESTROYED.
			if(type == overrideType) 
			{
				addGameObject = true;
			}
						
			if(addGameObject)
			{
				gameObjectManager.emitObject(gameObject.objectType, getGameObject(x, y, direction), this.script, createdBy);
			}
		}
		
		/// <summary>
		/// Turns a direction of 30 into 150. Calling it twice restores the original values.
		/// </summary>
		public void mirrorX()
		{
			mirrored.x = -mirrored.x;
			direction = 180 - direction;
			position.x = -position.x;
		}
		
		/// <summary>
		/// Turns a direction of 30 into -30.
		/// </summary>
		public void mirrorY()
		{
			mirrored.y = -mirrored.y;
			direction = -direction;
			position.y = -position.y;
		}
		
		/// <summary>
		/// Copies only the mirroring, direction and offset. position must already exist, so load or
		/// copy has to run first.
		/// </summary>
		public void set(Emitter emitter)
		{
			mirrored.x = emitter.mirrored.x;
			mirrored.y = emitter.mirrored.y;
			direction = emitter.direction;
			position.x = emitter.position.x;
			position.y = emitter.position.y;
		}
		
	}
}
