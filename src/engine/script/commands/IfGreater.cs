/*
 * Script command that reads a property, compares it with the given value, and skips the next block
 * unless the property is strictly greater.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
namespace com.alrania.engine.script.commands
{
    public class IfGreater : ScriptCommand
    {
        /// <summary>
        /// Scratch value reused on every call. The -1 it starts with is replaced by property.get
        /// before the comparison.
        /// </summary>
        private ValueInterface v;
        public IfGreater()
        {
            v = new Value(-1);
        }
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            scriptHolder.lastLoopTimeInit = 0;
            property.get(v, gameObject, scriptHolder, scriptRunner);
            // Uses <=, so equal values skip the block: 3 against 3 skips. If either side is NaN,
            // the comparison is false and the block runs.
            if (v.getFloatValue(gameObject, scriptHolder, scriptRunner) <= value.getFloatValue(gameObject, scriptHolder, scriptRunner))
            {
                scriptHolder.skipNextBlock(scriptRunner);
            }
            return false;
        }

        public void prepare(Property property, ValueInterface value)
        {            
        }
    }
}
