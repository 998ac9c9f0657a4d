/*
 * Fires at a power level and reports medals and max status for a level.
 */
using System.Runtime;
using com.alrania.engine;
namespace com.alrania.games.feathered
{
	public interface FireType
	{
		void fire(int pow, Engine engine);
		int getMedalsForPowerLevel(int pow);
		bool isMax(int pow);
	}
}
