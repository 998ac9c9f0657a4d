/*
 * Bundles a script command with the property and value it acts on.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.script;

namespace com.alrania.engine.script
{
	public class CommandPropertyValue
	{
		public ScriptCommand command;
		public Property property;
		public ValueInterface value;
	}
}
