/*
 * Holds one particle emitter's state: spawn and life ranges, timers, flags, and a particle pool
 * with a parallel active array.
 */
using System;
using com.alrania.engine.gameobject.particles;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.gameobject.particles
{
	public class ParticleEmitterVariables
	{
		public float x;
		public float y;
		public float accumulator;
		public Particle[] particles;
		public int minParticleCount;
		public int maxParticleCount = 4;
		public String imagePath;
		public int activeCount;
		public bool[] active;
		public float duration = 1.0f;
		public bool firstUpdate = false;
		public bool flipX, flipY;
		public int updateFlags;
		public bool allowCompletion = false;
		public bool additive = true;
		
		public int emission;
		public int emissionDiff;
		public int emissionDelta;
		
		public int lifeOffset;
		public int lifeOffsetDiff;
		public int life, lifeDiff;
		public float spawnWidth;
		public float spawnWidthDiff;
		public float spawnHeight;
		public float spawnHeightDiff;
		
		public float durationTimer;
		public float delay;
		public float delayTimer;
		public bool attached;
		public bool continuous;
		public bool aligned;
		public bool behind;
		
		public void clearParticles()
		{
			// The loop runs over active's length and indexes particles with the same i, so both
			// arrays must be the same length and every particle slot filled.
			for (int i=0; i<active.Length; i++)
			{
				active[i] = false;
				particles[i].flip(false, false);
				particles[i].setRotation(0);
				particles[i].setColor(1,1,1,1);
				particles[i].setScale(1.0f);
				
			}
		}
	}
}
