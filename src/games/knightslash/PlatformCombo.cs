/*
 * Describes a row of three platforms placed 160 units apart, each with its own animation, y offset
 * and optional script. add spawns the row through one reused platformInit object, may drop one
 * random platform, and places a special on a configured platform. addFirst spawns only the first
 * platform.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.adapters;

namespace com.alrania.games.knightslash
{
	public class PlatformCombo
	{
		private int pickupAndEnemyPosition;
		/// <summary>
		/// These arrays have three slots, so platform indices for setScriptFor and setYOffset must
		/// be 0 to 2.
		/// </summary>
		private int[] animations = new int[3];
		private float[] yOfffset = new float[3];
		private Script[] script = new Script[3];
		
		public PlatformCombo (int pf0, int pf1, int pf2, int pickupAndEnemyPosition)
		{
			this.pickupAndEnemyPosition = pickupAndEnemyPosition;
			animations[0] = pf0;
			animations[1] = pf1;
			animations[2] = pf2;
			this.script[0] = null;
			this.script[1] = null;
			this.script[2] = null;
		}
		
		public void setScriptFor(int index, Script script)
		{
			this.script[index] = script;
		}
		
		public void setYOffset(int platformNumber, float offset)
		{
			yOfffset[platformNumber] = offset;
		}
		
		public void add(float x, float y, Engine engine, GameObject platformInit, Script script, PlatformSpecial special, bool removable)
		{			
			// removed stays -1 when nothing is dropped. When removable is true and random()
			// returns more than 0.7, random() * 3 truncated picks the platform to drop, so 0.5
			// drops platform 1.
			int removed = -1;
			if (removable && 
				StaticHolder.math.random() > 0.7)
			{
				removed = (int)(StaticHolder.math.random() * 3);
			}		
			
			// The same platformInit is changed and passed for each platform. A per-slot script
			// takes precedence over the script argument.
			if (removed != 0)
			{
				platformInit.animationRunnerVariables.animation = animations[0];
				platformInit.position.init(x, y + yOfffset[0]);
				if (this.script[0] != null)
				{
					engine.gameObjectManager.addObject(0, platformInit, this.script[0]);
				}
				else
				{
					engine.gameObjectManager.addObject(0, platformInit, script);
				}
			}
			if (removed != 1)
			{
				platformInit.animationRunnerVariables.animation = animations[1];
				platformInit.position.init(x + 160, y + yOfffset[1]);
				
				if (this.script[1] != null)
				{
					engine.gameObjectManager.addObject(0, platformInit, this.script[1]);
				}
				else
				{
					engine.gameObjectManager.addObject(0, platformInit, script);
				}
			}
			if (removed != 2)
			{
				platformInit.animationRunnerVariables.animation = animations[2];
				platformInit.position.init(x + 320, y + yOfffset[2]);		
				
				if (this.script[2] != null)
				{
					engine.gameObjectManager.addObject(0, platformInit, this.script[2]);
				}
				else
				{
					engine.gameObjectManager.addObject(0, platformInit, script);
				}
			}
			// The special is placed at x plus 160 times its position, so position 2 gives x + 320.
			// It is skipped when that platform was dropped or has its own script.
			if (removed != pickupAndEnemyPosition && this.script[pickupAndEnemyPosition] == null)
			{			
				special.add(x + pickupAndEnemyPosition * 160, y + yOfffset[pickupAndEnemyPosition]);
			}
		}
		
		/// <summary>
		/// Spawns only platform 0 with the given script. It never drops a platform, places no
		/// special and ignores the per-slot script.
		/// </summary>
		public void addFirst(float x, float y, Engine engine, GameObject platformInit, Script script)
		{
			platformInit.animationRunnerVariables.animation = animations[0];
			platformInit.position.init(x, y + yOfffset[0]);
			engine.gameObjectManager.addObject(0, platformInit, script);
		}
	}
}
