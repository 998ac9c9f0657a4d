/*
 * Moves a game object vertically under gravity as a three-state machine of standing, jumping and
 * falling, and switches its animations along the way. Each frame, update asks a
 * GravityRunnerTarget what lies at the object's position, lands it or lets it fall, and then
 * applies that frame's fall or rise. Jumps, drops and jump cuts come from outside through
 * initiateJump, drop, cancelJump and stopJump. On leaving the ground the current animation is
 * saved and restored on landing, except when animation override is on or the object is dead.
 */
namespace com.alrania.engine.gameobject
{
	using com.alrania.engine.util;

	public class GravityRunner
	{
	
		/// <summary>
		/// Fall speed per frame is capped at this value.
		/// </summary>
		public const float MAX_FALL_SPEED = 8f;
		public const float GRAVITY = 0.25f;
	
		public const int FALLING = 0;
		public const int JUMPING = 1;
		public const int STANDING = 2;
	
		public const int IMPACT_ACTION_STAND = 0;
		public const int IMPACT_ACTION_DIE = 1;
		public const int IMPACT_ACTION_BOUNCE = 2;
	
		public bool active;
	
		/// <summary>
		/// Per-frame vertical step: the fall speed while falling and the remaining rise while
		/// jumping.
		/// </summary>
		public float gravityCounter;
		private int state;
	
		public int idleAnimation;
		public int jumpAnimation;
		public int fallAnimation;
	
		public int lastAnimation;
		public int lastAnimationType;
	
		public int impactAction;
	
		public bool lastCollisionIsValid;
	
		/// <summary>
		/// Refreshed from the target while standing; drop refuses to act while this is true unless
		/// told to ignore it.
		/// </summary>
		private bool standingOnBottom = true;
		private bool noDrop = false;
	
		private bool overrideGravityAnimations = false;

		private int lastQueuedAnimation;

		/// <summary>
		/// Landing window; any value not above 0, including the default -1, keeps the built-in
		/// limit of 10.
		/// </summary>
		private float maxClimbValue = -1;
	
		/// <summary>
		/// Copies settings from a template runner and starts the object standing, with its current
		/// animation saved as the one to restore.
		/// </summary>
		public void init(GravityRunner runner, GameObject gameObject)
		{
			gravityCounter = 0;

			active = runner.active;
			fallAnimation = runner.fallAnimation;
			idleAnimation = runner.idleAnimation;
			jumpAnimation = runner.jumpAnimation;
			impactAction = runner.impactAction;
			state = STANDING;

			lastAnimation = gameObject.animationRunnerVariables.animation;
			lastAnimationType = gameObject.animationRunnerVariables.type;

			lastQueuedAnimation = gameObject.animationRunnerVariables.after;
    
			standingOnBottom = false;
		}
	
		public void update(GameObject gameObject, V2 cameraPosition, GravityRunnerTarget gravityRunnerTarget, bool shouldFallIfNoValidStanding)
		{
			if (!active)
			{
				return;
			}
			// Works in world coordinates: screen-relative objects are offset by the camera.
			float x = gameObject.position.x;
			float y = gameObject.position.y;
			if (gameObject.relative.value == RelativeType.SCREEN)
			{
				x = x + cameraPosition.x;
				y = y + cameraPosition.y;
			}
        
			if (state == STANDING)
			{
				standingOnBottom = gravityRunnerTarget.setStandingAtBottom(x, y);
			}
        
			// Bit flags: 1 gives something to stand on at this point, 2 kills the object, and 4
			// forbids drop.
			int impactProperty = gravityRunnerTarget.getImpactProperty(x, y);
			noDrop = false;
			if ((impactProperty & 4) == 4)
			{
				noDrop = true;
			}
			lastCollisionIsValid = false;
			if ((impactProperty & 1) == 1)
			{
				float yDiff = gravityRunnerTarget.getYDiff(y, cameraPosition);
            
				// Lands only when yDiff is in [0, limit). With the default limit of 10, yDiff 6
				// moves the object up by 6 and stands it.
				if (state == FALLING)
				{
					if (hasLandedOnPlatform(yDiff))
					{
						lastCollisionIsValid = true;
						gameObject.position.y -= yDiff;
						state = STANDING;
						standingOnBottom = gravityRunnerTarget.setStandingAtBottom(x, y);
                    
						if (!gameObject.dead && !overrideGravityAnimations)
						{
							if (lastQueuedAnimation != -1)
							{
								gameObject.animationRunnerVariables.setAnimation(lastQueuedAnimation);
							}
							else
							{
								gameObject.animationRunnerVariables.setAnimation(lastAnimation, lastAnimationType);
							}
						}
						// Runs after the animation is restored, so a bounce saves that animation and
						// rises in the jump animation.
						impact(gameObject);
					}
				}
				else if (state == STANDING)
				{
					// Impact also runs on every standing frame. Standing stays valid only while
					// yDiff is in [0, 10), whatever maxClimbValue is.
					impact(gameObject);
					if (yDiff < 10 && yDiff >= 0)
					{
						lastCollisionIsValid = true;
					}
					else if (shouldFallIfNoValidStanding)
					{
						// Otherwise the object is forced into falling, but only when the caller
						// asks for it.
						setFalling(gameObject, true);
					}
				}
			}
			else
			{
				// Nothing to stand on: only a standing object starts falling, and a jump or fall
				// in progress continues unchanged.
				setFalling(gameObject, false);
			}
        
			if ((impactProperty & 2) == 2)
			{
				gameObject.dead = true;
			}
        
			if (state == FALLING)
			{
                // Moves before accelerating, so the first frame after setFalling moves 0. With
                // gravity 0.25 the steps are 0, 0.25, 0.5 and so on, up to the cap of 8.
                gameObject.position.y += gravityCounter;
				gravityCounter += gameObject.gravity;
				if (gravityCounter > MAX_FALL_SPEED)
				{
					gravityCounter = MAX_FALL_SPEED;
				}
			}
			else if (state == JUMPING)
			{
                // Rises by the remaining force, which shrinks each frame; force 4 with subtractor
                // 1 rises 4, 3, 2 and 1, then falls.
                gameObject.position.y -= gravityCounter;
				gravityCounter -= gameObject.jumpGravitySubtractor;
				if (gravityCounter <= 0)
				{
					setFalling(gameObject, true);
				}
			}
		}

