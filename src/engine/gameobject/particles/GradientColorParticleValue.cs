/*
 * Holds a particle color gradient as a list of color components and a list of key times, and turns
 * a position along the gradient into a color. load reads both lists from consecutive text rows.
 * getColor finds the key pair around the requested time and blends linearly between their colors.
 */
namespace com.alrania.engine.gameobject.particles
{
	public class GradientColorParticleValue
	{
		public ParticleValue[] colors;
		public ParticleValue[] timeline;
		
		/// <summary>
		/// Buffer returned by getColor; every call rewrites it, so callers must copy a color they
		/// want to keep.
		/// </summary>
		private float[] temp;

		public GradientColorParticleValue()
		{
			this.temp = new float[4];
		}

		/// <summary>
		/// Reads a count row and that many color rows, then a count row and that many timeline
		/// rows, and returns the index of the first row it did not read.
		/// </summary>
		public virtual int load(string[] rows, int index){
			// The count row is parsed by ParticleValue like any other value, and the cast
			// truncates the result toward zero.
			int numberOfColors = (int)(new ParticleValue().load(rows[index++]));
			this.colors = new ParticleValue[numberOfColors];
			
			int i;

			
			for(i=0;i<numberOfColors;i++){
				this.colors[i] = new ParticleValue();
				this.colors[i].load(rows[index++]);
			}
			
			int numberOfTimeLines = (int)(new ParticleValue().load(rows[index++]));
			this.timeline = new ParticleValue[numberOfTimeLines];
			
			for(i=0;i<numberOfTimeLines;i++){
				this.timeline[i] = new ParticleValue();
				this.timeline[i].load(rows[index++]);
			}

			
			return index;
		}

		/// <summary>
		/// The search starts at key 1 and stops at the first key whose time exceeds percent. For
		/// times 0, 0.5 and 1 with percent 0.25 it picks keys 0 and 1, so percentIn is 0.25 / 0.5 =
		/// 0.5, halfway between those colors.
		/// </summary>
		public virtual float[] getColor(float percent){
			int i1 = 0;
			int i2 = -1;
			for(int i=1, count = this.timeline.Length;
				i<count;
				i++){
				
				float tmp = this.timeline[i].getValue();
				if(tmp > percent){
					i2 = i;
					break;
				}
				
				i1 = i;
			}
			
			float time1 = this.timeline[i1].getValue();
			
			// Colors are stored as flat red, green, blue triples, so key k starts at component 3k.
			i1 *= 3;
			float r1 = this.colors[i1].getValue();
			float g1 = this.colors[i1+1].getValue();
			float b1 = this.colors[i1+2].getValue();
			
			// No later key was found, so percent is at or past the last key time and the color of
			// the last key reached is returned unblended.
			if(i2 == -1){
				this.temp[0] = r1;
				this.temp[1] = g1;
				this.temp[2] = b1;

				return temp;
			}
				
			float percentIn = (percent-time1)/(this.timeline[i2].getValue() - time1);
			
			i2 *= 3;
			this.temp[0] = r1 + (this.colors[i2].getValue() - r1)*percentIn;
			this.temp[1] = g1 + (this.colors[i2+1].getValue() - g1)*percentIn;
			this.temp[2] = b1 + (this.colors[i2+2].getValue() - b1)*percentIn;

			return temp;
		}
	}
}
