/*
 * CollisionAreaPoints holds the four corners of a rectangle. set places them around a centre, and
 * the caller may then shift, rotate or scale them. createExtremes derives the axis-aligned bounds,
 * which are what overlaps compares. It must be rerun on both areas after any change to the points,
 * because overlaps reads only the stored bounds.
 */
namespace com.alrania.engine.util
{
	public class CollisionAreaPoints
	{
		public V2 p0;
		
		public V2 p1;
		
		public V2 p2;
		
		public V2 p3;
		
		public float ey0;
		
		public float ey1;
		
		public float ex0;
		
		public float ex1;
		
		public CollisionAreaPoints()
		{
			this.p0 = new V2();
			this.p1 = new V2();
			this.p2 = new V2();
			this.p3 = new V2();
		}
		
		public void  set(V2 pos, V2 size)
		{
			// Corners are placed half the size from the centre: centre (10, 10) with size (4, 6)
			// gives x from 8 to 12 and y from 7 to 13.
			this.p0.x = pos.x - (size.x / 2);
			this.p0.y = pos.y - (size.y / 2);
			
			this.p1.x = pos.x + (size.x / 2);
			this.p1.y = pos.y - (size.y / 2);
			
			this.p2.x = pos.x - (size.x / 2);
			this.p2.y = pos.y + (size.y / 2);
			
			this.p3.x = pos.x + (size.x / 2);
			this.p3.y = pos.y + (size.y / 2);
		}
		
		public void  addPos(V2 position)
		{
			this.p0.add(position);
			this.p1.add(position);
			this.p2.add(position);
			this.p3.add(position);
		}
		
		public void  subPos(V2 position)
		{
			this.p0.sub(position);
			this.p1.sub(position);
			this.p2.sub(position);
			this.p3.sub(position);
		}
		
		public void  rotate(float angle)
		{
			this.p0.rotate(angle);
			this.p1.rotate(angle);
			this.p2.rotate(angle);
			this.p3.rotate(angle);
		}
		
		public void  createExtremes()
		{
			// The ±99999 seeds are replaced by the first corner whenever coordinates lie inside
			// that range.
			this.ey0 = 99999;
			this.ey1 = - 99999;
			this.ex0 = 99999;
			this.ex1 = - 99999;
			
			this.ey0 = this.lower(this.p0.y, this.ey0);
			this.ey0 = this.lower(this.p1.y, this.ey0);
			this.ey0 = this.lower(this.p2.y, this.ey0);
			this.ey0 = this.lower(this.p3.y, this.ey0);
			
			this.ey1 = this.higher(this.p0.y, this.ey1);
			this.ey1 = this.higher(this.p1.y, this.ey1);
			this.ey1 = this.higher(this.p2.y, this.ey1);
			this.ey1 = this.higher(this.p3.y, this.ey1);
			
			this.ex0 = this.lower(this.p0.x, this.ex0);
			this.ex0 = this.lower(this.p1.x, this.ex0);
			this.ex0 = this.lower(this.p2.x, this.ex0);
			this.ex0 = this.lower(this.p3.x, this.ex0);
			
			this.ex1 = this.higher(this.p0.x, this.ex1);
			this.ex1 = this.higher(this.p1.x, this.ex1);
			this.ex1 = this.higher(this.p2.x, this.ex1);
			this.ex1 = this.higher(this.p3.x, this.ex1);
		}
		
		private float lower(float v0, float v1)
		{
			if (v0 < v1)
			{
				return v0;
			}
			return v1;
		}
		
		private float higher(float v0, float v1)
		{
			if (v0 > v1)
			{
				return v0;
			}
			return v1;
		}
		
		public bool overlaps(CollisionAreaPoints ca)
		{
			// Rejects when the bounds are separated on either axis. The comparisons are strict, so
			// boxes whose edges only touch still count as overlapping.
			if (this.ey1 < ca.ey0)
			{
				return false;
			}
			if (ca.ey1 < this.ey0)
			{
				return false;
			}
			if (this.ex1 < ca.ex0)
			{
				return false;
			}
			if (ca.ex1 < this.ex0)
			{
				return false;
			}
			return true;
		}
		
		public string extstr()
		{
			return this.ey0 + " " + this.ey1 + " " + this.ex0 + " " + this.ex1;
		}
		
		/* Multiply points with two ints. */
		
		public void  multiply(int x, int y)
		{
			this.p0.x *= x;
			this.p1.x *= x;
			this.p2.x *= x;
			this.p3.x *= x;
			
			this.p0.y *= y;
			this.p1.y *= y;
			this.p2.y *= y;
			this.p3.y *= y;
		}
	}
}
