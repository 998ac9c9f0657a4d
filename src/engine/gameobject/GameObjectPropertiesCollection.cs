/*
 * Caches game object properties by file name, so each properties file is loaded once and later
 * requests get the same object. Two parallel arrays hold the names and their loaded properties,
 * and index counts how many leading slots are filled. get searches those slots in order, and on a
 * miss it claims the next slot and loads the file into it. The resources and the animation and
 * script collections given to the constructor are passed to every load.
 */
namespace com.alrania.engine.gameobject
{
	using System;
	using com.alrania.engine.adapters;
	using com.alrania.engine.gameobject.animation;
	using com.alrania.engine.script;

	public class GameObjectPropertiesCollection
	{
		/// <summary>
		/// The arrays are sized once to this capacity and never grow, so at most 60 distinct names
		/// can be loaded.
		/// </summary>
		public const int MAX_NUM_GAME_OBJECTS = 60;
		
		private com.alrania.engine.adapters.Resources resources;
		private com.alrania.engine.gameobject.animation.AnimatedObjectCollection animatedObjectCollection;
		private com.alrania.engine.gameobject.AnimatedImageCollection animatedImageCollection;
		private com.alrania.engine.script.ScriptCollection scriptCollection;

		private com.alrania.engine.gameobject.GameObjectProperties[] gameObjectProperties;
		private string[] gameObjectPropertiesFileNames;
		/// <summary>
		/// Number of filled slots, and also the next free one; slots below it are never reused or
		/// cleared.
		/// </summary>
		private int index;

		public GameObjectPropertiesCollection(com.alrania.engine.adapters.Resources resources, 
		com.alrania.engine.gameobject.animation.AnimatedObjectCollection animatedObjectCollection, 
		com.alrania.engine.gameobject.AnimatedImageCollection animatedImageCollection, 
		com.alrania.engine.script.ScriptCollection scriptCollection)
		{
			this.resources = resources;
			this.gameObjectProperties = new GameObjectProperties[MAX_NUM_GAME_OBJECTS];
			this.gameObjectPropertiesFileNames = new string[MAX_NUM_GAME_OBJECTS];
			this.animatedObjectCollection = animatedObjectCollection;
			this.animatedImageCollection = animatedImageCollection;
			this.scriptCollection = scriptCollection;
		} 
		
		public virtual GameObjectProperties get(String goName){
			int i;
			for(i=0;i<this.index;i++){
				if(goName.Equals(this.gameObjectPropertiesFileNames[i]))
					return this.gameObjectProperties[i];
			}

			// The slot is claimed and the counter advanced before loading, so a properties file
			// requested during this load takes the next slot instead of overwriting this one.
			int index = this.index;
			this.index++;

			this.gameObjectProperties[index] = new GameObjectProperties();
			// The collection passes itself into load, so a file can request other properties while
			// it is loading. The name is recorded first, so a request back for this file finds it.
			this.gameObjectPropertiesFileNames[index] = goName;
			this.gameObjectProperties[index].load(this.resources, goName, this.animatedObjectCollection, this.animatedImageCollection, this.scriptCollection, this);

			return this.gameObjectProperties[index];
		}

	}
}
