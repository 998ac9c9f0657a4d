using com.alrania.engine.adapters;

namespace com.alrania.engine.audio
{
/**
 * Container for SoundEffect objects.
 *
 * Uses lazy load and works as a simple cache.
 */
public class SoundEffectCollection
{
	private Resources resources;
	private SoundAdapter[] soundEffects;
	private string[] soundEffectNames;
	private int index;

	public SoundEffectCollection(int capacity, Resources resources)
	{
		this.soundEffects = new SoundAdapter[capacity];
		this.soundEffectNames = new string[capacity];

		this.resources = resources;
	}

	/// <summary>
	/// Linear search over names loaded so far; the first request for a name loads it, later ones
	/// return the cached adapter.
	/// </summary>
	public SoundAdapter get(string filename)
	{
		for (int loop0 = 0; loop0 < this.index; loop0++)
		{
			if (filename.Equals(this.soundEffectNames[loop0]))
			{
				return this.soundEffects[loop0];
			}
		}

		// Didn't find - load the sound.
		this.soundEffects[this.index] = this.resources.loadSound(filename);
		this.soundEffectNames[this.index] = filename;
		this.index++;

		return this.soundEffects[this.index - 1]; // The last one is the added sound.
	}
}
}
