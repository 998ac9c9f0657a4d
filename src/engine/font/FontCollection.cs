using com.alrania.engine.adapters;

namespace com.alrania.engine.font
{
	/// <summary>
	/// A collection for Font instances. 
	/// This allows to reuse the same instance of font, so to store the same
	/// image only once.
	/// </summary>
	public class FontCollection
	{
		/// <summary>
		/// The maximum number of fonts that can be stored in this collection
		/// </summary>
		public const int MAX_FONTS = 5;
		
		/// <summary>
		/// Stored instances of fonts
		/// </summary>
		private Font[] fonts;
		
		/// <summary>
		/// For each instance of font there is a name in this array. 
		/// The name is equal to the name of the image file.
		/// </summary>
		private string[] fontNames;
		
		/// <summary>
		/// The number of loaded fonts
		/// </summary>
		private int index;

		private Image2DFactory image2dFactory;
		
		public FontCollection (Image2DFactory image2dFactory)
		{
			this.image2dFactory = image2dFactory;
			fonts = new Font[MAX_FONTS];
			fontNames = new string[MAX_FONTS];
		}
	
		/// <summary>
		/// Returns the instance of a font, with the specified name.
		/// If the font was not available it will get loaded from file.
		/// </summary>
		/// <param name="name">
		/// The name of an existent image file, without any folder prefix. The image will be searched
		/// in the fonts folder.
		/// </param>
		public Font getFont (string name)
		{
			// Linear lookup. A name that was already loaded returns the shared instance, so the
			// image is stored only once.
			for (int i = 0; i < index; i++)
			{
				if (name.Equals (fontNames[i]))
				{
					return fonts[i];
				}
			}
			
			// Load the font, if its not available
			Image2D font2IOAndroid = image2dFactory.create("fonts/"+name);
			
			Font font = new Font (font2IOAndroid, name);
			
			if (index < MAX_FONTS)
			{
				fonts[index] = font;
				
				fontNames[index] = name;
				
				index++;
			}
			
			return font;
		}
	}
}
