/*
 * Holds the frames of one animation and forwards drawing, emitter checks and frame advancing to
 * them. The frames, together with the animation's type value, are read in order from one stream.
 * Drawing and emitter checks pair the current frame with the following one, so each can
 * interpolate between them. The per-object playback state lives in the AnimationRunnerVariables
 * passed in, so one Animation can be shared by many objects.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject.animation
{
public class Animation
{
	// This Class contains an array of AnimationFrames.
	public AnimationFrame[] frames;
	private int type;

	public void load(Stream stream, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundEffectCollection, BulletPatternSequenceCollection bulletPatternSequenceCollection)
	{
		// The stream layout is the type value, then the frame count, then each frame's own data in
		// sequence, so these reads must stay in this order.
		this.type = stream.readInt();
		int numFrames = stream.readInt();
		this.frames = new AnimationFrame[numFrames];
		for (int loop0 = 0; loop0 < numFrames; loop0++)
		{
			this.frames[loop0] = new AnimationFrame();
			// Each frame reads its data straight after the previous frame's from the same stream
			// position, so frames must be loaded in index order.
			this.frames[loop0].load(stream, imageCollection, gameObjectPropertiesCollection, soundEffectCollection, bulletPatternSequenceCollection);
		}
	}

	public void checkEmitters(AnimationRunnerVariables animationRunnerVariables, int overrideType, float x, float y, float rotation, V2 mirrored, int totalTime, GameObjectManager gameObjectManager, GameObject createdBy, FrameInterpolator frameInterpolator, V2 scale)
	{
		// Emitters are only checked for animations with more than one frame; a single-frame
		// animation has no next frame to pass.
		if (this.frames.Length > 1)
		{
			// On the last frame index there is no following frame, so nothing is emitted; with 4
			// frames, frame 3 returns here.
			if (animationRunnerVariables.frame >= this.frames.Length - 1)
			{
				return;
			}
			this.frames[animationRunnerVariables.frame].checkEmitters(this.frames[animationRunnerVariables.frame + 1], overrideType, x, y, rotation, mirrored, totalTime, gameObjectManager, createdBy, frameInterpolator, scale);
		}
	}

	public void draw(float x, float y, float rotation, AnimationRunnerVariables animationRunnerVariables, V2 mirrored, FrameInterpolator frameInterpolator, float r, float g, float b, float alpha, V2 scale, bool objectHitOverlayEffect, float z, GameObjectManager gameObjectManager)
	{
		if (this.frames.Length > 1)
		{
			// With more than one frame, the last frame index draws nothing, because it has no
			// following frame to interpolate toward; with 3 frames, frame 2 is skipped.
			if (animationRunnerVariables.frame >= this.frames.Length - 1)
			{
				return;
			}
			this.frames[animationRunnerVariables.frame].draw(x, y, rotation, mirrored, this.frames[animationRunnerVariables.frame + 1], animationRunnerVariables, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z, gameObjectManager);
		}
		else
		{
			// A single-frame animation draws its frame with null in place of the next frame.
			this.frames[animationRunnerVariables.frame].draw(x, y, rotation, mirrored, null, animationRunnerVariables, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z, gameObjectManager);
		}
	}

	public bool update(AnimationRunnerVariables animationRunnerVariables)
	{
		// The runner variables advance the frame using this animation's frames and its type value;
		// their result is returned unchanged.
		return animationRunnerVariables.update(this.frames, this.type);
	}
}
}
