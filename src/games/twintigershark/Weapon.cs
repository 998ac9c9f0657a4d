/*
 * A plane weapon: fires and updates from the main plane object and background position, holds
 * power, and reports autofire, burst size and on-screen bullet limit.
 */
using System.Runtime;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
namespace com.alrania.games.twintigershark
{
	public interface Weapon
	{
		void fire(GameObject mainPlaneObject, V2 bkgPos);
		int getAutoFire();
		/// <summary>
		/// Adds to the power and returns a bool, while setPower assigns it directly.
		/// </summary>
		bool addPower(int i);
		int getNumBulletsPerBurst();
		void clear();
		int getMaxNumBulletsOnScreen();
		int getPower();
		void setPower(int power);
		void update(GameObject mainPlaneObject, V2 bkgPos);
	}
}
