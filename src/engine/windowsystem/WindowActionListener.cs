/*
 * Receives window events: a component gaining focus, a button pressed with its button number and
 * controller index, and named actions with a parameter.
 */
using System.Runtime;
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
namespace com.alrania.engine.windowsystem
{
	public interface WindowActionListener
	{
		void gotFocused(WindowComponent component);
		void gotPressed(WindowButton component, int button, int controllerIndex);
		void actionFired(string action, string parameter, int controllerIndex);
	}
}
