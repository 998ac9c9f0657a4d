/*
 * Window component that draws one line of colored text, with an optional background. The text is
 * fixed, parsed at construction, unless it contains "${". In that case reset fetches the text from
 * the engine callback using the raw string as the key. finalText is only set by reset, so reset
 * must run before draw. Drawing adds the parent's x and y, and centering replaces the own position
 * on that axis.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem
{
	public class WindowText : WindowComponent
	{
		public WindowBackground background;
		public Font font;
		
		public ColoredCharacterIntArray text;
		private V2 position;
		private V2 size;
		private bool centeredX;
		private bool centeredY;
		private bool visible = true;
		public bool bold;
		private bool textFromCallback;
		private ColoredCharacterIntArray finalText;
		private ColorCollection colors;
		public int shadowOffset;
		public EngineColor color;
		public EngineColor shadowColor;
		public string colorAsText;
		public string shadowColorAsText;
		public string textName;	
		
		public WindowText(string text, Font font, bool bold, ColorCollection colors)
		{
			this.font = font;
			this.text = new ColorFormatedText(text, true).getColoredText();		
			this.bold = bold;
			this.colors = colors;
			this.textName = text;
			
			position = new V2();
			size = new V2();
			// Only the "${" marker is checked; the raw text is kept in textName as the lookup key.
			textFromCallback = StaticHolder.stringFunctions.contains(text, "${");
		}
		
		public void update()
		{
			if(!visible)
				return;
		}
		
		public void draw(int x, int y, float alpha, EngineCallback engineCallback, GameObjectManager gameObjectManager)
		{
			if (!visible)
				return;
			if(background != null)
			{
				// The background uses the stored position and size even when the text is centered.
				background.draw((int)position.x + x, (int)position.y + y, (int)size.x, (int)size.y, alpha);
			}
			int dx = x;
			int dy = y;
			if(centeredX)
			{
				// Centering ignores position.x and shifts left by half the text width. With 10
				// characters of width 8, dx becomes x - 40.
				dx -= finalText.size() * font.characterWidth / 2;			
			}
			else
			{
				dx += (int)position.x;
			}
			if(centeredY)
			{
				// Centering ignores position.y and shifts up by half the component height.
				dy -= (int)(size.y / 2);
			}
			else
			{
				dy += (int)position.y;				
			}
			
			// size.x divided by characterWidth is passed as a width in characters, so 200 / 8
			// gives 25.
			font.drawText(dx, dy, finalText, shadowOffset, (int)size.x / font.characterWidth, bold, alpha, shadowColor);
		}
		
		public void setPosition(int x, int y)
		{
			position.x = x;
			position.y = y;
		}
		
		public void setBackground(WindowBackground background)
		{
			this.background = background;
		}
		
		public void setSize(int w, int h)
		{
			size.x = w;
			size.y = h;
		}
		
		public bool isCenteredX()
		{
			return centeredX;
		}
		
		public bool isCenteredY()
		{
			return centeredY;
		}
		
		/// <summary>
		/// Text never consumes input.
		/// </summary>
		public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1)
		{
			return false;
		}

		public void setVisible(bool visible)
		{
			this.visible = visible;
		}

		public void setFocus(bool focus)
		{
			
		}

		public V2 getPosition()
		{
			return position;
		}

		public V2 getSize()
		{
			return size;
		}
		
		public void setCenteredX(bool c)
		{
			centeredX = c;
		}
		
		public void setCenteredY(bool c)
		{
			centeredY = c;
		}
		
		/// <summary>
		/// Text has no child components.
		/// </summary>
		public WindowComponent[] getChildren()
		{
			return null;
		}

		public void reset(EngineCallback engineCallback)
		{
			if(textFromCallback)
			{
				finalText = engineCallback.getText(textName); 
			}
			else
			{
				finalText = text;
			}
		}

		public bool isVisible()
		{
			return visible;
		}

		public void setColorFromText(string color)
		{
			// The color is looked up in the collection, and its name is kept in colorAsText.
			this.color = colors.get(color);
			this.colorAsText = color;
		}
		
		
		public void setShadowColorFromText(string shadowColor)
		{
			this.shadowColor = colors.get(shadowColor);
			this.shadowColorAsText = shadowColor;
		}
		
		public void setShadowOffset(int shadowOffset)
		{
			this.shadowOffset = shadowOffset;
		}
	}
}
