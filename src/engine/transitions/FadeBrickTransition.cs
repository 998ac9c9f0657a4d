using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.statehandling;
using com.alrania.engine.font;
using com.alrania.engine.input;

namespace com.alrania.engine.transitions
{
	/// <summary>
	/// A transition that display several bricks in the first half of the transition time,
	/// and in the second half, moves the bricks off screen one by one.
	/// </summary>
	public class FadeBrickTransition : Transition
	{
		/// <summary>
		/// Mode for the transition. Must be in TRANISTION_IN (0) or TRANSITION_OUT (1)
		/// </summary>
		private int mode;
		
		/// <summary>
		/// The attay to store the images for the bricks.
		/// </summary>
		private Image2D[] images;
		
		/// <summary>
		/// The listener, who should be informed when the transition completes for transitioning in
		/// </summary>
		private TransitionListener listener;
		
		/// <summary>
		/// Initial and remaining time for transitioning.
		/// </summary>
		private int initTime, time;
		
		/// <summary>
		/// Number of columns and rows for the transition
		/// </summary>
		private int w, h;
		
		private int screenWidth;
		
		/// <summary>
		/// The z value to draw the images at
		/// </summary>
		private float z;
		
		/// <summary>
		/// The widht and height of the passed images.
		/// </summary>
		private int iw, ih;
		
		/// <summary>
		/// Creatse a new FadeBrickTransition with the given images and properties.
		/// </summary>
		/// <param name='image'>
		/// A first block image.
		/// </param>
		/// 
		/// <param name='image2'>
		/// A second block image.
		/// </param>
		/// 
		/// <param name='image3'>
		/// A third block image.
		/// </param>
		public FadeBrickTransition (Image2D image, Image2D image2, Image2D image3, int screenWidth, int screenHeight, float z)
		{
			// A five-slot pattern of image2, image, image3, image, image2. The index + j offset
			// shifts each row by one slot, which staggers the bricks diagonally.
			images = new Image2D[5];
			
			images[0] = image2;
			images[1] = image;
			images[2] = image3;
			images[3] = image;
			images[4] = image2;
			
			// The grid is sized from the first image, so the other two images are drawn on the
			// same cell size.
			iw = image.getWidth();
			ih = image.getHeight();
			
			this.z = z;
			
			this.screenWidth = screenWidth;
			
			// Integer division. For example, 800 / 32 gives 25 columns, and any leftover strip is
			// not covered.
			w = screenWidth/image. getWidth ();
			h = screenHeight / image.getHeight ();
		}
		
		/* !doc! method overriden from iface,se doc of Transition for more info.
		 */ 
		public void transitionIn (int time, TransitionListener listener)
		{
			this.listener = listener;
			this.time = time;
			this.initTime = time;
			
			this.mode = 0;
		}
		
		/* !doc! method overriden from iface,se doc of Transition for more info.
		 */ 
		public void transitionOut ()
		{
			this.time = initTime;
			
			this.mode = 1;
		}

		/// <summary>
		/// Counts down once per update. At 0 in the in phase it notifies the listener and restarts
		/// in the out phase with the same duration. It returns true only when the out phase ends.
		/// time must start above 0.
		/// </summary>
		public bool update (Engine engine)
		{
			time--;
			
			if (time == 0)
			{
				if (mode == 0)
				{
					listener.transitionInDone (this, engine);
					transitionOut();
				}
				else
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Draw the transition.
		/// </summary>
		public void draw ()
		{
			int index = 0;

			if (mode == 0)
			{
				// The number of visible rows grows from 1 to h + 1 as time runs down. For example,
				// with h = 15 at half time, fw is 7.5, so 8 rows are drawn.
				float fw = h * ((float)(1 - time / (float)initTime));
				
				for (int j = 0; j < (int)fw + 1; j++)
				{
					for (int i = 0; i < w; i++)
					{
						images[(index + j) % 5].draw (i * iw, j * ih, -iw / 2, -ih / 2, 0, 1, 1, 1, 1, 1, z, 1, 1, 1, false);
						index++;
					}
				}
				
				return;
			}

			if (mode == 1)
			{
				for (int j = 0; j < (h); j++)
				{
					for (int i = 0; i < w; i++)
					{
						// The offset grows from 0 to screenWidth. Even rows slide left and odd
						// rows slide right.
						float factor = ((float)(screenWidth * (1 - time / (float)initTime)));
						
						if (j % 2 == 0)
						{
							factor *= -1;
						}
						
						images[(index + j) % 5].draw (factor + i * iw, j * ih, -iw / 2, -ih / 2, 0, 1, 1, 1, 1, 1, z, 1, 1, 1, false);
						index++;
					}
				}
				return;
			}
		}
	}
}
