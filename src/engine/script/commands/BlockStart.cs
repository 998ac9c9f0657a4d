using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	/// <summary>
	/// BlockStart. Command for scripts.
	/// </summary>
	/// 
	/// blockstart`1`: Starts a block. Everything that gets executed after this, belongs to the block.
	/// 
	/// Args:
	/// 	none
	public class BlockStart : ScriptCommand
	{
		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			// Returns false, unlike Frame and Remove, so this command is not a wait.
			scriptHolder.blockStart();

			return false;
		}

		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public void prepare (Property property, ValueInterface value)
		{
		}
	}
}
