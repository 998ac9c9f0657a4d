/*
 * Moves a thrown sword along a curving path. throwSword launches it at a slant set by the main
 * object's facing, and update turns its heading a little on each call. Once the sword leaves the
 * camera, it is reset to idle and update reports it done.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.input;
using com.alrania.engine.gameadapters;

namespace com.alrania.games.kng
{
    public class SwordLoob : SwordSwingInterface
    {
        private PlayerElementHandling playerElementHandling;
        private int speed = 8;
        private int loobSpeed = 4;

        public SwordLoob(PlayerElementHandling playerElementHandling)
        {
            this.playerElementHandling = playerElementHandling;
        }

        /// <summary>
        /// Stops the sword, sets the idle animation and turns off its collision.
        /// </summary>
        public void init(Engine e, GameObject sword, GameObject main)
        {
            sword.movement.speed = 0;
            sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordIdleAnimation());
            sword.collisionActive = false;
        }

        public void throwSword(Engine e, GameObject sword, GameObject main)
        {
            sword.movement.speed = speed;
            // The angle is 45 when main.mirrored.x is 1 and 135 otherwise. The sword's mirror is
            // then negated, and that sign chooses the turn direction in update.
            sword.movement.angle = (main.mirrored.x == 1) ? 45 : 135;
            sword.animationRunnerVariables.setAnimation(playerElementHandling.getSwordThrowAnimation());
            sword.mirrored.x *= -1;
            sword.collisionActive = true;
        }

        public bool update(Engine e, GameObject sword, GameObject main)
        {
            if (sword.outsideCamera)
            {
                init(e, sword, main);
                return true;
            }
            // Turns the angle by loobSpeed per update. With mirror -1, 45 becomes 41, 37, 33 and
            // so on; otherwise the angle grows by 4 each time.
            if (sword.mirrored.x == -1)
            {
                sword.movement.angle -= loobSpeed;
            }
            else
            {
                sword.movement.angle += loobSpeed;
            }
            return false;
        }

    }
}
