/*
 * Spawns boss attacks from a preset spear object. update is called every frame with the active
 * weapon number. A change of weapon resets both counters and skips that frame. While weapon 0
 * stays active, a spear is added every 30 frames at the next of five heights in turn.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.games.kng
{
	public class BossWeapons
	{
		private GameObjectProperties spearProperties;
		private GameObject spearInit;
		private Script spearScript;
		private int counter, counter2;
		private int[] spearY = new int[5];

		/// <summary>
		/// Starts at -1 so that the first update with any weapon, 0 included, goes through init.
		/// </summary>
		private float activeWeapon = -1;

		public BossWeapons(GameObjectPropertiesCollection gameObjectPropertiesCollection, ScriptCollection scriptCollection)
		{
			spearScript = scriptCollection.get("spear.txt");
			spearProperties = gameObjectPropertiesCollection.get("spear.g2d");
			spearInit = new GameObject();
			spearInit.setProperties(spearProperties);

			spearInit.position.x = 0;
			spearInit.position.y = 90;
			spearY[0] = 90;
			spearY[1] = 60;
			spearY[2] = 120;
			spearY[3] = 150;
			spearY[4] = 30;
		}

		public void reset()
		{
			activeWeapon = -1;
			counter = 0;
			counter2 = 0;

		}

		private void init(float weapon)
		{
			reset();
			activeWeapon = weapon;
		}

		public void update(float weapon, Engine engine)
		{
			if (weapon != activeWeapon)
			{
				init(weapon);
				return;
			}

			if (weapon == 0)
			{
				boss1spears(engine);
			}

			counter++;
		}

		private void boss1spears(Engine engine)
		{
			if (counter % 30 == 0)
			{
				// counter2 is taken modulo 5, so heights cycle 90, 60, 120, 150, 30 and then
				// repeat.
				spearInit.position.y = spearY[counter2++ % 5];
				engine.gameObjectManager.addObject(0, spearInit, spearScript);
			}
		}
	}
}
