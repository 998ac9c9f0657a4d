/*
 * Pairs a command name with the ScriptCommand it stands for, stored as public fields.
 */
namespace com.alrania.engine.script
{
	public class StringCommand
	{
		public string commmandName;

		public ScriptCommand command;

		public StringCommand (string name, ScriptCommand command)
		{
			commmandName = name;
			this.command = command;
		}
	}
}
