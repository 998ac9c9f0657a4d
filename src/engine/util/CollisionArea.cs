/*
 * Describes a collision box by offset and size and tests it either with a simple centre-in-box
 * check or with a two-pass overlap test that accounts for mirroring and rotation. The static
 * scratch objects tmp1 and tmp2 are shared by every instance and start null, so they must be
 * assigned before the point or rotated checks run. Calls that overlap in time would overwrite each
 * other's data.
 */
using Microsoft.Xna.Framework.Graphics;
using com.alrania.engine.gameobject;


namespace com.alrania.engine.util
{
	public class CollisionArea
	{
		public static CollisionAreaPoints tmp1;
		public static CollisionAreaPoints tmp2;
		public bool active = false;
		public V2 pos;
		public V2 size;

		public CollisionArea ()
		{
			pos = new V2();
			size = new V2();
		}

		public void init(CollisionArea collisionArea){
			this.pos.init(collisionArea.pos);
			this.size.init(collisionArea.size);
		}

		/// <summary>
		/// Uses only this area's size. The result is true when o1's position lies within half the
		/// width and half the height of o0's position, edges included; for example, size.x 10 at
		/// o0.x 0 accepts o1.x from -5 to 5.
		/// </summary>
		public bool checkWithoutRotation(GameObject o0, GameObject o1, CollisionArea ca1){
			if (!active || !ca1.active) {
				return false;
			} else {

				if (o1.position.x > o0.position.x + size.x/2) {
					return false;
				}
				if (o1.position.x < o0.position.x - size.x/2) {
					return false;
				}
				if (o1.position.y > o0.position.y + size.y/2) {
					return false;
				}
				if (o1.position.y < o0.position.y - size.y/2) {
					return false;
				}


				return true;
			}
		}


		/// <summary>
		/// Compares against the x of p0 and p1 and the y of p0 and p2 using strict inequalities, so
		/// a point exactly on an edge counts as outside.
		/// </summary>
		public bool checkIfPointInsideUnrotated(GameObject gameObject, V2 point){
			tmp1.set (pos, size);
			tmp1.addPos (gameObject.position);
			if (point.x > tmp1.p0.x && point.x < tmp1.p1.x && point.y > tmp1.p0.y && point.y < tmp1.p2.y) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// First pass: ca1's box is rotated, moved into o0's rotated frame and compared with o0's
		/// unrotated box. Second pass: o0's box is moved into o1's frame and compared with o1's
		/// unrotated box. The result is true only when both passes overlap, and a miss in the first
		/// pass returns false early.
		/// </summary>
		public bool check(GameObject o0, GameObject o1, CollisionArea ca1){
			if (!active || !ca1.active) {
				return false;
			} else {
				float t1 = 1;
				float t2 = 1;
				
				tmp1.set (pos, size);
				// A mirrored axis flips the box and sets t1 to -1, which reverses the rotation
				// sign for this object; mirroring both axes still leaves it at -1.
				if (o0.mirrored.x == -1){
					tmp1.multiply(-1,1);
					t1 = -1;
				}
				if (o0.mirrored.y == -1){
					tmp1.multiply(1,-1);
					t1 = -1;
				}
				
				tmp1.addPos (o0.position);
				

				tmp2.set (ca1.pos, ca1.size);
				if (o1.mirrored.x == -1){
					tmp2.multiply(-1,1);
					t2 = -1;
				}
				if (o1.mirrored.y == -1){
					tmp2.multiply(1,-1);
					t2 = -1;
				}
				tmp2.rotate(o1.rotation * t2);
				

				
				tmp2.addPos (o1.position);
				

				tmp2.subPos (o0.position);
				

				tmp2.rotate (-o0.rotation * t1);
				

				tmp2.addPos (o0.position);
				



				tmp1.createExtremes ();
				



				
				tmp2.createExtremes ();
				

				bool b = tmp1.overlaps (tmp2);
				

				if (!b) {
					return false;
				}
				
				
				
				// The flip factors are reset because the second pass recomputes them with the
				// roles of the two objects swapped.
				t1 = 1;
				t2 = 1;
				
				tmp1.set (pos, size);
				if (o0.mirrored.x == -1){
					tmp1.multiply(-1,1);
					t1 = -1;
				}
				if (o0.mirrored.y == -1){
					tmp1.multiply(1,-1);
					t1 = -1;
				}
				tmp1.rotate(o0.rotation*t1);
				tmp1.addPos (o0.position);
				
				tmp2.set (ca1.pos, ca1.size);
				if (o1.mirrored.x == -1){
					tmp2.multiply(-1,1);
					t2 = -1;
				}
				if (o1.mirrored.y == -1){
					tmp2.multiply(1,-1);
					t2 = -1;
				}

				tmp2.addPos (o1.position);
				
				tmp1.subPos (o1.position);
				tmp1.rotate (-o1.rotation * t2);
				
				tmp1.addPos (o1.position);
				

				tmp1.createExtremes ();
				tmp2.createExtremes ();
				
				return b = tmp1.overlaps (tmp2);
			}
		}

		public float getPosX(){
			return pos.x;
		}

		public float getPosY(){
			return pos.y;
		}
		
	}
	
	
}
