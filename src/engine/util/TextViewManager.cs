/*
 * Keeps a fixed pool of floating text views drawn with one font. add reuses the first view whose
 * time is 0 and silently drops the text when none is free. draw and update touch only views whose
 * time is above 0.
 */
namespace com.alrania.engine.util
{
	using com.alrania.engine.font;

	public class TextViewManager
	{

		public TextView[] textViews;

		private Font font;

		public TextViewManager(int capacity, int textCapacity, Font font)
		{
			textViews = new TextView[capacity];
			for (int i = 0; i < capacity; i++)
			{
				textViews[i] = new TextView(textCapacity);
			}
			this.font = font;
		}

		public void add(ColoredCharacterIntArray text, V2 position, V2 movement, float maxTime)
		{
			for (int i = 0; i < textViews.Length; i++)
			{
				if (textViews[i].textViewTime == 0)
				{
					textViews[i].init(text, position, movement, maxTime);
					break;
				}
			}
		}

		public void draw()
		{
			for (int i = 0; i < textViews.Length; i++)
			{
				if (textViews[i].textViewTime > 0)
				{
					// Always drawn in dark gray, with each view's own alpha.
					font.drawAnchoredText((int)textViews[i].textViewPosition.x, (int)textViews[i].textViewPosition.y, textViews[i].text, 0, Font.DARK_GRAY, textViews[i].getAlpha(), 2);
				}
			}
		}

		public void update()
		{
			for (int i = 0; i < textViews.Length; i++)
			{
				if (textViews[i].textViewTime > 0)
				{
					textViews[i].update();
				}
			}
		}
	}

}
