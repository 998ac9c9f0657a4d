/*
 * Builds and hands out the platform adapters the engine uses. The image factory and resources are
 * built from the Game1 instance, the math and string helpers take no arguments, and the input
 * adapters are the array passed in. Each getter returns the same instance on every call, and
 * getInput indexes straight into that array, so an out-of-range index throws.
 */
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls
{
	/// <summary>
	/// The .NET implementation for the AdapterCollection class.
	/// </summary>
	public class AdapterCollectionImpl : AdapterCollection{
		private Image2DFactory imageFactory;
		private InputAdapter[] inputAdapter;
		private Math math;
		private StringFunctionAdapter stringFunctions;
		
		/// <summary>
		/// Public as well as returned by getResources, so callers that hold this concrete class can
		/// reach members beyond the Resources interface.
		/// </summary>
		public ResourcesImpl resources;


        public AdapterCollectionImpl(Game1 game, InputAdapter[] inputAdapter) {
			this.imageFactory = new ImageFactoryImpl(game);
            this.inputAdapter = inputAdapter;
            this.math = new MathAdapterImpl();
            this.stringFunctions = new StringFunctionAdapterImpl();
            resources = new ResourcesImpl(game);
        }
		
		public Image2DFactory getImage2DFactory() {
			return imageFactory;
		}

		public Resources getResources() {
			return resources;
		}

		public InputAdapter getInput(int index) {
			return inputAdapter[index];
		}

		public Math getMath() {
			return math;
		}

		public StringFunctionAdapter getStringFunctions() {
			return stringFunctions;
		}

		public InputAdapter[] getInputs() {
			return inputAdapter;
		}
	}
}
