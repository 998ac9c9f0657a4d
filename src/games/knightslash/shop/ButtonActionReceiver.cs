/*
 * Receives a button press by integer id and returns a bool.
 */
using System.Runtime;
namespace com.alrania.games.knightslash.shop
{
	public interface ButtonActionReceiver
	{
		bool buttonPressed(int id);
	}
}
