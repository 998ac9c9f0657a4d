/*
 * Holds the frames of one animation and maps an elapsed time to a frame index according to the
 * animation type. Frames come either from a single image or from a text descriptor that sets the
 * type, speed, frame count and, for ordered types, an explicit frame order. draw, getWidth and
 * getHeight all go through getFrameForTime, and a negative frame means nothing is drawn.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation
{
	public class AnimatedImage
	{
	   public const int MAX_NUM_FRAMES = 20;
	   public const int NONE = 0;
	   public const int LOOP = 1;
	   public const int ONCE_STAND = 2;
	   public const int ONCE_REMOVE = 3;
	   public const int PING_PONG = 4;
	   public const int ORDERED_LOOP = 5;
	   public const int ORDERED_STAND = 6;
	   public const int REVERSE_LOOP = 7;

		private Image2D[] images;
		private int animationType;
		/// <summary>
		/// Time units per frame, and frameTime is divided by it.
		/// </summary>
		private int speed = 60;
		private int[] orderedFrames;
		private string filename;

		public AnimatedImage(Image2D image, string filename)
		{
			images = new Image2D[1];
			images[0] = image;
			this.filename = filename;
		}

		public AnimatedImage(AnimatedImage animatedImage)
		{
			copy(animatedImage);
		}

		public AnimatedImage(string filename, ImageCollection imageCollection)
		{
			this.filename = filename;
			// The descriptor's first row gives the type name, speed and frame count; a type name
			// that matches none of the checks leaves animationType at NONE.
			string tmp = StaticHolder.resources.getPropertyFilename("images/" + filename);
			string[][] data = StaticHolder.resources.loadTextDataFileAsString(tmp);
			
			string animType = data[0][0];
			if ("LOOP".Equals(animType))
			{
				animationType = LOOP;
			}
			if ("ONCE_STAND".Equals(animType))
			{
				animationType = ONCE_STAND;
			}
			if ("ONCE_REMOVE".Equals(animType))
			{
				animationType = ONCE_REMOVE;
			}
			if ("PING_PONG".Equals(animType))
			{
				animationType = PING_PONG;
			}
			if ("ORDERED_LOOP".Equals(animType))
			{
				animationType = ORDERED_LOOP;
			}
			if ("ORDERED_STAND".Equals(animType))
			{
				animationType = ORDERED_STAND;
			}
			speed = StaticHolder.resources.parseIntFromString(data[0][1]);
			int frameCount = StaticHolder.resources.parseIntFromString(data[0][2]);

			// Ordered types take their frame order from column 3 of every row, so the order has
			// one entry per row.
			if (animationType >= ORDERED_LOOP)
			{
				int numStrings = data.Length;
				orderedFrames = new int[numStrings];
				for (int i = 0; i < numStrings; i++)
				{
					int f = StaticHolder.resources.parseIntFromString(data[i][3]);
					orderedFrames[i] = f;
				}
			}

			images = new Image2D[frameCount];
			string animationFilename = StaticHolder.resources.getAnimationFilename(filename);
			// Frame i is looked up as the animation filename followed by i and .png; for example,
			// frame 2 of walk is walk2.png.
			for (int i = 0; i < frameCount; i++)
			{
				images[i] = imageCollection.getImage(animationFilename + i + ".png");
			}
		}

      public void setAnimationType(int animationType)
      {
         this.animationType = animationType;
      }

      /// <summary>
      /// Shares the source's arrays rather than cloning them, so a later replaceImage on either
      /// instance changes the frames of both.
      /// </summary>
      public void copy(AnimatedImage copy)
		{
      images = new Image2D[copy.images.Length];
      animationType = copy.animationType;
      speed = copy.speed;
      images = copy.images;
      orderedFrames = copy.orderedFrames;
      filename = copy.filename;
		}

      public void draw(float x, float y, float pivotX, float pivotY, float rotation, 
         int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, 
         int frameTime, float r, float g, float b, bool objectHitOverlayEffect)
		{
			int frame = getFrameForTime(frameTime);
			if (frame >= 0)
			{   
            images[frame].draw(x, y, pivotX, pivotY, rotation, mirrorX, mirrorY, alpha, scaleX, scaleY, z, r, g, b, objectHitOverlayEffect);
			}
		}

		public int getWidth(int frameTime)
		{
			int frame = getFrameForTime(frameTime);
			// Once ONCE_REMOVE has ended, the size is taken from the last frame.
			if (frame < 0)
			{
				frame = images.Length - 1;
			}
			return images[frame].getWidth();
		}

		public int getHeight(int frameTime)
		{
			int frame = getFrameForTime(frameTime);
			if (frame < 0)
			{
				frame = images.Length - 1;
			}
         return images[frame].getHeight();
		}

		/// <summary>
		/// With speed 60, four images and frameTime 300, frame is 5. LOOP gives 1, ONCE_STAND gives
		/// 3 and ONCE_REMOVE gives -1. REVERSE_LOOP gives 2, and PING_PONG also gives 4 - 1 - 1 =
		/// 2, since 5 % 8 falls in the backward half.
		/// </summary>
		public int getFrameForTime(int frameTime)
		{
			if (animationType == NONE)
			{
				return 0;
			}
         if (animationType == ORDERED_LOOP)
         {
            int multiple = frameTime / speed;
            int frameWithInLoop = multiple % orderedFrames.Length;
            return orderedFrames[frameWithInLoop];
         }
         if (animationType == ORDERED_STAND)
         {
            int multiple = frameTime / speed;
            // Past the end of the order, the last listed frame is held.
            if (multiple >= orderedFrames.Length)
            {
               return orderedFrames[orderedFrames.Length-1];
            }
            else
            {
               return orderedFrames[multiple];
            }
         }

         int frame = frameTime/speed;
			if (animationType == REVERSE_LOOP)
			{
				return images.Length - (frame % images.Length) - 1;
			}

			// Until the last image is passed, every remaining type returns the raw frame index.
			if (frame >= images.Length)
			{
				if (animationType == PING_PONG)
				{
					if ((frame % (images.Length * 2)) >= images.Length)
					{
						return images.Length - (frame % images.Length) - 1;
					}
					else
					{
						return frame % images.Length;
					}
				}
				else if (animationType == LOOP )
				{
					return frame % images.Length;
				}
				else if (animationType == ONCE_STAND)
				{
					return images.Length - 1;
				}
				else if (animationType == ONCE_REMOVE)
				{
					return -1;
				}
			}
			return frame;
		}

		/// <summary>
		/// Only the first frame is replaced, and only when this animation was built from
		/// oldImageName.
		/// </summary>
		public void replaceImage(string oldImageName, Image2D newImage)
		{
			if (filename.Equals(oldImageName))
			{
				images[0] = newImage;
			}
		}
	}
}
