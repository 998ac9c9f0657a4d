/*
 * Caches animated objects by model name in two parallel fixed-size arrays, names and
 * animatedObjects, of which the first index slots are filled. add builds an object from "objects/"
 * plus the name on the first request and returns the cached one after that, while get only looks
 * up. New objects receive whatever properties and bullet-pattern collections
 * setGameObjectPropertiesCollection last stored, so that call has to come before add for the
 * objects to get them.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.audio;
using com.alrania.engine.gameobject.bulletscript;

namespace com.alrania.engine.gameobject.animation {
	public class AnimatedObjectCollection {
		public const int MAX_NO_ANIMATED_OBJECTS = 100;
		
		private String[] names;
		private AnimatedObject[] animatedObjects;
		private int index;
		private Resources resources;
		private AnimatedImageCollection imageCollection;
		private GameObjectPropertiesCollection gameObjectPropertiesCollection;
		private SoundEffectCollection soundEffectCollection;
		private BulletPatternSequenceCollection bulletPatternSequenceCollection;

		public AnimatedObjectCollection(Resources resources, AnimatedImageCollection imageCollection, SoundEffectCollection soundEffectCollection) {
            this.soundEffectCollection = soundEffectCollection;
            this.imageCollection = imageCollection;
            this.resources = resources;
            // Both arrays share the same slot numbers, and MAX_NO_ANIMATED_OBJECTS fixes how many
            // distinct names can be stored.
            this.animatedObjects = new AnimatedObject[MAX_NO_ANIMATED_OBJECTS];
            this.names = new String[MAX_NO_ANIMATED_OBJECTS];
        }

		// Fetches the animated objects with the specified name.
		public AnimatedObject get(String modelFilename) {
			// Linear scan over the filled slots only; a name that was never added gives null
			// rather than loading anything.
			for (int a = 0; a < this.index; a++) {
				if (modelFilename.Equals(this.names[a])) {
					return this.animatedObjects[a];
				}
			}
			return null;
		}

        // Adds a animated object with the specified name from the set of resources.
		public AnimatedObject add(String modelFilename) {
			// first check if we already have this animated object
			for (int a = 0; a < this.index; a++) {
				if (modelFilename.Equals(this.names[a])) {
					return this.animatedObjects[a];
				}
			}
			
			// index is post-incremented, so len is the free slot and index becomes the new count:
			// with 3 stored objects, len is 3 and index becomes 4.
			int len = this.index++;
			this.animatedObjects[len] = new AnimatedObject(this.resources, "objects/" + modelFilename, this.imageCollection, this.gameObjectPropertiesCollection, this.soundEffectCollection, this.bulletPatternSequenceCollection);
			this.names[len] = modelFilename;
			return this.animatedObjects[len];
		}

        /// <summary>
        /// Only stores the references; objects already built keep the collections they were given
        /// when they were constructed.
        /// </summary>
        public void setGameObjectPropertiesCollection(GameObjectPropertiesCollection gameObjectPropertiesCollection, BulletPatternSequenceCollection bulletPatternSequenceCollection) {
            this.gameObjectPropertiesCollection = gameObjectPropertiesCollection;
            this.bulletPatternSequenceCollection = bulletPatternSequenceCollection;
        }
	}
}
