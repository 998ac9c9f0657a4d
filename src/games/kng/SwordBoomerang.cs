/*
 * Drives a thrown sword. throwSword launches it horizontally at speed 10, update lowers the speed
 * by 0.5 per call and reports true once the sword is back past the player, and init stops it and
 * turns its collision off.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;

namespace com.alrania.games.kng
{
	public class SwordBoomerang : SwordSwingInterface
	{
		private PlayerElementHandling playerElementHandling;

		public SwordBoomerang(PlayerElementHandling playerElementHandling)
		{
			this.playerElementHandling = playerElementHandling;
		}

		public void throwSword(Engine e, GameObject sword, GameObject main)
		{
			sword.movement.speed = 10;
			// A player mirror of -1 gives angle 180; any other value gives 0.
			sword.movement.angle = main.mirrored.x == -1 ? 180 : 0;
			sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordThrowAnimation());
			sword.mirrored.x *= -1;
			sword.collisionActive = true;
		}
		
		public bool update(Engine e, GameObject sword, GameObject main)
		{
			// The height is pinned 6 units above the player's y on every call.
			sword.position.y = main.position.y - 6;
			
			sword.movement.speed -= 0.5f;
			
			// && binds tighter than ||. At mirror -1 the sword counts as back once it is more than
			// 16 right of the player: player x 100, sword x 117 gives 101 > 100.
			if(sword.mirrored.x == -1 && sword.position.x - 16 > main.position.x || sword.mirrored.x == 1 && sword.position.x + 16 < main.position.x)
			{
				init(e, sword, main);
				return true;
			}
			
			return false;
		}

		public void init(Engine e, GameObject sword, GameObject main)
		{
			sword.movement.speed = 0;
			sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordIdleAnimation());
			sword.collisionActive = false;
		}
	}
}
