/*
 * Runs one particle effect as a set of emitters, each paired by index with its own
 * ParticleEmitterVariables. Emitters come from parsing effect text in loadEmitters, or are shared
 * from another effect by the copy constructor, which still gives the copy fresh variables. After
 * either, start, reset, update and draw forward each call to every emitter along with its matching
 * variables.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.particles
{
	public class ParticleEffect
	{
		// all particle emitters for this effect
		private ParticleEmitter[] emitters;
		
		// actual size of the emmitters array
		private int emmittersSize;
		
		// for each emmitter a set of variables in this array
		private ParticleEmitterVariables[] variables;
		
		/// <summary>
		/// Leaves variables unset and emmittersSize at 0; loadEmitters fills both, and the file
		/// must hold no more emitters than capacity.
		/// </summary>
		public ParticleEffect (int capacity)
		{
			emitters = new ParticleEmitter[capacity];
		}
		
		/// <summary>
		/// The emitter instances are shared with the source effect, but each copy gets new
		/// variables, so their runtime state is kept apart.
		/// </summary>
		public ParticleEffect (ParticleEffect particleEffect)
		{
			emmittersSize = particleEffect.emmittersSize;
			
			emitters = new ParticleEmitter[emmittersSize];
			
			for (int i = 0; i < emmittersSize; i++)
			{
				emitters[i] = particleEffect.emitters[i];
			}
			
			variables = new ParticleEmitterVariables[emmittersSize];
			
			for (int i = 0; i < emmittersSize; i++)
			{
				variables[i] = new ParticleEmitterVariables();
				
				emitters[i].init (variables[i]);
			}
		}
		
		public void start ()
		{
			for (int i = 0; i < emmittersSize; i++)
			{
				emitters[i].start (variables[i]);
			}
		}
		
		public void reset ()
		{
			for (int i = 0; i < emmittersSize; i++)
			{
				emitters[i].reset (variables[i]);
			}
		}
		
		/// <summary>
		/// Returns true while at least one emitter reports it is still alive.
		/// </summary>
		public bool update (float delta)
		{
			bool alive = false;
			
			for (int i = 0; i < emmittersSize; i++)
			{
				if (emitters[i].update (delta, variables[i]))
				{
					alive = true;
				}
			}
			return alive;
		}
		
		public void draw (float x, float y, float z)
		{
			for (int i = 0; i < emmittersSize; i++)
			{
				emitters[i].draw (variables[i], x, y, z);
			}
		}
		
		public void loadEmitters (string effectFile, ImageCollection images)
		{
			int index = 0;
			
			string[] lines = StaticHolder.stringFunctions.split (effectFile, "\n");
			
			// emitter.read returns the index it stopped at; the next line holds the image name,
			// and with the loop's step of 2 the next emitter starts three lines after the image
			// name.
			for (int i = 0; i < lines.Length; i += 2)
			{
				ParticleEmitter emitter = new ParticleEmitter();
				
				i = emitter.read (lines, i);
				
				i++;
				
				string imageName = lines[i];
				i++;
				
				// Keeps only the text after the last backslash, so "a\\b\\spark.png" becomes
				// "spark.png".
				int pos = StaticHolder.stringFunctions.getLastIndexOf ("\\", imageName) + 1;
				
				imageName = StaticHolder.stringFunctions.getSubstring (pos, imageName);
				
				emitter.setImageName (imageName);
				
				emitter.setImage (images.getImage (imageName, "particles"));
				
				emitters[index++] = emitter;
			}
			
			emmittersSize = index;
			
			variables = new ParticleEmitterVariables[emmittersSize];
			
			for (int i = 0; i < emmittersSize; i++)
			{
				variables[i] = new ParticleEmitterVariables();
				
				emitters[i].init (variables[i]);
			}
		}
	}
}
