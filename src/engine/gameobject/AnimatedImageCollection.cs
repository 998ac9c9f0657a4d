/*
 * Caches AnimatedImage wrappers by file name in two parallel arrays and loads through the
 * ImageCollection only on the first request for a name. getImage and getAnimation share the one
 * cache, so whichever of them first sees a name decides how that entry was built.
 */
namespace com.alrania.engine.gameobject
{
	using AnimatedImage = com.alrania.engine.gameobject.animation.AnimatedImage;

	public class AnimatedImageCollection
	{
		/// <summary>
		/// The arrays never grow, so callers must keep the number of distinct names at or below
		/// this.
		/// </summary>
		public const int MAX_NUM_IMAGES = 200;

		private ImageCollection imageCollection;
		private string[] imageNames;
		private AnimatedImage[] animatedImages;
		private int numImages;
		private AnimatedImage nullImage;

		public AnimatedImageCollection(ImageCollection imageCollection)
		{
			imageNames = new string[MAX_NUM_IMAGES];
			animatedImages = new AnimatedImage[MAX_NUM_IMAGES];
			this.imageCollection = imageCollection;
			// Built once with an empty name and shared by every caller of getNullImage.
			nullImage = new AnimatedImage(imageCollection.getNullImage(), "");
		}

		public virtual AnimatedImage getImage(string imageFilename)
		{
			// Linear search by exact string equality, so the cost grows with the number of cached
			// names; a null name throws on Equals.
			for (int i = 0; i < numImages; i++)
			{
				if (imageFilename.Equals(imageNames[i]))
				{
					return animatedImages[i];
				}
			}

			animatedImages[numImages] = new AnimatedImage(imageCollection.getImage(imageFilename), imageFilename);
			imageNames[numImages++] = imageFilename;

			return animatedImages[numImages - 1];
		}

		public virtual AnimatedImage getAnimation(string imageFilename)
		{
			for (int i = 0; i < numImages; i++)
			{
				if (imageFilename.Equals(imageNames[i]))
				{
					return animatedImages[i];
				}
			}

			animatedImages[numImages] = new AnimatedImage(imageFilename, imageCollection);
			imageNames[numImages++] = imageFilename;

			return animatedImages[numImages - 1];
		}

		public virtual AnimatedImage getNullImage()
		{
			return nullImage;
		}
	}
}
