/*
 * Loads each image once through the factory and caches it by file name in two parallel arrays, so
 * later lookups of the same name return the same Image2D. Lookups without a folder read from
 * "images", and a separate null image is created once at construction.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject
{
    public class ImageCollection
    {
        public const int MAX_NUM_IMAGES = 350;
        private Image2DFactory imageFactory;
        private Image2D nullImage;
        private String[] imageNames;
        private Image2D[] images;
        private int numImages;

        public ImageCollection(Image2DFactory imageFactory)
        {
            this.imageFactory = imageFactory;
            imageNames = new String[MAX_NUM_IMAGES];
            images = new Image2D[MAX_NUM_IMAGES];
            nullImage = imageFactory.createNullImage();
        }

        public Image2D getImage(String imageFilename)
        {
            return getImage(imageFilename, "images");
        }

        /// <summary>
        /// Searches the cached names in order. On a miss, the image is loaded from otherFolder +
        /// "/" + name and stored in the next free slot. The key is the file name alone, so once a
        /// name is cached it is returned from the cache whatever folder is passed later.
        /// </summary>
        public Image2D getImage(String imageFilename, String otherFolder)
        {
            int i;
            for (i = 0; i < numImages; i++)
            {
                if (imageFilename.Equals(imageNames[i]))
                {
                    return images[i];
                }
            }
            images[numImages] = imageFactory.create(otherFolder + "/" + imageFilename);
            imageNames[numImages++] = imageFilename;
            return images[numImages - 1];
            
        }

        public Image2D getNullImage()
        {
            return nullImage;
        }
    }
}