		public void setMaxClimbValue(float val)
		{
			maxClimbValue = val;
		}
	
		/// <summary>
		/// A negative yDiff never counts as a landing.
		/// </summary>
		private bool hasLandedOnPlatform(float yDiff)
		{
			float minLimit = 10f;
			if (maxClimbValue > 0f)
			{
				minLimit = maxClimbValue;
			}

			if (yDiff < minLimit && yDiff >= 0)
			{
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// Bounce relaunches at half the current speed, and only when that speed is at least 2.
		/// </summary>
		private void impact(GameObject gameObject)
		{
			if (impactAction == IMPACT_ACTION_DIE)
			{
				gameObject.dead = true;
			}
			else if (impactAction == IMPACT_ACTION_BOUNCE)
			{
				if (gravityCounter >= 2)
				{
					initiateJump(gameObject, gravityCounter / 2f, false);
				}
			}
		}

		/// <summary>
		/// Without overrideState this only acts on a standing object. Animations are saved only
		/// when not jumping, so a jump that turns into a fall keeps the animation saved at takeoff.
		/// </summary>
		private void setFalling(GameObject gameObject, bool overrideState)
		{
			if (state == STANDING || overrideState)
			{
				gravityCounter = 0;
				if (state != JUMPING)
				{
					lastAnimation = gameObject.animationRunnerVariables.animation;
					lastAnimationType = gameObject.animationRunnerVariables.type;
					lastQueuedAnimation = gameObject.animationRunnerVariables.after;
				}

				state = FALLING;
				if (!gameObject.dead && !overrideGravityAnimations)
				{
					gameObject.animationRunnerVariables.setAnimation(fallAnimation);
				}
			}
		}
	
		/// <summary>
		/// Without overrideState only a standing object can jump; a forced jump from the air keeps
		/// the animation saved earlier.
		/// </summary>
		public void initiateJump(GameObject gameObject, float force, bool overrideState)
		{
			if (state == STANDING || overrideState)
			{
				if (state == STANDING)
				{
					lastAnimation = gameObject.animationRunnerVariables.animation;
					lastAnimationType = gameObject.animationRunnerVariables.type;
					lastQueuedAnimation = gameObject.animationRunnerVariables.after;
				}
            
				state = JUMPING;
				gravityCounter = force;
				if (!gameObject.dead && !overrideGravityAnimations)
				{
					gameObject.animationRunnerVariables.setAnimation(jumpAnimation);
				}
			}
		}
	
		/// <summary>
		/// Refused unless standing, when the last update set noDrop, or at the bottom unless
		/// ignoreBottomCheck is true. The fall then starts from speed 0 after a shift of 10
		/// downward.
		/// </summary>
		public void drop(GameObject gameObject, float dropHeight, bool ignoreBottomCheck)
		{
			if (state != STANDING || (isAtBottom() && !ignoreBottomCheck) || noDrop)
			{
				return;
			}
        
			state = FALLING;
			gravityCounter = 0;
			gameObject.position.y += 10f;
			if (!gameObject.dead && !overrideGravityAnimations)
			{
				gameObject.animationRunnerVariables.setAnimation(fallAnimation);
			}
		}

		/// <summary>
		/// Ends upward movement, either a jump or a fall whose counter is still negative after
		/// stopJump. Speed is set to 0 so that falling starts at once.
		/// </summary>
		public void cancelJump(GameObject gameObject)
		{
			if (state == FALLING)
			{
				if (gravityCounter >= 0)
				{
					return;
				}
			}
			else if (state != JUMPING)
			{
				return;
			}
        
			state = FALLING;
			gravityCounter = 0;
			if (!gameObject.dead && !overrideGravityAnimations)
			{
				gameObject.animationRunnerVariables.setAnimation(fallAnimation);
			}
		}
	
		/// <summary>
		/// Turns the jump into a fall whose counter is minus half the remaining force, so the
		/// object keeps rising briefly: 4 becomes -2, moving up 2, then 1.75, then 1.5 with gravity
		/// 0.25.
		/// </summary>
		public void stopJump(GameObject gameObject)
		{
			if (state != JUMPING)
			{
				return;
			}
        
			state = FALLING;
			gravityCounter = -(gravityCounter / 2);
			if (!gameObject.dead && !overrideGravityAnimations)
			{
				gameObject.animationRunnerVariables.setAnimation(fallAnimation);
			}
		}

		public bool isStanding()
		{
			return state == STANDING;
		}

		public bool isAtBottom()
		{
			return standingOnBottom;
		}

		public void setOverrideGravityAnimations(bool b)
		{
			overrideGravityAnimations = b;
		}
	
		public bool isJumping()
		{
			return state == JUMPING;
		}

		public bool isFalling()
		{
			return state == FALLING;
		}
	}

}
