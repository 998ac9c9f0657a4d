/*
 * A script command that does nothing: prepare ignores its arguments, and doAction returns false
 * without touching the object, runner or holder.
 */
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
	public class DebugPrinter : ScriptCommand
	{
		public bool doAction(Property property,
		                     ValueInterface value,
		                     GameObject gameObject,
		                     ScriptRunner scriptRunner,
		                     ScriptHolder scriptHolder)
		{
			return false;
		}
		public void prepare(Property property, ValueInterface value)
		{
		}
	}
}
