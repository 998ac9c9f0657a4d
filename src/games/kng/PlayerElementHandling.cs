/*
 * Tracks which element the player's sword and shield have, using animation ids. The sword element
 * picks the swing behaviour and the idle and throw animations, and the shield element picks the
 * shield's idle animation. The setters turn an animation id back into an element index by scanning
 * the tables.
 */
using com.alrania.engine;
namespace com.alrania.games.kng
{
    public class PlayerElementHandling
    {
        private int swordElement = ElementHandling.IRON;
        private int shieldElement = ElementHandling.IRON;

        /// <summary>
        /// One pair per element: the idle animation at the even index and the throw animation at
        /// the odd index. Eight pairs give elements 0..7.
        /// </summary>
        public int[] swordAnimations = new int[] {
				        0, 1,
				        5 , 6,
				        3, 4 ,
				        13, 14,
				        11, 12,
				        9, 10 ,
				        7, 8 ,
				        -1, -1
            };

        /// <summary>
        /// One idle animation per shield element, indexed by element number.
        /// </summary>
        public int[] shieldAnimations = new int[] {
				        2,
				        1 ,
                        0 ,
                        6 ,
				        3 ,
				        5 ,
				        4 ,
				        -1
            };

        private SwordStraight swordStraight;
        private SwordBoomerang swordBoomerang;
        private SwordLoob swordLoob;
        private SwordDiagonal swordDiagonal;

        private SwordSwingInterface[] swings;

        public PlayerElementHandling()
        {
            swordStraight = new SwordStraight(this);
            swordBoomerang = new SwordBoomerang(this);
            swordLoob = new SwordLoob(this);
            swordDiagonal = new SwordDiagonal(this);

            // Indexed by sword element, so each of the eight elements has a swing. Different
            // elements share the same strategy instances.
            this.swings = new SwordSwingInterface[8];

            swings[0] = swordBoomerang;
            swings[1] = swordLoob;
            swings[2] = swordLoob;
            swings[3] = swordStraight;
            swings[4] = swordStraight;
            swings[5] = swordDiagonal;
            swings[6] = swordDiagonal;
            swings[7] = swordBoomerang;

        }

        public SwordSwingInterface getCurrentSwing()
        {
            return swings[swordElement];
        }

        public void setSwordElement(int animation)
        {
            // Only the even positions, the idle animations, are checked. Example: animation 5 sits
            // at index 2, which is element 1. Throw ids never match, and an id that is not found
            // leaves the element unchanged.
            for (int i = 0; i < swordAnimations.Length; i += 2)
            {
                // The loop does not stop at a match, so the last matching position wins.
                if (swordAnimations[i] == animation)
                {
                    this.swordElement = i / 2;
                }
            }
        }

        public void setShieldElement(int animation)
        {
            for (int i = 0; i < shieldAnimations.Length; i++)
            {
                // Example: animation 0 sits at index 2, so the shield element becomes 2. An
                // unknown id changes nothing.
                if (shieldAnimations[i] == animation)
                {
                    this.shieldElement = i;
                }
            }
        }

        public int getShieldElement()
        {
            return this.shieldElement;
        }

        public int getSwordElement()
        {
            return this.swordElement;
        }

        public int getSwordIdleAnimation()
        {
            return swordAnimations[swordElement * 2];
        }

        public int getSwordThrowAnimation()
        {
            return swordAnimations[swordElement * 2 + 1];
        }

        public int getShieldIdleAnimation()
        {
            return shieldAnimations[shieldElement];
        }
    }
}
