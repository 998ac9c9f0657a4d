/*
 * Script command that multiplies the property by the command's value via Property.mul. Property
 * types without a mul case stay unchanged, and prepare does nothing.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
	public class Multiplicate : ScriptCommand
	{
		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			property.mul (value, gameObject, scriptHolder, scriptRunner);
			return false;
		}
		
		public void prepare(Property property, ValueInterface value){
			
		}
	}
}
