/*
 * Common contract for a player: active and dead flags, score, secondary weapon, creating and
 * updating the main character against a background position, hit checks that receive sound
 * adapters, HUD drawing, reset through clear, and access to player variables.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.util;
namespace com.alrania.games
{
	public interface BasePlayer
	{
		bool isActive();
		void setActive(bool b);
		void setUndeadFlashingCounter(int i);
		int getCurrentSecondaryWeapon();
		void addScore(int score2);
		int getScore();
		void createAndAddMainCharacter(Engine engine, V2 backgroundPosition);
		/// <summary>
		/// Takes the Oscar object each update, as checkIfHit does.
		/// </summary>
		void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar);
		bool isDead();
		bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gameObjectManager);
		void fireCreated(GameObject gameObject);
		bool isPlayer(GameObject gameObject1);
		/// <summary>
		/// Receives the explosion, pickup, star pickup and captive sounds as arguments alongside
		/// the hit object.
		/// </summary>
		bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject2, SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound);
		void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter);
		void clear();
		void makeMainEnterStage(Engine engine);
		void makeDead(SoundAdapter explosionSound);
		PlayerVariables getVariables();
		void playerWasCreated();
	}
}
