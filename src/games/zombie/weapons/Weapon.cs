/*
 * A weapon that sets idle, fire and clip animations on the torso object and fires from the torso
 * with a main bullet object, a direction flag and a script. It reports clip size, fire rate, clip
 * change time, burst size and on-screen bullet limit.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
namespace com.alrania.games.zombie.weapons
{
	public interface Weapon
	{
		void setIdleAnimation(GameObject torsoObject);
		void setFireAnimation(GameObject torsoObject);
		void setClipAnimation(GameObject torsoObject);
		int getAmmoClipSize();
		int getFirerate();
		void fire(GameObject playerTorso, GameObject mainBulletInit, Engine engine, bool toTheRight, Script nullScript);
		int getClipChangeTime();
		int getMaxNumBulletsOnScreen();
		int getNumBulletsPerBurst();
	}
}
