/*
 * Receives one fire request with type, direction, speed, acceleration and position.
 */
using System.Runtime;
namespace com.alrania.engine.gameobject.bulletscript
{
	public interface FireCallBack
	{
		void fire(int type, float dir, float speed, float acc, float x, float y);
	}
}
