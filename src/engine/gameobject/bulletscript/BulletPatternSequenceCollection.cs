/*
 * Caches bullet pattern sequences by filename. A linear search over the loaded names returns an
 * existing sequence; otherwise a new one is loaded into the next of 60 slots.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.bulletscript {
	public class BulletPatternSequenceCollection {
		private Resources resources;
		private BulletPatternSequence[] sequences;
		private string[] sequenceFilenames;
		private int index;
		
		public BulletPatternSequenceCollection(Resources resources) {
			this.resources = resources;
			this.sequences = new BulletPatternSequence[60];
			this.sequenceFilenames = new string[60];
		}
		
		public BulletPatternSequence get (string filename) {
			
			for (int i = 0; i < index; i++) {
				if (filename.Equals(sequenceFilenames[i])) {
					return sequences[i];
				}
			}
			
			// The name is stored before load, but index advances only in the return, so a load
			// that throws leaves the slot to be overwritten on the next call.
			sequences[index] = new BulletPatternSequence (10);
			sequenceFilenames[index] = filename;
			
			sequences[index].load(resources, filename);
			
			return sequences[index++];			
		}
		
	}
}
