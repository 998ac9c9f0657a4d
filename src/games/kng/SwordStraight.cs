/*
 * Implements the straight sword throw for the kng player. throwSword launches the sword
 * horizontally, update resets it once it leaves the camera view, and init puts it back in the
 * idle, non-colliding state. The throw and idle animations come from the shared
 * PlayerElementHandling, so they follow the current sword element.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
namespace com.alrania.games.kng
{
    public class SwordStraight : SwordSwingInterface
    {
        PlayerElementHandling playerElementHandling;
        public SwordStraight(PlayerElementHandling playerElementHandling)
        {
            this.playerElementHandling = playerElementHandling;
        }

        public void throwSword(Engine e, GameObject sword, GameObject main)
        {
            sword.movement.speed = 10;
            // Angle 180 is used when main's mirrored.x is -1, and 0 in every other case.
            sword.movement.angle = (main.mirrored.x == -1) ? 180 : 0;
            sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordThrowAnimation());
            // Flips the sword's horizontal mirroring on every throw.
            sword.mirrored.x *= -1;
            sword.collisionActive = true;
        }

        public bool update(Engine e, GameObject sword, GameObject main)
        {
            if (sword.outsideCamera)
            {
                init(e, sword, main);
                // Returns true only on the frame in which the sword is reset.
                return true;
            }
            return false;
        }

        public void init(Engine e, GameObject sword, GameObject main)
        {
            sword.movement.speed = 0;
            sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordIdleAnimation());
            // Turns collision off so that a sword that is not flying hits nothing.
            sword.collisionActive = false;
        }
    }
}
