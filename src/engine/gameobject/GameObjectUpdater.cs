/*
 * Advances one game object by a frame in a fixed order: animation and emitters, aim, movement with
 * obstacle rollback, elevator or gravity, background impact, death handling, then off-camera
 * auto-clipping. The result is the object's active flag, which turns false when its animation ends
 * or it is clipped; both cases set id to -1. Two scratch objects are reused across calls instead
 * of being allocated per frame.
 */
namespace com.alrania.engine.gameobject
{
	using com.alrania.engine.gameobject.animation;
	using com.alrania.engine.gameobject.obstacles;
	using com.alrania.engine.script;
	using com.alrania.engine.util;
	using com.alrania.engine.background;

	public class GameObjectUpdater
	{
		/// <summary>
		/// Scratch objects passed to aim.update on each call; the constructor makes both
		/// SCREEN-relative.
		/// </summary>
		private GameObject tmpGo;
		private GameObject tmpGo2;
		private GravityRunnerTargetTile gravityRunnerTarget = new GravityRunnerTargetTile();

		public GameObjectUpdater()
		{
			tmpGo = new GameObject();
			tmpGo2 = new GameObject();
			tmpGo.relative.value = RelativeType.SCREEN;
			tmpGo2.relative.value = RelativeType.SCREEN;
			gravityRunnerTarget = new GravityRunnerTargetTile();
		}

		public virtual bool update(GameObject gameObject, V2 cameraPosition, V2 cameraSize, V4 clippingArea, Map map, GameObjectManager gameObjectManager, ObstacleHandler obstacleHandler, ScriptCollection scriptCollection)
		{
			int animationProperty = -1;
			if (gameObject.animatedObject != null)
			{
				// update returns true when the animation has finished, and that deactivates the
				// object.
				gameObject.active = !gameObject.animatedObject.update(gameObject.animationRunnerVariables);

				if (gameObject.active)
				{
					// Emitters are checked with time minus one and with animationProperty still
					// -1.
					gameObject.animatedObject.animations[gameObject.animationRunnerVariables.animation].checkEmitters(gameObject.animationRunnerVariables, animationProperty, gameObject.position.x, gameObject.position.y, gameObject.rotation, gameObject.mirrored, gameObject.animationRunnerVariables.time - 1, gameObjectManager, gameObject, gameObjectManager.frameInterpolator, gameObject.scale);
				}
				else
				{
					gameObject.id = -1;
				}
			}

			gameObject.aim.update(gameObject, tmpGo, tmpGo2, cameraPosition);
			if (gameObject.obstacleCollisionActive)
			{
				gameObject.movement.move(gameObject.position);
				// Read before the reset below, so the obstacle test still uses the old index even
				// when obstacleArea is null.
				int obstacleAreaIndex = gameObject.obstacleAreaIndex;
				if (gameObject.obstacleArea == null)
				{
					gameObject.obstacleAreaIndex = -1;
				}
				if (obstacleHandler.isWithinObstacle(gameObject.getScreenSpacePosition(cameraPosition), obstacleAreaIndex))
				{
					// Undo reverts the move just made, so the object does not end the frame inside
					// an obstacle it moved into.
					gameObject.movement.undo(gameObject.position);
				}
			}
			else
			{
				gameObject.movement.move(gameObject.position);
			}

			if (gameObject.standingOnElevator)
			{
				// The elevator's movement is applied to this object's position, which carries it
				// along. The flag is cleared here, so it has to be set again every frame, and
				// gravity is skipped on that frame.
				gameObject.elevatorObject.movement.move(gameObject.position);
				gameObject.standingOnElevator = false;
			}
			else
			{
				gravityRunnerTarget.setMap(map);
				gameObject.gravityRunner.update(gameObject, cameraPosition, gravityRunnerTarget, true);
			}

			// Uses whatever map the last setMap call gave it; on elevator frames that call comes
			// from an earlier frame.
			int impactProperty = gravityRunnerTarget.getImpactProperty(gameObject.position.x, gameObject.position.y);
			// Impact values 0 and 1 both count as no collision.
			gameObject.isCollidingWithBackground = impactProperty != 0 && !(impactProperty == 1);

			if (gameObject.simpleBackgroundCollisionAction && gameObject.isCollidingWithBackground)
			{
				if (gameObject.gravityRunner.impactAction == 1)
				{
					gameObject.dead = true;
					gameObject.lastHitBy = null;
				}
				else if (gameObject.gravityRunner.impactAction == 2)
				{
					// Turns the heading half a circle, so an angle of 90 becomes 270.
					gameObject.movement.angle += 180f;
				}
			}

			if (gameObject.collisionActive)
			{
				// collisionActive is cleared inside this block, so it runs at most once until
				// collision is turned back on.
				if (gameObject.dead || gameObject.energy <= 0)
				{
					if (gameObject.destroyedOrPickedUpTracker != null)
					{
						gameObject.destroyedOrPickedUpTracker.markDestroyed(gameObject.destroyedOrPickedUpTrackerIndex);
					}

					if (gameObject.lastHitBy == null)
					{
						// objectDead never receives a null killer, including after a
						// background-impact kill.
						gameObject.lastHitBy = gameObjectManager.nullObject;
					}
					gameObject.collisionActive = false;

					gameObject.animationRunnerVariables.setAnimation(gameObject.deadAnimation, 2);

					if (gameObject.deadScript != scriptCollection.nullScript)
					{
						// The dead script takes slot 0 and slots 1 to 4 are emptied, so no other
						// script keeps running.
						gameObject.scriptHolder[0].init(gameObject.deadScript);

						gameObject.scriptHolder[1].init(null);
						gameObject.scriptHolder[2].init(null);
						gameObject.scriptHolder[3].init(null);
						gameObject.scriptHolder[4].init(null);
					}

					gameObject.dead = true;
					gameObjectManager.engineCallback.objectDead(gameObject, gameObjectManager.getEngine());
				}
			}

			// This counts down every frame, and clipping needs it at zero or below; a value of 1
			// allows clipping on the very next update.
			gameObject.autoClipCounter--;
			gameObject.outsideCamera = isOutSideCamera(gameObject, cameraPosition, cameraSize, clippingArea);
			if (gameObject.autoClip && gameObject.autoClipCounter <= 0 && gameObject.outsideCamera)
			{
				gameObjectManager.engineCallback.removed(gameObject, gameObjectManager.getEngine());
				gameObject.active = false;
				gameObject.id = -1;
			}

			return gameObject.active;
		}

