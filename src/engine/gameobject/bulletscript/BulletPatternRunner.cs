/*
 * Runs one bullet pattern over time. init arms it, and each update call counts frames, fires a fan
 * of bullets through FireCallBack every loopDelay calls, and shifts angle and speed between
 * volleys. update returns true once the pattern is inactive, including when it was never active.
 */
namespace com.alrania.engine.gameobject.bulletscript
{
	using com.alrania.engine.font;
	using com.alrania.engine.util;

	public class BulletPatternRunner
	{
		/// <summary>
		/// Scratch vector reused for aiming and for spawn positions.
		/// </summary>
		private V2 rpos;

		public BulletPatternRunner()
		{
			rpos = new V2();
		}

		public void init(BulletPatternObject pattern, BulletPattern patternInit)
		{
			pattern.active = true;
			pattern.bulletPattern = patternInit;
			pattern.delayCounter = 0;
			pattern.loopCounter = 0;
			pattern.angleShift = 0;
			pattern.speed = patternInit.speed;
		}

		/// <summary>
		/// Fires on the first call after init. With loopDelay 3 and loopCount 2, it fires on calls
		/// 1 and 4 and finishes on call 6.
		/// </summary>
		public bool update(BulletPatternObject pattern, FireCallBack fireCallBack, BulletPatternSequenceVariables variables, V2 backgroundPosition, GameObject aimObject)
		{
			if (!pattern.active)
			{
				return true;
			}
        
			if (pattern.delayCounter == 0)
			{
				fire(pattern.speed, pattern.angleShift, pattern.bulletPattern, fireCallBack, variables, backgroundPosition, aimObject);
			}
        
			pattern.delayCounter++;
			if (pattern.delayCounter >= pattern.bulletPattern.loopDelay)
			{
				pattern.delayCounter = 0;
				pattern.angleShift += pattern.bulletPattern.loopAngleShift;
				pattern.speed += pattern.bulletPattern.loopSpeedAcceleration;
				pattern.loopCounter++;
				if (pattern.loopCounter >= pattern.bulletPattern.loopCount)
				{
					pattern.active = false;
					return true;
				}
			}
        
			return false;
		}

		private void fire(float speed, float angleShift, BulletPattern pattern, FireCallBack fireCallBack, BulletPatternSequenceVariables variables, V2 backgroundPosition, GameObject aimObject)
		{
			float angle = pattern.startAngle + angleShift;
			if (pattern.aimed)
			{
				angle += variables.angle - 90f;
            
				rpos.x = aimObject.getScreenSpacePosition(backgroundPosition).x;
				rpos.y = aimObject.getScreenSpacePosition(backgroundPosition).y;
				rpos.sub(variables.gameObject.getScreenSpacePosition(backgroundPosition));
            
				angle += rpos.getAngle();
            
				// Shifts back by half the spread so the fan is centred on the target direction.
				angle -= (pattern.endAngle - pattern.startAngle) / 2;
			}
			else if (pattern.relativeDir)
			{
				angle += variables.gameObject.rotation;
			}

			float step;
			// Different ends spread the bullets over num-1 gaps so both ends get a bullet: 0 to 90
			// with 4 gives 0, 30, 60, 90. Equal ends mean a full turn spread over num gaps, so the
			// last bullet does not repeat the first: 0 to 360 with 4 gives 0, 90, 180, 270.
			if (pattern.startAngle % 360 != pattern.endAngle % 360)
			{
				step = (pattern.endAngle - pattern.startAngle) / (pattern.num - 1);
			}
			else
			{
				step = (pattern.endAngle - pattern.startAngle) / pattern.num;
			}
			for (int i = 0; i < pattern.num; i++)
			{
				
				// Each bullet starts at the shooter's screen position plus the sequence's pos
				// offset.
				rpos.x = variables.pos.x + variables.gameObject.getScreenSpacePosition(backgroundPosition).x;
				rpos.y = variables.pos.y + variables.gameObject.getScreenSpacePosition(backgroundPosition).y;
            
				fireCallBack.fire(pattern.type, angle, speed, pattern.acceleration, rpos.x, rpos.y);
            
				angle += step;
			}
		}
	}
}
