/*
 * Holds one constant number for scripts; the getters ignore the object, holder and runner, and
 * ints and booleans are stored as floats.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.util
{
	public class Value : ValueInterface
	{
		private float floatValue;
		public Value(float value)
		{
			floatValue = value;
		}
		public float getFloatValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner)
		{
			return floatValue;
		}
		public void setFloatValue(float floatValue)
		{
			this.floatValue = floatValue;
		}
		public int getIntValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner)
		{
			// The cast truncates toward zero: 2.7 gives 2 and -2.7 gives -2.
			return (int)floatValue;
		}
		public void setIntValue(int intValue)
		{
			floatValue = (float)intValue;
		}
		public bool asBooleanValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner)
		{
			// Any non-zero value, including negatives and NaN, reads as true.
			return floatValue != 0;
		}
		public void setBooleanValue(bool booleanValue)
		{
			floatValue = booleanValue ? 1 : 0;
		}
	}
}
