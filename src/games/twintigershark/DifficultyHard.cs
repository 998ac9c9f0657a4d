/*
 * Hard-difficulty hook run when an object is created. From the second loop onward (currentLoop ≥
 * 1), it swaps in loop-two scripts for three enemy types matched by properties name. For ebe2 it
 * also spawns two ebe1 objects at ebe2's position.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;

namespace com.alrania.games.twintigershark {
	public class DifficultyHard : Difficulty {
		
		public void objectCreated (TwinTigerShark tts, GameObject gameObject, GameObject createdBy, Engine engine) {
			if (tts.currentLoop >= 1) {
				if ("ebe1.g2d".Equals(gameObject.propertiesName)) {
					gameObject.scriptHolder[0].init (tts.ebe1Loop2Script);
				} else if ("ebe2.g2d".Equals(gameObject.propertiesName)) {
					gameObject.scriptHolder[0].init (tts.ebe2Loop2Script);
					
					tts.ebe1Init.position.init (gameObject.position);
					tts.ebe1Init.movement.angle = gameObject.movement.angle - 2;
					// Type 1 is ENEMY_BULLET. Both angles are set from the parent's, not from each
					// other: a parent at 90 gives 88 and 94.
					engine.gameObjectManager.addObject (1, tts.ebe1Init, tts.ebe1InitScript);
					
					tts.ebe1Init.movement.angle = gameObject.movement.angle + 4;
					engine.gameObjectManager.addObject (1, tts.ebe1Init, tts.ebe1InitScript);
				} else if ("ebe3.g2d".Equals(gameObject.propertiesName)) {
					gameObject.scriptHolder[0].init (tts.ebe3Loop2Script);
				}
			}
		}
		
	}
}