		/// <summary>
		/// Tests position plus mirrored times autoClipPoint, widened by autoClipPadding, against
		/// the view enlarged by the clippingArea margins. A WORLD object is tested against the
		/// camera rectangle; any other type is tested against 0 to cameraSize. Example: with camera
		/// x 100, x0 margin 16, object x 50, clip point 0 and padding 10, the test gives 60 &lt;
		/// 84, so the object is outside.
		/// </summary>
		private bool isOutSideCamera(GameObject gameObject, V2 cameraPosition, V2 cameraSize, V4 clippingArea)
		{
			if (gameObject.relative.value == RelativeType.WORLD)
			{
				if (gameObject.position.x + gameObject.mirrored.x * gameObject.autoClipPoint.x + gameObject.autoClipPadding < cameraPosition.x - clippingArea.x0)
				{
					return true;
				}
				if (gameObject.position.y + gameObject.mirrored.y * gameObject.autoClipPoint.y + gameObject.autoClipPadding < cameraPosition.y - clippingArea.y0)
				{
					return true;
				}
				if (gameObject.position.x + gameObject.mirrored.x * gameObject.autoClipPoint.x - gameObject.autoClipPadding > cameraPosition.x + cameraSize.x + clippingArea.x1)
				{
					return true;
				}
				if (gameObject.position.y + gameObject.mirrored.y * gameObject.autoClipPoint.y - gameObject.autoClipPadding > cameraPosition.y + cameraSize.y + clippingArea.y1)
				{
					return true;
				}
			}
			else
			{
				if (gameObject.position.x + gameObject.mirrored.x * gameObject.autoClipPoint.x + gameObject.autoClipPadding < -clippingArea.x0)
				{
					return true;
				}
				if (gameObject.position.y + gameObject.mirrored.y * gameObject.autoClipPoint.y + gameObject.autoClipPadding < -clippingArea.y0)
				{
					return true;
				}
				if (gameObject.position.x + gameObject.mirrored.x * gameObject.autoClipPoint.x - gameObject.autoClipPadding > cameraSize.x + clippingArea.x1)
				{
					return true;
				}
				if (gameObject.position.y + gameObject.mirrored.y * gameObject.autoClipPoint.y - gameObject.autoClipPadding > cameraSize.y + clippingArea.y1)
				{
					return true;
				}
			}
			return false;
		}
	}
}
