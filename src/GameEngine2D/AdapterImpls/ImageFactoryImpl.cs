/*
 * Loads engine images as XNA textures from the content pipeline under resources/. It can also
 * supply a blank 8x8 placeholder texture on the shared graphics device.
 */
namespace GameEngine2D.AdapterImpls
{
	using Image2D = com.alrania.engine.adapters.Image2D;
	using Image2DFactory = com.alrania.engine.adapters.Image2DFactory;
	using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

	internal class ImageFactoryImpl : Image2DFactory
	{
		private Game1 game1;

		public ImageFactoryImpl(Game1 game1)
		{
			this.game1 = game1;
		}

		public virtual Image2D create(string filename)
		{
			// The last four characters, the extension, are removed, so "ship.png" loads asset
			// "resources/ship"; a name shorter than four characters makes Substring throw.
			string f = "resources/" + filename.Substring(0,(filename.Length-4));
			System.Console.WriteLine("Image2D create: {0} ", f);
			return new Image2DImpl(game1.Content.Load<Texture2D>(f));
		}

		public virtual Image2D createNullImage()
		{
			return new Image2DImpl(new Texture2D(Image2DImpl.gd, 8, 8));
		}
	}
}
