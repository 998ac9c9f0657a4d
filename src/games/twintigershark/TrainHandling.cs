/*
 * Builds a train behind a given engine object from two wagon templates, all driven by the same
 * speed script.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.statehandling;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace com.alrania.games.twintigershark
{
	public class TrainHandling
	{
		private GameObject trainWagon1 = new GameObject();
		
		private GameObject trainWagon2 = new GameObject();
		
		private Script speed1;
		
		private GameObject lw;
		
		public TrainHandling (Engine engine)
		{
			trainWagon1.setProperties(engine.getGameObjectPropertiesCollection().get("train_wagon_1.g2d"));
			trainWagon2.setProperties(engine.getGameObjectPropertiesCollection().get("train_wagon_2.g2d"));
			
			speed1 = engine.getScriptCollection().get ("train_speed_1.txt");
		}
		
		/// <summary>
		/// Each added wagon is the anchor for the next one, so with the engine at y the wagons are
		/// at y+80, y+128, y+176, y+224 and y+272.
		/// </summary>
		public void createTrain (Engine engine, GameObject theEngine)
		{
			lw = addWagon (trainWagon1, engine, theEngine, 80);
			lw = addWagon (trainWagon2, engine, lw, 48);
			lw = addWagon (trainWagon1, engine, lw, 48);
			lw = addWagon (trainWagon1, engine, lw, 48);
			lw = addWagon (trainWagon2, engine, lw, 48);
		}
		
		/// <summary>
		/// The template's position is set and then the object is added; the object that addObject
		/// returns is given back as the next anchor.
		/// </summary>
		private GameObject addWagon (GameObject wagon, Engine engine, GameObject lastWagon, float heightOfLastWagon)
		{
			wagon.position.x = lastWagon.position.x;
			wagon.position.y = lastWagon.position.y + heightOfLastWagon;
			
			return engine.gameObjectManager.addObject (0, wagon , speed1);
		}
		
		/// <summary>
		/// Returns a fixed value and does not measure the wagons that were built.
		/// </summary>
		public float getTrainHeight ()
		{
			return 240;
		}
	}
}
