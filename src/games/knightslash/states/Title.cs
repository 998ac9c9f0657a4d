/*
 * Shows a title screen with a scrolling, colour-fading background, a title object and New Game and
 * Continue buttons. init resets the game objects, starts the music, turns on the buttons and
 * starts the first fade. Then update and draw run each frame. A button press only fills result and
 * sets changeState, and the next update makes the state change.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;
using com.alrania.engine.statehandling;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.animation;
using com.alrania.games.knightslash.shop;

using System;
using com.alrania.engine;

namespace com.alrania.games.knightslash.states
{
	public class Title : State, ButtonActionReceiver
	{ 
		private const int NEW_GAME = 0;
		private const int CONTINUE = 1;
		private const int FADE_TIME = 60;
		
		private Font largeFont, smallFont;
		
		private Buttons buttons;
		
		private bool changeState;
		
		private Image2D backgroundImage, backgroundFadeImage;
		
		private InterpolationType interpolation;
		
		private int fadeTime;
		
		/// <summary>
		/// The title image
		/// </summary>
		private GameObject titleInit = new GameObject();
		
		/// <summary>
		/// The title object.
		/// </summary>
		private GameObject titleObject = new GameObject();
		
		/// <summary>
		/// And a script, if we need one.
		/// </summary>
		private Script script = new Script();
		
		private ColorFormatedText title = new ColorFormatedText ("Knight Game!");
		
		private StateResult result = new StateResult (5);
		
		private KnightSlash main;
		
		private V2 backgroundPosition = new V2();
		
		private V2 pos = new V2();

		private V3 rgb = new V3();

		private V3 fromRgb = new V3();

		private V3 deltaRgb = new V3();
		
		private SoundAdapter music;

		public Title (KnightSlash main, com.alrania.engine.Engine engine, Font largeFont, Font smallFont, InterpolationType interpolation)
		{
			this.main = main;
			
			this.largeFont = largeFont;
			
			this.smallFont = smallFont;
			
			this.interpolation = interpolation;
			
			this.music = engine.musicCollection.get ("music/Piglet-1.mp3");
			
			titleInit.setProperties(engine.getGameObjectPropertiesCollection().get ("title.g2d"));

			titleInit.position.x = 400;
			titleInit.position.y = 100;
			titleInit.z = 3;
			
			titleObject.init (0, titleInit, script, 0);
			
			buttons = new Buttons (engine, 3, smallFont);
			
			buttons.add (NEW_GAME, "New Game", true);
			buttons.add (CONTINUE, "Continue", false);

			backgroundImage = engine.imageCollection.getImage ("bkg_castle_half.png");
			backgroundFadeImage = engine.imageCollection.getImage ("bkg_fade.png");						
		}
		
		/* !doc! method implements from interface, see actual interface for more info. 
		 */
		public void update (StateManager stateManager, com.alrania.engine.Engine engine, WindowInputHelper[] inputAdapters)
		{
			// The change is deferred to the start of the next update, and the buttons are turned
			// off before stateManager.change is called.
			if (changeState)
			{
				changeState = false;

				buttons.deActivateAll();
				
				stateManager.change (0, result);
			}
			
	    	// On input 14 the ad is hidden and the last touch position is passed to the buttons
	    	// for hit testing.
	    	if (inputAdapters[0].isPressedUnrepeated (14))
	    	{	
	    		StaticHolder.resources.showAd(false);
	    		
	    		buttons.pressed ((int) inputAdapters[0].getLastTouch().x, (int) inputAdapters[0].getLastTouch().y);
	    	}

			engine.gameObjectManager.updateSimple (titleObject);
			
			buttons.update();
			
			// fadeTime counts up to FADE_TIME; on reaching 60 newFade resets it to 0 and picks a
			// new target colour.
			fadeTime++;
			
			if (fadeTime == FADE_TIME)
			{
				newFade();
			}
			
			// rgb goes from fromRgb towards fromRgb + deltaRgb as the interpolation multiplier
			// moves with fadeTime over the 60 frames.
			float v = interpolation.getMultiplier (fadeTime, FADE_TIME);
			
			rgb.x = deltaRgb.x * v + fromRgb.x;
			rgb.y = deltaRgb.y * v + fromRgb.y;
			rgb.z = deltaRgb.z * v + fromRgb.z;
			backgroundPosition.x += 1;
		}
		
		/// <summary>
		/// Starting from the current rgb keeps the colour from jumping. Each channel's target is
		/// 0.3 plus a random value times 0.7, and deltaRgb holds target minus start.
		/// </summary>
		private void newFade ()
		{
			fadeTime = 0;
			
			fromRgb.init (rgb);
			
			deltaRgb.x = 0.3f + (float)StaticHolder.math.random () * 0.7f - fromRgb.x;
			deltaRgb.y = 0.3f + (float)StaticHolder.math.random () * 0.7f - fromRgb.y;
			deltaRgb.z = 0.3f + (float)StaticHolder.math.random () * 0.7f - fromRgb.z;
		}

		/* !doc! method implements from interface, see actual interface for more info. 
		 */
		public void init (com.alrania.engine.Engine engine, StateResult result)
		{
			engine.gameObjectManager.clearAll();
			
			engine.musicCollection.stopAll();
			
			music.play (1, true);
			
			buttons.activate (NEW_GAME, 400, 200, this);
			
			// Continue is shown, and the ad is turned on, only when a save file exists.
			if (hasSavedGAME())
			{
				buttons.activate (CONTINUE, 400, 300, this);
				
				
				StaticHolder.resources.showAd(true);
			}
			
			newFade();
		}
		
		private bool hasSavedGAME ()
		{
			return main.saveStateHandler.gotSaveFile;
		}
		
		/* !doc! method implements from interface, see actual interface for more info. 
		 */
		public void draw (com.alrania.engine.Engine engine)
		{
			//Draw background
			pos.init (backgroundPosition);
			// The offset wraps every 800 scroll steps and is halved, so with backgroundPosition.x
			// of 1000 it is 100, and the copies are drawn at -100, 300 and 700.
			pos.x %= 800;
			pos.x /= 2;
			backgroundImage.draw ( -pos.x, 0, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
			backgroundImage.draw ( -pos.x + 400, 0, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
			backgroundImage.draw ( -pos.x + 800, 0, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);

			// The second row repeats the three copies 240 pixels lower.
			backgroundImage.draw ( -pos.x, 240, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
			backgroundImage.draw ( -pos.x + 400, 240, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
			backgroundImage.draw ( -pos.x + 800, 240, -backgroundImage.getWidth()/2, -backgroundImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0, rgb.x, rgb.y, rgb.z, false);
			
			// The fade overlay uses z 0.01, above the background's z of 0.
			backgroundFadeImage.draw (0, 0, -backgroundFadeImage.getWidth()/2, -backgroundFadeImage.getHeight() / 2, 0, 1, 1, 1, 1, 1, 0.01f, 1, 1, 1, false);
			
			engine.gameObjectManager.drawSimple (titleObject);
			
			buttons.draw();
		}

		/* (non-Javadoc)
		 * @see com.alrania.games.knightslash.shop.ButtonActionReceiver#actionFired(com.alrania.engine.statehandling.StateManager, com.alrania.engine.Engine, java.lang.String, java.lang.String, int)
		 */
		public void actionFired (StateManager stateManager, com.alrania.engine.Engine engine, string action, string parameter, int controllerIndex)
		{
		}

		/* (non-Javadoc)
		 * @see com.alrania.games.knightslash.shop.ButtonActionReceiver#buttonPressed(int)
		 */
		public bool buttonPressed (int id)
		{
			if (id == NEW_GAME)
			{
				// New Game and Continue write the same keys 0, 1 and 2 into result but swap which
				// of keys 1 and 2 gets the value 1.
				result.reset();
				result.add (1, 1);
				result.add (2, 0);
				result.add (0, 0);

				changeState = true;
				
				return false; // Don't ask for a next level
			}
			if (id == CONTINUE)
			{
				result.reset();
				result.add (2, 1);
				result.add (1, 0);
				result.add (0, 0);
				
				changeState = true;
				
				return false; // Don't ask for a next level
			}
			
			return false;
		}
	}
}
