/*
 * A script value that can be read as float, int or bool in the context of a game object, script
 * holder and runner, and set directly in each of those three types.
 */
using System.Runtime;
using com.alrania.engine.gameobject;
namespace com.alrania.engine.script.util
{
	public interface ValueInterface
	{
		float getFloatValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner);
		int getIntValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner);
		bool asBooleanValue(GameObject gameObject, ScriptHolder scriptHolder, ScriptRunner scriptRunner);
		void setFloatValue(float floatValue);
		void setIntValue(int intValue);
		void setBooleanValue(bool booleanValue);
	}
}
