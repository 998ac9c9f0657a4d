 /*
  * Replays recorded button input as an InputAdapter. load parses lines of the form
  * time:button=value into TimeButtonInputCombo records and allocates 15 button states. Each frame,
  * updatePlayback applies the consecutive records for that frame, starting at a saved index, and
  * returns the index to resume from, or -1 once the recording is used up. The button getters read
  * the replayed states, while touch input and vibration are not replayed.
  */
 using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.input;
using com.alrania.engine.util;
namespace com.alrania.engine.input
{
	public class InputPlayBackAdapter : InputAdapter
	{
		public TimeButtonInputCombo[] tbic;
		public bool[] button;
		public bool touched = false;
		private V2 lastTouch;
		
		public InputPlayBackAdapter()
		{
			lastTouch = new V2();
		}
		
		public InputPlayBackAdapter(string file) : this()
		{
			load(file);
		}
		
		public virtual void load(string file)
		{
			button = new bool[15];
			string[] lines = split(file, "\n");
			tbic = new TimeButtonInputCombo[lines.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				tbic[i] = new TimeButtonInputCombo();
				string[] s = split(lines[i], ":");
				// A line without a colon, such as a trailing empty line, still takes a slot in
				// tbic but its record is left unfilled.
				if (s.Length > 1)
				{
					string[] s0 = split(s[1], "=");
					tbic[i].time = parseInt(s[0]);
					tbic[i].button = parseInt(s0[0]);
					// Only the exact text "true;" counts as pressed. Any other value, including
					// "true" without the semicolon, releases the button.
					tbic[i].value = "true;".Equals(s0[1]);
				}
			}
		}
		
		private int parseInt(string txt)
		{
			return StaticHolder.resources.parseIntFromString(txt);
		}
		
		private string[] split(string txt, string splitter)
		{
			return StaticHolder.stringFunctions.split(txt, splitter);
		}
		
		public virtual int updatePlayback(int frame, int lastIndex)
		{
			if (lastIndex == - 1)
			{
				return - 1;
			}
			// Records must be sorted by time. With times 5, 5, 9, lastIndex 0 and frame 5, two
			// buttons are set and 2 is returned; calling with frame 9 and index 2 then applies the
			// third record and returns -1.
			for (int i = lastIndex; i < tbic.Length; i++)
			{
				if (tbic[i].time == frame)
				{
					int b = tbic[i].button;
					bool v = tbic[i].value;
					button[b] = v;
				}
				else
				{
					return i;
				}
			}
			return - 1;
		}
		
		public virtual bool getLeftButton()
		{
			return button[WindowInputHelper.LEFT];
		}
		
		public virtual bool getRightButton()
		{
			return button[WindowInputHelper.RIGHT];
		}
		
		public virtual bool getUpButton()
		{
			return button[WindowInputHelper.UP];
		}
		
		public virtual bool getDownButton()
		{
			return button[WindowInputHelper.DOWN];
		}
		
		public virtual bool getFireButton1()
		{
			return button[WindowInputHelper.FIRE_1];
		}
		
		public virtual bool getFireButton2()
		{
			return button[WindowInputHelper.FIRE_2];
		}
		
		public virtual bool getFireButton3()
		{
			return button[WindowInputHelper.FIRE_3];
		}
		
		public virtual bool getFireButton4()
		{
			return button[WindowInputHelper.FIRE_4];
		}
		
		public virtual bool getFireButton5()
		{
			return button[WindowInputHelper.FIRE_5];
		}
		
		public virtual bool getFireButton6()
		{
			return button[WindowInputHelper.FIRE_6];
		}
		
		public virtual bool getFireButton7()
		{
			return button[WindowInputHelper.FIRE_7];
		}
		
		public virtual bool getFireButton8()
		{
			return button[WindowInputHelper.FIRE_8];
		}
		
		public virtual bool getStartButton()
		{
			return button[WindowInputHelper.START];
		}
		
		public virtual bool getBackButton()
		{
			return button[WindowInputHelper.BACK];
		}
		
		public virtual void vibrate(float strength)
		{
		}
		
		public virtual void clear()
		{
			// button stays null until load has run.
			if (button != null)
			{
				for (int i = 0; i < button.Length; i++)
				{
					button[i] = false;
				}
			}
		}
		
		public virtual V2 getLastTouch()
		{
			return this.lastTouch;
		}
		
		public virtual bool getTouched()
		{
			return touched;
		}
	}
}
