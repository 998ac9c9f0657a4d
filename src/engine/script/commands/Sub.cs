/*
 * Script command that subtracts the value from the property through Property.sub. It returns
 * false, and prepare does nothing.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	public class Sub : ScriptCommand
	{
		public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			property.sub(value, gameObject, scriptHolder, scriptRunner);
			return false;
		}

		public void prepare(Property property, ValueInterface value)
		{
		}
	}
}
