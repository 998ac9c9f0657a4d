/*
 * Script command that evaluates its value as an integer, stores it as the script holder's
 * lastLoopTimeInit, and returns false; prepare does nothing.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
  public class Loop : ScriptCommand
  {
    public bool doAction(Property property, ValueInterface value, GameObject gameObject, 
                         ScriptRunner scriptRunner, com.alrania.engine.script.ScriptHolder scriptHolder)
    {
      scriptHolder.lastLoopTimeInit = value.getIntValue(gameObject, scriptHolder, scriptRunner); 
      return false;
    }
    
    public void prepare(Property property, ValueInterface value)
    {
    }
  }
}
