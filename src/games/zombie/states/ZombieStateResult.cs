/*
 * Stores integer key/value pairs in two fixed-capacity parallel arrays, filled in order by add and
 * searched linearly by get and set; reset empties it without clearing the arrays.
 */
namespace com.alrania.games.zombie.states
{

	public class ZombieStateResult
	{

		private int [] resultKeys;

		private int [] resultValues;

		private int index = 0;

		public ZombieStateResult(int capacity)
		{
			resultKeys = new int [capacity];
			resultValues = new int [capacity];
		}

		public void add(int key, int value)
		{
			resultKeys[index] = key;
			resultValues[index++] = value;
		}

		public void reset()
		{
			index = 0;
		}

		/// <summary>
		/// Returns -1 for a missing key; with duplicate keys, the first one added wins.
		/// </summary>
		public int get(int key)
		{
			for (int i = 0; i < index; i++)
			{
				if (key == resultKeys[i])
				{
					return resultValues[i];
				}
			}
			return -1;
		}

		public void set(int key, int newValue)
		{
			for (int i = 0; i < index; i++)
			{
				if (key == resultKeys[i])
				{
					resultValues[i] = newValue;
					return;
				}
			}
		}

	}
}
