/*
 * A stage with update and draw driven by a time value, completion checked against a time, icons
 * set on board tiles, object deaths registered, pickup and platform-special tables, and a title
 * and text.
 */
using System.Runtime;
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.games.knightslash;
using com.alrania.games.knightslash.states;
namespace com.alrania.games.knightslash.stages
{
	public interface Stage
	{
		void setIcon(Engine engine, float x, float y, BoardTile tile);
		PlatformSpecial[] getPlatformSpecialTab();
		bool isStageComplete(int time);
		void init();
		void update(int time);
		void draw(Font font, int time);
		void registerObjectDead(GameObject gameObject);
		int[] getPickupTypeTab();
		ColorFormatedText getTitle();
		ColorFormatedText getText();
	}
}
