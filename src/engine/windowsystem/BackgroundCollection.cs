namespace com.alrania.engine.windowsystem
{
	/// <summary>
	/// Cache of window backgrounds keyed by file name, with a fixed capacity and filled in load
	/// order.
	/// </summary>
	public class BackgroundCollection
	{
		private WindowBackground[] backgrounds;
		
		private string[] backgroundsNames;
		
		private int index;
		
		/// <param name="capacity">The Number of backgrounds that can be loaded</param>
		public BackgroundCollection (int capacity)
		{
			backgrounds = new WindowBackground[capacity];
			backgroundsNames = new string[capacity];
		}
		
		/// <returns>the WindowBackground for the given name, loaded form the given ImageCollection</returns>
		/// <param name="filename">
		/// The image file name.<br>
		/// If it contains the string "_9p", it will be loaded as an instance of NinePatchBackground. A simple image background otherwise<br>
		/// <br>
		/// Given an image name, like "image_name_9p_2.png", only the "2" is important
		/// so, the nine patch cutting padding value will be 2. 
		/// <br>
		/// So, if the image is 32x32 pixels big, the patch will cut the image as the following scheme shows:
		/// <br>
		/// 
		/// +--+--------------------+--+
		/// |  |          b         |  |
		/// +--+--------------------+--+
		/// |  |                    |  |
		/// |  |                    |  |
		/// |  |                    |  |
		/// | a|          c         |a |
		/// |  |                    |  |
		/// |  |                    |  |
		/// |  |                    |  |
		/// +--+--------------------+--+
		/// |  |          b         |  |
		/// +--+--------------------+--+
		/// 
		///      0%              100%
		///  <----------32 pxl---------->
		///  
		///  
		///  
		///  Part:      Dimension: 
		///  a          2x2
		///  b          28x2                
		///  c          28x28              
		/// </param>
		/// <param name="imageCollection">
		/// The image collection to load the image from.
		/// </param> 
		/// <param name="alpha">
		/// An alpha for the background image.
		/// </param>
		public WindowBackground get (string filename, gameobject.ImageCollection imageCollection, float alpha)
		{
			// A repeated name returns the cached instance, so the alpha passed on later calls has
			// no effect.
			for (int i = 0; i < index; i++)
			{
				if (filename.Equals(backgroundsNames[i]))
				{
					return backgrounds[i];
				}
			}
			
			// Any name containing "_9p" is loaded as a nine-patch. Every other name is loaded as a
			// plain image.
			if (engine.adapters.StaticHolder.stringFunctions.contains (filename, "_9p"))
			{
				backgrounds[index] = new NinePatchBackground (imageCollection.getImage(filename), filename, alpha);
			}
			else
			{
				backgrounds[index] = new ImageBackground (imageCollection.getImage(filename), filename, alpha);
			}
			
			// The name goes into the same slot as its background so the lookup loop can pair them.
			// Each distinct name uses up one slot of the capacity.
			backgroundsNames[index] = filename;
			index++;
			
			return backgrounds[index-1];
		}
	}
}
