 /*
  * On easy difficulty, replaces the first script of newly created ebe1, ebe2 and ebe3 objects with
  * their easy variants. This happens only while tts.currentLoop is below 1; other objects, and
  * these objects in later loops, keep their scripts.
  */
 using com.alrania.engine;
using com.alrania.engine.gameobject;
namespace com.alrania.games.twintigershark
{
	public class DifficultyEasy : Difficulty
	{
		
		public virtual void  objectCreated(TwinTigerShark tts, GameObject gameObject, GameObject createdBy, Engine engine)
		{
			if ("ebe1.g2d".Equals(gameObject.propertiesName))
			{
				if (tts.currentLoop >= 1)
				{
					return ;
				}
				gameObject.scriptHolder[0].init(tts.ebe1EasyScript);
			}
			else if ("ebe2.g2d".Equals(gameObject.propertiesName))
			{
				if (tts.currentLoop >= 1)
				{
					return ;
				}
				gameObject.scriptHolder[0].init(tts.ebe2EasyScript);
			}
			else if ("ebe3.g2d".Equals(gameObject.propertiesName))
			{
				if (tts.currentLoop >= 1)
				{
					return ;
				}
				gameObject.scriptHolder[0].init(tts.ebe3EasyScript);
			}
		}
	}
}
