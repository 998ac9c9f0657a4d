/*
 * Script command that adds the command's value onto the named property through Property.add.
 * doAction returns false and prepare does nothing.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
	public class Add : ScriptCommand
	{
		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
				property.add (value, gameObject, scriptHolder, scriptRunner);
			return false;
		}
		
		public void prepare(Property property, ValueInterface value){
			
		}
	}
}
