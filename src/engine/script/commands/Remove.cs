using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	/// <summary>
	/// Remove. Command for scripts.
	/// </summary>
	/// 
	/// remove`1`: Removes the game object, that executes this script immediately. This destroys the game object. All variables will be lost.
	/// 
	/// Args:
	/// 	none
	public class Remove : ScriptCommand
	{
		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			// The object is marked removed by deactivating it and setting its id to -1. It returns
			// true, as Frame does.
			gameObject.active = false;
			
			gameObject.id = -1;
			
			return true;
		}

		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public void prepare (Property property, ValueInterface value)
		{
		}
	}
}
