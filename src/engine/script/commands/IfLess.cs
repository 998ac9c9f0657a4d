/*
 * Script command that runs the following block only while a property is less than a given value.
 * When the property's value is greater than or equal, it asks the script holder to skip the next
 * block. It always returns false.
 */
namespace com.alrania.engine.script.commands
{
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script;
	using com.alrania.engine.script.util;
	
	public class IfLess : ScriptCommand
	{
		/// <summary>
		/// Reused on every call to receive the property's current value, which avoids creating a
		/// new value object each time.
		/// </summary>
		private ValueInterface v;
		public IfLess(){
			this.v = new Value(-1f);
		}
		public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder){
			scriptHolder.lastLoopTimeInit = 0;

			property.get(this.v, gameObject, scriptHolder, scriptRunner);

			if(this.v.getFloatValue(gameObject, scriptHolder, scriptRunner) >= value.getFloatValue(gameObject, scriptHolder, scriptRunner)){
				scriptHolder.skipNextBlock(scriptRunner);
			}
			return false;
		}
		public void prepare(Property property, ValueInterface value){}
	}
}
