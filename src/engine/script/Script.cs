/*
 * Holds a script as three parallel arrays of command, property and value. add fills them in order,
 * and run executes one entry at a time while the caller keeps the program counter.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script
{
    public class Script
    {
        private const int MAX_NUM_COMMANDS = 200;
        public ScriptCommand[] commands;
        public Property[] properties;
        public ValueInterface[] values;
        private int currentMaxCounter;

        public Script()
        {
            commands = new ScriptCommand[MAX_NUM_COMMANDS];
            properties = new Property[MAX_NUM_COMMANDS];
            values = new ValueInterface[MAX_NUM_COMMANDS];
        }

        public void add(ScriptCommand command, Property property, ValueInterface value)
        {
            commands[currentMaxCounter] = command;
            properties[currentMaxCounter] = property;
            values[currentMaxCounter] = value;
            currentMaxCounter++;
        }

        /// <summary>
        /// A pc at or past the last added entry reports completion with true; otherwise the
        /// command's own result is returned. For example, with three entries, run(3, ...) returns
        /// true without calling any command.
        /// </summary>
        public bool run(int pc, ScriptRunner scriptRunner, GameObject gameObject, ScriptHolder scriptHolder)
        {
            if (pc >= currentMaxCounter)
            {
                return true;
            }
            return commands[pc].doAction(properties[pc], values[pc], gameObject, scriptRunner, scriptHolder);
        }
    }
}
