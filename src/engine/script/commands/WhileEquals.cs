/*
 * A script command that reads the property into a reused Value and compares it with the given
 * value as floats. When they differ, it sets lastLoopTimeInit to 0 and has the holder skip the
 * next block; otherwise lastLoopTimeInit stays -1.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	public class WhileEquals : ScriptCommand
	{
		private ValueInterface v;

		public WhileEquals()
		{
			this.v = new Value(- 1);
		}

		public virtual bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			scriptHolder.lastLoopTimeInit = -1;
			property.get(this.v, gameObject, scriptHolder, scriptRunner);
			if (this.v.getFloatValue(gameObject, scriptHolder, scriptRunner) != value.getFloatValue(gameObject, scriptHolder, scriptRunner))
			{
				scriptHolder.lastLoopTimeInit = 0;
				scriptHolder.skipNextBlock(scriptRunner);
			}
			return false;
		}

		public virtual void prepare(Property property, ValueInterface value)
		{
		}
	}
}
