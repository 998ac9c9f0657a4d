/*
 * Parses one setting row of a particle definition into a single float. The text after the last
 * colon is taken, with whitespace removed, and shape names and true/false become fixed numbers,
 * while anything else is parsed as a float. The other methods read that stored number as a float,
 * a flag or a shape index.
 */
namespace com.alrania.engine.gameobject.particles
{
	using com.alrania.engine.adapters;

	public class ParticleValue
	{
		private float value; 
		
		public const int POINT_SHAPE = 0;
		public const int LINE_SHAPE = 1;
		public const int SQUARE_SHAPE = 2;
		/// <summary>
		/// These values match the numbers load assigns to the shape keywords.
		/// </summary>
		public const int ELLISPSE_SHAPE = 3;

		public virtual float load(string line){
			// When the line has no colon the position becomes 0, so the whole line is used as the
			// value.
			int p = StaticHolder.stringFunctions.getLastIndexOf(":", line)+1;
			string actualValue = StaticHolder.stringFunctions.getSubstring(p, line);

			actualValue = StaticHolder.stringFunctions.removeWhitespaces(actualValue);
			
			// Keywords are matched as substrings and checked in this order, so the first keyword
			// found anywhere in the text decides the value.
			if(StaticHolder.stringFunctions.contains(actualValue, "square")){
				this.value = 2f;
				return this.value;
			}
			if(StaticHolder.stringFunctions.contains(actualValue, "ellipse")){
				this.value = 3f;
				return this.value;
			}
			if(StaticHolder.stringFunctions.contains(actualValue, "point")){
				this.value = 0f;
				return this.value;
			}
			if(StaticHolder.stringFunctions.contains(actualValue, "line")){
				this.value = 1f;
				return this.value;
			}
			if(StaticHolder.stringFunctions.contains(actualValue, "false")){
				this.value = 0f;
				return this.value;
			}
			if(StaticHolder.stringFunctions.contains(actualValue, "true")){
				this.value = 1f;
				return this.value;
			}

			this.value = StaticHolder.resources.parseFloatFromString(actualValue);
			
			return this.value;
		}
		/// <summary>
		/// Only values strictly above zero count as true, so false, 0 and negative numbers all read
		/// as false.
		/// </summary>
		public virtual bool isTrue(){
			return this.value > 0f;
		}
		public virtual string tostring(){
			return "" + this.value;
		}
		public virtual float getValue(){
			return this.value;
		}
		/// <summary>
		/// The cast truncates, so a parsed 2.7 gives shape 2.
		/// </summary>
		public virtual int getShape(){
			return (int)this.value;
		}
		public virtual void setValue(float i){
			this.value = i;
		}

	}
}
