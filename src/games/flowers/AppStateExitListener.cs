/*
 * Notified with an AppStateResult when an app state finishes.
 */
using System.Runtime;
using com.alrania.games.flowers.appstates;
namespace com.alrania.games.flowers
{
	public interface AppStateExitListener
	{
		void finished(AppStateResult result);
	}
}
