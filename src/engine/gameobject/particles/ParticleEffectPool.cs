/*
 * Keeps a fixed pool of copies of one particle effect, each with its own active flag and position.
 * activate claims the first free slot and resets its effect. update advances active effects and
 * frees a slot once its effect reports it is finished. draw renders active effects relative to the
 * background position.
 */
using com.alrania.engine;
using com.alrania.engine.util;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.particles {
	public class ParticleEffectPool {
		bool[] active;
		V3[] pos;
		ParticleEffect[] pool;
		
		public ParticleEffectPool(string effectName, int poolSize, int maxNumEmitters, ImageCollection imageCollection) {
			pool = new ParticleEffect[poolSize];
			active = new bool[poolSize];
			pos = new V3[poolSize];
			// Only slot 0 loads the emitters from the effect file; every other slot is built from
			// slot 0 through the copying constructor.
			pool[0] = new ParticleEffect(maxNumEmitters);
			pool[0].loadEmitters(effectName, imageCollection);
			pos[0] = new V3();
			for (int i = 1; i < poolSize; i++) {
				active[i] = false;
				pos[i] = new V3();
				pool[i] = new ParticleEffect(pool[0]);
			}
		}
		
		public void activate(float x, float y, float z) {
			// When every slot is active, the request is dropped without any signal.
			for (int i = 0; i < active.Length; i++) {
				if (!active[i]) {
					active[i] = true;
					pos[i].x = x;
					pos[i].y = y;
					pos[i].z = z;
					pool[i].reset();
					return;
				}
			}
		}
		
		public void update() {
			for (int i = 0; i < active.Length; i++) {
				if (active[i]) {
					// Effects always advance by a fixed 1/60 step, and a false return frees the
					// slot for reuse.
					active[i] = pool[i].update(1/60f);
				}
			}
		}
		
		public void draw(V2 backgroundPosition) {
			for (int i = 0; i < active.Length; i++) {
				if (active[i]) {
					pool[i].draw(pos[i].x-backgroundPosition.x, pos[i].y-backgroundPosition.y, pos[i].z);
				}
			}
		}

		public void clear() {
			for (int i = 0; i < active.Length; i++) {
				active[i] = false;
			}
		}
		
	}
}
