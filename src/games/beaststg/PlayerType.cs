/*
 * Player variant behaviour: firing from the main object with background position, shot power and
 * wingmates, animation lookup and HUD images.
 */
using System.Runtime;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.games.beaststg.wingmates;
namespace com.alrania.games.beaststg
{
	public interface PlayerType
	{
		bool fire(GameObject mainObject, V2 backgroundPosition, int mainShotPower, WingMates wingmates);
		int getAnimation(int type);
		int getSmartBombAnimation();
		Image2D getHudShip();
		Image2D getHudBomb();
	}
}
