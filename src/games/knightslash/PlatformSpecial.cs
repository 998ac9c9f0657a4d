/*
 * Something that can be added at a float x, y position.
 */
using System.Runtime;
namespace com.alrania.games.knightslash
{
	public interface PlatformSpecial
	{
		void add(float x, float y);
	}
}
