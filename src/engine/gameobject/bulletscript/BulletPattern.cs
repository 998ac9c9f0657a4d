 using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.bulletscript;
namespace com.alrania.engine.gameobject.bulletscript
{
	
	
	/// <summary> contains the definition for one kind of projectile attack</summary>
	public class BulletPattern
	{
		public int num;
		/// <summary> the type of bullet to fire</summary>
		public int type;
		/// <summary> how many times the pattern should be repeated</summary>
		public int loopCount;
		/// <summary> the amount of frames between repetitions</summary>
		public int loopDelay;
		/// <summary> the speed of the fired bullets</summary>
		public float speed;
		public float loopSpeedAcceleration;
		/// <summary> relative angle to the currently facing direction of the firing object in radians. This value sets the starting angle for the first bullet of the pattern</summary>
		public float startAngle;
		/// <summary> relative angle to the currently facing direction of the firing object in radians. This value sets the ending angle for the last bullet of the pattern</summary>
		public float endAngle;
		public float loopAngleShift;
		/// <summary> the acceleration of all bullets in that pattern</summary>
		public float acceleration;
		/// <summary> should the bullet be aimed at the player?</summary>
		public bool aimed;
		public bool relativeDir;
		
		public virtual void load(Stream s)
		{
			// A non-negative first int is the number itself; a negative one marks a format with
			// the number following.
			int begin = s.readInt();
			if (begin >= 0)
			{
				num = begin;
			}
			else
			{
				num = s.readInt();
			}
			
			this.type = s.readInt();
			this.loopCount = s.readInt();
			this.loopDelay = s.readInt();
			this.speed = s.readFloat();
			this.startAngle = s.readFloat();
			this.endAngle = s.readFloat();
			this.acceleration = s.readFloat();
			// Any value other than 1 reads as false.
			this.aimed = (s.readInt() == 1)?true:false;
			this.loopAngleShift = s.readFloat();
			this.loopSpeedAcceleration = s.readFloat();
			
			// Only a marker of -1 adds the trailing relativeDir field; other negative markers
			// leave it false.
			if (begin == - 1)
			{
				relativeDir = (s.readInt() == 1)?true:false;
			}
			
		}
	}
}
