/*
 * One keyframe of an animation. load reads the frame's start time, an optional sound and a joint
 * tree into rootJoint. viewJoint is a working copy: checkEmitters and draw reset it from
 * rootJoint, interpolate it toward the next frame, and mirror, scale and aim it before emitting or
 * drawing. The two joints must share structure, because set matches children by id.
 */
using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;

namespace com.alrania.engine.gameobject.animation {
	public class AnimationFrame {
		
		/// <summary>
		/// Start time of this frame; subtracting it from the running time gives the time into the
		/// frame.
		/// </summary>
		public int time;
		public SoundAdapter sound;
		public int soundTime;
		public Joint rootJoint;
		public Joint viewJoint;
		
		public void load (Stream stream, AnimatedImageCollection imageCollection,
			GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundeffectCollection, 
			BulletPatternSequenceCollection bulletPatternSequenceCollection) {
			
			time = stream.readInt();
			
			string f = stream.readString();
			
			// An empty name or the literal "null" means the frame has no sound.
			if (f != null && !"".Equals (f) && !"null".Equals (f)) {
				sound = soundeffectCollection.get ("sounds/" + f);
			}
			
			soundTime = stream.readInt();
			
			rootJoint = new Joint();
			viewJoint = new Joint();
			
			rootJoint.load(stream, AnimatedObject.nullJoint, imageCollection, 
				gameObjectPropertiesCollection, bulletPatternSequenceCollection);
			
			// Copies the loaded tree once, so later calls to set can find matching children by id.
			viewJoint.copy (rootJoint, AnimatedObject.nullJoint);
			
		}
		
		public void checkEmitters (AnimationFrame destinationFrame, int overrideType, float x, float y, float rotation, V2 mirrored, int totalTime,
			GameObjectManager gameObjectManager, GameObject createdBy, FrameInterpolator frameInterpolator, V2 scale) {
			
			// If totalTime is 130 and time is 100, the frame is 30 in.
			int thisFrameTime = totalTime - time;
			
			set(viewJoint, rootJoint);
			
			if (destinationFrame != null) {
				// The interpolation span is the gap to the next frame. With the next frame at 160
				// and this one at 100, the span is 60, so 30 in is halfway.
				int destinationFrameTime = destinationFrame.time - time;
				int timeIntoFrame = totalTime - time;

				frameInterpolator.animateJoint(viewJoint, rootJoint, destinationFrame.rootJoint, timeIntoFrame,
					destinationFrameTime);
			}
			
			// Any factor other than 1 counts as mirrored.
			if (mirrored.x != 1) {
				viewJoint.mirrorX();
			}
			if (mirrored.y != 1) {
				viewJoint.mirrorY();
			}
			if (scale.x != 1 || scale.y != 1) {
				viewJoint.scale (scale);
			}
			
			// Here aiming gets coordinates relative to the camera, whereas draw passes x and y
			// unchanged.
			checkAimings (x - gameObjectManager.getEngine().getGlobalEvents().getCameraX(), 
					y - gameObjectManager.getEngine().getGlobalEvents().getCameraY(), rotation, viewJoint, gameObjectManager);
					
			viewJoint.emitterCheck (overrideType, x, y, rotation, thisFrameTime, gameObjectManager, createdBy);
		}
		
		public void draw(float x, float y, float rotation, V2 mirrored, AnimationFrame destinationFrame, AnimationRunnerVariables variables,
			FrameInterpolator frameInterpolator, float r, float g, float b, float alpha, V2 scale,
			bool objectHitOverlayEffect, float z, GameObjectManager gameObjectManager) {
			
			// Without a next frame, rootJoint is drawn directly, with no mirroring, scaling or
			// aiming applied.
			if (destinationFrame != null) {
				
				set (viewJoint, rootJoint);
				
				int destinationFrameTime = destinationFrame.time - time;
				int timeIntoFrame = variables.time - time;
				
				frameInterpolator.animateJoint (viewJoint, rootJoint, destinationFrame.rootJoint, timeIntoFrame, destinationFrameTime);
				
				if (mirrored.x != 1) {
					viewJoint.mirrorX();
				}
				if (mirrored.y != 1) {
					viewJoint.mirrorY();
				}
				if (scale.x != 1 || scale.y != 1) {
					viewJoint.scale (scale);
				}
				
				checkAimings (x, y, rotation, viewJoint, gameObjectManager);
				
				viewJoint.draw(x, y, rotation, variables.time - time, r, g, b, alpha, scale, objectHitOverlayEffect, z);
				
			} else {
				rootJoint.draw(x, y, rotation, variables.time - time, r, g, b, alpha, scale, objectHitOverlayEffect, z);
			}
			
		}
		
		private void checkAimings (float x, float y, float rotation, Joint viewJoint, GameObjectManager gameObjectManager) {
			viewJoint.checkAimings (x, y, rotation, gameObjectManager);
		}
		
		/// <summary>
		/// Copies pose fields recursively from the loaded joint into the view joint. Children
		/// missing from the view tree are skipped. Emitters are indexed by the source joint's
		/// count, so both joints need the same number of emitters.
		/// </summary>
		public void set (Joint viewJoint, Joint thisFrameJoint) {
			viewJoint.position.x = thisFrameJoint.position.x;
			viewJoint.position.y = thisFrameJoint.position.y;
			viewJoint.rotation = thisFrameJoint.rotation;
			viewJoint.autoAimSpeed = thisFrameJoint.autoAimSpeed;
			viewJoint.autoAimType = thisFrameJoint.autoAimType;
			viewJoint.imageMirrorX = thisFrameJoint.imageMirrorX;
			viewJoint.imageMirrorY = thisFrameJoint.imageMirrorY;
			viewJoint.imagePivotY = thisFrameJoint.imagePivotY;
			viewJoint.imagePivotRotation = thisFrameJoint.imagePivotRotation;
			
			for (int i = 0; i < thisFrameJoint.emitters.Length; i++) {
				viewJoint.emitters[i].set(thisFrameJoint.emitters[i]);
			}
			
			for (int i = 0; i < thisFrameJoint.children.Length; i++) {
				Joint j;
				if ((j = viewJoint.getById (thisFrameJoint.children[i].id)) != null) {
					set (j, thisFrameJoint.children[i]);
				}
			}
		}
		
		public void playSound () {
			if (sound != null) {
				// Plays the sound with the arguments 50 and false.
				sound.play(50, false);
			}
		}

		public void checkAndSetAim (string jointName, int aimType) {
			rootJoint.checkAndSetAim (jointName, aimType);
		}
		
		public void replaceAllImages (string oldImageName, Image2D newImage) {
			rootJoint.replaceAllImages (oldImageName, newImage);
		}
		
	}
}
