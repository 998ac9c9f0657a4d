/*
 * Loads a set of animations from a resource stream, then rescales joint depths across every frame
 * of every animation into the range 0 to MAX_Z_DEPTH. Drawing and updating are forwarded to the
 * single animation chosen by the runner variables' animation index. setAutoAimFor and
 * replaceAllImages apply their change to every frame of every animation. The static nullJoint is
 * shared by all instances.
 */
using com.alrania.engine;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.audio;

namespace com.alrania.engine.gameobject.animation {
	public class AnimatedObject {
		public Animation[] animations;
		private string filename;

		public const float MAX_Z_DEPTH = 0.1f;

		public AnimatedObject(Resources resources, string filename, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundEffectCollection, BulletPatternSequenceCollection bulletPatternSequenceCollection) {
			// nullJoint is static, so the first AnimatedObject built creates it and every later
			// one reuses it.
			if(nullJoint == null){
				nullJoint = new Joint();
			}
			this.filename = filename;
			Stream s = resources.startStream(filename);
			// The stream holds an int count followed by that many animation records, read in order
			// by Animation.load, so record order must match the count.
			int numAnimations = s.readInt();
			animations = new Animation[numAnimations];
			for(int i = 0; i < numAnimations; i++){
				animations[i] = new Animation();
				animations[i].load(s, imageCollection, gameObjectPropertiesCollection, soundEffectCollection, bulletPatternSequenceCollection);
			}
			s.close();
			// Normalizing runs only after all animations are loaded, because it needs the depth
			// range over every frame.
			normalizeZ();
		}

		/// <summary>
		/// Finds the smallest and largest z over all frames' joint trees, shifts every z by -min
		/// and divides by range / MAX_Z_DEPTH. For example, min -2 and max 3 give a shift of 2 and
		/// a divisor of 50, so -2 becomes 0 and 3 becomes 0.1.
		/// </summary>
		void normalizeZ(){
			float min = 99999f;
			float max = -99999f;
			for(int j = 0; j < animations.Length; j++){
				for(int i = 0; i < animations[j].frames.Length; i++){
					float frameMinZ = animations[j].frames[i].rootJoint.getSmallestZ();
					if(frameMinZ < min) min = frameMinZ;
					float frameMaxZ = animations[j].frames[i].rootJoint.getLargestZ();
					if(frameMaxZ > max) max = frameMaxZ;
				}
			}

			float x = -min;
			float y = (max - min);
			// When all depths are equal the range is zero; using 1 avoids a division by zero, and
			// every z ends up 0 after the shift.
			if(y == 0) y = 1;

			y = y / MAX_Z_DEPTH;

			for(int j = 0; j < animations.Length; j++){
				for(int i = 0; i < animations[j].frames.Length; i++){
					animations[j].frames[i].rootJoint.addToZ(x);
					animations[j].frames[i].rootJoint.divZ(y);
				}
			}
		}

		public static Joint nullJoint;
		/// <summary>
		/// The animation index is used without a range check, so an index outside the loaded
		/// animations throws.
		/// </summary>
		public void draw(float x, float y, float rotation, V2 scale, AnimationRunnerVariables animationRunnerVariables, V2 mirrored, FrameInterpolator frameInterpolator, float r, float g, float b, float alpha, bool objectHitOverlayEffect, float z, GameObjectManager gameObjectManager){
			animations[animationRunnerVariables.animation].draw(x, y, rotation, animationRunnerVariables, mirrored, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z, gameObjectManager);
		}

		public bool update(AnimationRunnerVariables animationRunnerVariables){
			return animations[animationRunnerVariables.animation].update(animationRunnerVariables);
		}

		public void setAutoAimFor(string jointName, int aimType){
			for(int i = 0; i < animations.Length; i++){
				for(int j = 0; j < animations[i].frames.Length; j++){
					animations[i].frames[j].checkAndSetAim(jointName, aimType);
				}
			}
		}

		public void replaceAllImages(string oldImageName, Image2D newImage) {
			for(int i = 0; i < animations.Length; i++){
				for(int j = 0; j < animations[i].frames.Length; j++){
					animations[i].frames[j].replaceAllImages(oldImageName, newImage);
				}
			}
		}
	}
}
