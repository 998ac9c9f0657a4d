/*
 * Maps a 2D position to a z value, so the sorting rule can be swapped.
 */
using System.Runtime;
namespace com.alrania.engine.util
{
	public interface ZSortStrategy
	{
		float getZFor(V2 position);
	}
}
