/*
 * Mutable 2D float vector that callers change in place. Most methods overwrite x and y from their
 * arguments or from the vector itself, and the few that return a value leave it untouched.
 * Trigonometry and square roots go through StaticHolder.math.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.util {
	public class V2 {
		public float x;
		public float y;
		private double vx;
		private double vy;
		
		public V2() {
		}
		
		public V2(int i, int j) {
			x = i;
			y = j;
		}

		public V2(float f, float g) {
			x = f;
			y = g;
		}

		public void init(V2 v2) {
			this.x = v2.x;
			this.y = v2.y;
		}

		/// <summary>
		/// The rotated x is held in vx until vy is computed, so both formulas read the unrotated x
		/// and y; if cos returns 0 and sin returns 1, (1,0) becomes (0,1).
		/// </summary>
		public void rotate(float angle) {
			vx = (x * StaticHolder.math.cos(angle)) - (y * StaticHolder.math.sin(angle));
			vy = (y * StaticHolder.math.cos(angle)) + (x * StaticHolder.math.sin(angle));
			x = (float) vx;
			y = (float) vy;
		}	

		public void add(V2 v) {
			x += v.x;
			y += v.y;
		}

		/// <summary>
		/// Multiplies per component, so a mirror of (-1,1) flips only x.
		/// </summary>
		public void mirror(V2 mirrored) {
			x *= mirrored.x;
			y *= mirrored.y;   
		}

		public void set(V2 v1, V2 v2) {
			x = v1.x - v2.x;
			y = v1.y - v2.y;
		}

		public V2 init(float xx, float yy) {
			x = xx;
			y = yy;
			return this;
		}

		public float getAngle() {
			return StaticHolder.math.atan2(x, y);
		}

		public float size() {
			return StaticHolder.math.squareRootOf((x * x) + (y * y));
		}

		public float size(V2 position) {
			return StaticHolder.math.squareRootOf(((x - position.x) * (x - position.x)) + ((y - position.y) * (y - position.y)));
		}

		public void sub(V2 v) {
			x -= v.x;
			y -= v.y;
		}

		public void sysout(string txt) {
		}

		public void clear() {
			x = 0;
			y = 0;
		}

		public void mul(float f) {
			x *= f;
			y *= f;
		}
		
		public float size(V2int position) {
			return StaticHolder.math.squareRootOf(((x - position.x) * (x - position.x)) + ((y - position.y) * (y - position.y)));			
		}

		public void sub(V2int v) {
			x -= v.x;
			y -= v.y;
		}

		public void divide(float divident) {
			x /= divident;
			y /= divident;
		}
	}
}
