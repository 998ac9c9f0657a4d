 /*
  * Script condition that reads a property into a scratch value and compares it with the given
  * value. When they differ, the holder skips the next block.
  */
 using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
namespace com.alrania.engine.script.commands
{
	public class IfEquals : ScriptCommand
	{
		private ValueInterface v;
		
		public IfEquals()
		{
			v = new Value(- 1.0f);
		}
		
		public virtual bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			scriptHolder.lastLoopTimeInit = 0;
			property.get(v, gameObject, scriptHolder, scriptRunner);
			
			// The floats are compared exactly, so 1.0 and 0.9999 count as different.
			if (v.getFloatValue(gameObject, scriptHolder, scriptRunner) != value.getFloatValue(gameObject, scriptHolder, scriptRunner))
			{
				scriptHolder.skipNextBlock(scriptRunner);
			}
			// Returns false whether or not the block is skipped.
			return false;
		}
		
		public virtual void prepare(Property property, ValueInterface value)
		{
		}
	}
}
