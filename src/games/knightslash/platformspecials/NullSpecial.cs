namespace com.alrania.games.knightslash.platformspecials
{
/**
 * PlatformSpecial that does nothing. No enemies etc.
 */
public class NullSpecial : PlatformSpecial
{
	/// <summary>
	/// Intentionally empty; used where a platform should carry nothing.
	/// </summary>
	public void add(float x, float y)
	{
	}
}
}
