/*
 * Sword behaviour acting on the sword and its owner object: set up, thrown, and updated with a
 * bool result.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
namespace com.alrania.games.kng
{
	public interface SwordSwingInterface
	{
		void init(Engine e, GameObject sword, GameObject main);
		void throwSword(Engine e, GameObject sword, GameObject main);
		bool update(Engine e, GameObject sword, GameObject main);
	}
}
