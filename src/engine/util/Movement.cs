namespace com.alrania.engine.util
{
	/// <summary>
	/// Moves a position by speed along angle and remembers the state before the last move so it can
	/// be undone once.
	/// </summary>
	public class Movement
	{
		private V2 oldPos;
		private float oldAcceleration;

		public float angle;
		public float speed;

		public float acceleration;

		private V2 tmpV = new V2();

		public Movement(){
			this.oldPos = new V2();
		}

		public void init(Movement movement){
			this.angle = movement.angle;
			this.speed = movement.speed;
			this.acceleration = movement.acceleration;
		}

		//computes position each frame, or whenever you want
		public void move(V2 position){
			this.oldPos.x = position.x;
			this.oldPos.y = position.y;
			
			this.oldAcceleration = this.acceleration;
			
			// Speed is applied along negative x before rotating, so angle 0 moves left.
			this.tmpV.x = -this.speed;
			this.tmpV.y = 0;
			
			this.tmpV.rotate(this.angle);
			
			position.add(this.tmpV);
			
			// Acceleration takes effect from the next move on, not on this one.
			this.speed += this.acceleration;
		}
		
		
		// undos last move call
		// consecutive calling does not have any effect, may(will) lead to buggy behavior
		public void undo(V2 position){
			position.x = this.oldPos.x;
			position.y = this.oldPos.y;

			// Speed is not restored, so an undone move still keeps the acceleration already added
			// to speed.
			this.acceleration = this.oldAcceleration;
		}

	}
}
