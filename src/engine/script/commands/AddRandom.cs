/*
 * A script command whose doAction passes the value, object, script holder and runner to
 * property.addRandom and always returns false; prepare does nothing.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class AddRandom:ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            property.addRandom(value, gameObject,scriptHolder,scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value)
        {
        }
    }
}
