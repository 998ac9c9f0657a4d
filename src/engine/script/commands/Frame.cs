using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	/// <summary>
	/// Frame. Command for scripts.
	/// </summary>
	/// 
	/// frame`1`: Identifier for a frame/level switch. The command processor waits until this command before its executing the next frame.<br>
	/// Do NOT use this in menu, splash or other non-game scripts, and not in inits scripts either!<br>If it is placed in a script that is not running during the game it will lock up the game until destroyed.<br>
	/// For menu, splash and other non-game scripts use "empty", if you need to halt a state. For inits you can leave this expression out completely because for inits its implicitly set anyway.<br>
	/// Wait 1 cycle, don't anything. Simmilar to "x <== x", but with the difference that its not checked against conditions.
	/// 
	/// Args:
	/// 	none
	public class Frame : ScriptCommand
	{
		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			// Returning true with no other effect is what makes this command a one-cycle wait.
			return true;
		}

		/* !doc! method overriden from iface,se doc of ScriptAction for more info.
		 */ 
		public void prepare (Property property, ValueInterface value)
		{
		}
	}
}
