/*
 * Maps string keys to ints in two parallel fixed-size arrays, searched linearly. get returns -1
 * for an absent key and set ignores one. put always appends without looking for an existing key,
 * so with a repeated key get and set see only the first entry.
 */
using System;
namespace com.alrania.games.flowers.appstates
{
	public class AppStateResult
	{
		private string[] keys;
		private int[] values;
		private int index;

		public AppStateResult(int capacity)
		{
			keys = new string[capacity];
			values = new int[capacity];
		}

		public void put(string key, int value)
		{
			keys[index] = key;
			values[index++] = value;
		}

		public int get(string key)
		{
			for (int i = 0; i < index; i++)
			{
				if (key.Equals(keys[i]))
				{
					return values[i];
				}
			}
			return -1;
		}

		public void set(string key, int newValue)
		{
			for (int i = 0; i < index; i++)
			{
				if (key.Equals(keys[i]))
				{
					values[i] = newValue;
					return;
				}
			}
		}
	}
}
