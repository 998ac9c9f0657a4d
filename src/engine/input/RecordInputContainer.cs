/*
 * Stores timed button changes in a fixed pool of RecordInput objects that are filled again and
 * again, and writes them out as text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using com.alrania.engine.adapters;

namespace com.alrania.engine.input
{
	/// <exlude/>
	public class RecordInputContainer
	{
		// number of serialized input objects currently in the inputs array.
		public int index;
		
		// the actual array for recorded input objects.
		public RecordInput[] inputs;
		
		public RecordInputContainer (int capacity)
		{
			inputs = new RecordInput[capacity];
			
			for (int i = 0; i < capacity; i++)
			{
				inputs[i] = new RecordInput();
			}
		}
		
		public void clear ()
		{
			index = 0;
		}
		
		/// <summary>
		/// Returns false when the input was stored and true when the pool is full and the input was
		/// dropped.
		/// </summary>
		public bool add (int time, int button, bool value)
		{
			if (index < inputs.Length)
			{
				inputs[index].button = button;
				inputs[index].time = time;
				inputs[index].value = value;
				index++;
				
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Each entry becomes a line such as "120:3=true;", and the count is reset once the text is
		/// saved.
		/// </summary>
		public void saveAndClear (string filename)
		{
			string content = "";
			
			for (int i = 0; i < index; i ++)
			{
				// Time:Button=true;
				
				content += inputs[i].time + ":" + inputs[i].button + "="+ (inputs[i].value ? "true" : "false") + ";\n";
			}
			
			StaticHolder.resources.saveString (content, filename);
			
			index = 0;
		}
	}
}
