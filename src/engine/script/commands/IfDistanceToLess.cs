/*
 * Script condition that lets the following block run only when the object's screen-space distance
 * to the player picked for aiming is below the command's value; otherwise it asks the holder to
 * skip the next block.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;
using com.alrania.engine.adapters;

namespace com.alrania.engine.script.commands
{
	public class IfDistanceToLess : ScriptCommand
	{
		private ValueInterface v;
		
		public IfDistanceToLess ()
		{
			v = new Value(-1f);
		}

		public bool doAction (Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			scriptHolder.lastLoopTimeInit = 0;
			property.get (v, gameObject, scriptHolder, scriptRunner);
			GameObject main = scriptRunner.globalEvents.engineCallback.getPlayerObjectForAim (gameObject);
			float dist =  0;
			// Only MAIN_CLOSEST computes a distance. For any other type dist stays 0, so the block
			// is skipped only when the threshold is 0 or less.
			if (property.type == Property.MAIN_CLOSEST) {
				float x = gameObject.getScreenSpacePosition (scriptRunner.globalEvents.getCamera ()).x - main.position.x;
				float y = gameObject.getScreenSpacePosition (scriptRunner.globalEvents.getCamera ()).y - main.position.y;
				dist = StaticHolder.math.squareRootOf(x*x+y*y);
			}
			
			// Example: an offset of (3, 4) gives dist 5, so a value of 5 skips the block and a
			// value of 6 runs it.
			if (dist >= value.getFloatValue (gameObject, scriptHolder, scriptRunner)) {
				scriptHolder.skipNextBlock (scriptRunner);
			}
			return false;
		}

		public void prepare(Property property, ValueInterface value){
			
		}
	}
}
