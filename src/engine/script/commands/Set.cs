/*
 * Script command that assigns the value to the property through Property.set, passing the object,
 * holder and runner along. It returns false, and prepare does nothing.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	public class Set : ScriptCommand
	{
		public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			property.set(value, gameObject, scriptHolder, scriptRunner);
			return false;
		}

		public void prepare(Property property, ValueInterface value)
		{
		}
	}
}
