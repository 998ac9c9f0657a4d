using System;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.bulletscript
{
	/// <summary>
	/// Defines a sequence of BulletPatterns and the delay between them.
	/// </summary>
	public class BulletPatternSequence
	{
		private BulletPattern[] patterns;
		private int[] delays;
		public int index;
		/// <summary>
		/// Initializes a new instance of the <see cref="BulletPatternSequence"/> class.
		/// </summary>
		/// <param name="capacity">
		/// The amount of BulletPatterns this sequence can hold.<c>int</c>
		/// </param>
		public BulletPatternSequence(int capacity)
		{
			patterns = new BulletPattern[capacity];
			delays = new int[capacity];
		}
		/// <summary>
		/// Adds the specified pattern and delay.
		/// </summary>
		/// <returns>
		/// The index to this sequence of bullet patterns.<c>int</c>
		/// </returns>
		/// <param name='pattern'>
		/// Pattern.
		/// </param>
		/// <param name='delay'>
		/// Delay.
		/// </param>
		public int add(BulletPattern pattern, int delay)
		{
			// No capacity check; adding beyond the size given at construction throws.
			patterns[index] = pattern;
			delays[index] = delay;
			index++;
			return index - 1;
		}
		/// <summary>
		/// Removes the pattern.
		/// </summary>
		/// <param name='idx'>
		/// The index of this pattern.<c>int</c>
		/// </param>
		public void remove(int idx)
		{
			// With one pattern left the slot is cleared whatever idx is; its delay stays.
			if (index == 1)
			{
				patterns[0] = null;
				index = 0;
				return;
			}
			// Later entries shift down one place; the old last slot's pattern is cleared and it is
			// no longer counted.
			for (int i=idx; i<index-1; i++)
			{
				patterns[i] = patterns[i+1];
				delays[i] = delays[i+1];
			}
			patterns[index-1] = null;
			index--;
		}
		/// <summary>
		/// Past the last slot there is no pattern and no delay, so a full sequence ends or loops.
		/// </summary>
		public BulletPattern get(int i)
		{
			return i < patterns.Length ? patterns[i] : null;
		}
		public int getDelay(int i)
		{
			return i < delays.Length ? delays[i] : 0;
		}
		public void setDelay(int idx, int newDelay)
		{
			delays[idx] = newDelay;
		}
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void clear()
		{
			// Delays are left in place; add overwrites them.
			for (int i=0; i<index; i++)
			{
				patterns[i] = null;
			}
			index = 0;
		}
		/// <summary>
		/// Load the specified resources and filename.
		/// </summary>
		/// <param name='resources'>
		/// Resources.
		/// </param>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		public void load(Resources resources, String filename)
		{
			// Data: an int count, then per entry a pattern followed by its int delay.
			Stream p = resources.startStream("bulletscripts/" + filename);
			int len = p.readInt();
			// Writes from slot 0 but leaves index as it was, so add and remove do not count these
			// patterns.
			for (int i=0; i<len; i++)
			{
				BulletPattern bpattern = new BulletPattern();
				bpattern.load(p);
				patterns[i] = bpattern;
				delays[i] = p.readInt();
			}
			p.close();
		}
	}
}
