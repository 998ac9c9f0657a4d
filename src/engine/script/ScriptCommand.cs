/*
 * One script command: prepare takes a property and value, and doAction runs it against a game
 * object and returns a bool.
 */
using System.Runtime;
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
namespace com.alrania.engine.script
{
	public interface ScriptCommand
	{
		bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder);
		void prepare(Property property, ValueInterface value);
	}
}
