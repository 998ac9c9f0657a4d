/*
 * InputState copies the live button array of a window input helper into its own 15-slot snapshot.
 * getDifference compares that snapshot with the live array. RecordInput pairs a time, a button and
 * a pressed value.
 */
namespace com.alrania.engine.input {
	
	public class RecordInput
	{
		public int time;
		public int button;
		public bool value;
	}

	public class InputState
	{
		
		private InputStateDifference inputStateDifference;
		
		public bool[] buttons;
		
		WindowInputHelper input;
		
		public InputState(WindowInputHelper input)
		{
			this.input = input;
			buttons = new bool[15];
			inputStateDifference = new InputStateDifference(15);
		}
		
		public void setState()
		{
			for (int i = 0; i < this.buttons.Length; i++)
			{
				setButton(i);
			}
		}
		
		public InputStateDifference getDifference()
		{
			inputStateDifference.update(this.buttons, input.button);
			return inputStateDifference;
		}
		
		public void setButton(int button)
		{
			this.buttons[button] = input.button[button];
		}
	}
}
