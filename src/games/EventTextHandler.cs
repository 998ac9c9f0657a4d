/*
 * Shows short labels, either a stored string picked by index or a number, that rise and fade out
 * over about 50 frames. A fixed pool of slots, sized by `simultaneous`, holds the live labels.
 * `activate` claims the first free slot, `handle` ages every active slot once per frame, and
 * `draw` renders the active ones. Strings must be stored with `addText` before any `activate` call
 * that uses their index.
 */
using com.alrania.engine;
using com.alrania.engine.font;
using com.alrania.engine.util;
namespace com.alrania.games
{

	public class EventTextHandler
	{
		private string[] eventTexts;
		private EventText[] eventTextData;
		private CharacterIntArray[] eventTextInts;

		/// <summary>
		/// `capacity` sizes the string table and `simultaneous` sizes the slot pool; each slot gets
		/// its own five-character buffer, used only for number labels.
		/// </summary>
		public EventTextHandler(int capacity, int simultaneous)
		{
			eventTextData = new EventText[simultaneous];
			eventTextInts = new CharacterIntArray[simultaneous];
			for (int i = 0;i < eventTextData.Length;i++)
			{
				eventTextData[i] = new EventText();
				eventTextInts[i] = new CharacterIntArray(5);
			}
			eventTexts = new string[capacity];
		}

		public void addText(int index, string text)
		{
			eventTexts[index] = text;
		}

		public void activate(Engine e, int index, float x, float y)
		{
			activate(e, index, -1, x, y, false);
		}

		public void activate(Engine e, float x, float y, int score)
		{
			activate(e, -1, score, x, y, true);
		}

		/// <summary>
		/// Takes the first inactive slot; if every slot is busy, the request is dropped without
		/// notice. `text` is read only when `integer` is true, and `index` is read only when it is
		/// false. x is centred by subtracting half the label's width in the same font that `draw`
		/// uses.
		/// </summary>
		public void activate(Engine e, int index, int text, float x, float y, bool integer)
		{
			for (int i = 0;i < eventTextData.Length;i++)
			{
				if (!eventTextData[i].active)
				{
					eventTextData[i].active = true;
					eventTextData[i].textIndex = index;
					eventTextData[i].y = y;
					eventTextData[i].scale = 1;
					eventTextData[i].alpha = 1;
					eventTextData[i].integer = integer;
					if (integer)
					{
						eventTextInts[i].reset();
						eventTextInts[i].add(text);
						// Number labels are measured and drawn with font1616.png, and string
						// labels with font.png; if one font changes, the other call must change to
						// match.
						eventTextData[i].x = x - (e.getFontCollection().getFont("font1616.png").getWidth(eventTextInts[i]) / 2);
					}
					else
					{
						eventTextData[i].x = x - (e.getFontCollection().getFont("font.png").getWidth(eventTexts[index]) / 2);
					}
					return;
				}
			}
		}

		public void handle(Engine e)
		{
			for (int i = 0; i < eventTextData.Length; i++)
			{
				if (eventTextData[i].active)
				{
					// Alpha falls by 0.02 per frame from 1, so a label lasts about 50 frames and
					// rises about 40 pixels.
					eventTextData[i].alpha -= 0.02f;
					eventTextData[i].y -= 0.8f;
					if (eventTextData[i].alpha <= 0)
					{
						// Alpha is clamped to 0 so the slot's leftover value never goes negative.
						eventTextData[i].alpha = 0;
						eventTextData[i].active = false;
					}
				}
			}
		}

		public void draw(Engine e)
		{
			for (int i = 0; i < eventTextData.Length; i++)
			{
				if (eventTextData[i].active)
				{
					if (eventTextData[i].integer)
					{
						e.getFontCollection().getFont("font1616.png").drawText((int)eventTextData[i].x, (int)eventTextData[i].y, eventTextInts[i], 0, Font.BLACK, Font.WHITE, eventTextData[i].alpha);
					}
					else
					{
						e.getFontCollection().getFont("font.png").drawText((int)eventTextData[i].x, (int)eventTextData[i].y, eventTexts[eventTextData[i].textIndex], 0, Font.BLACK, Font.WHITE, eventTextData[i].alpha);
					}
				}
			}
		}
	}

}
