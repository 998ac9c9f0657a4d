/*
 * Keeps named windows in fixed arrays and tracks the current one purely by visibility, with the
 * first visible window counting as current. Showing a window by name hides all the others and
 * pushes the previous current window onto a bounded back-stack, which showWindowFromStack pops to
 * return to it. update runs windows in registration order and stops at the first one that handles
 * input.
 */
namespace com.alrania.engine.windowsystem
{
	using System;
	using com.alrania.engine.gameadapters;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.input;
	using com.alrania.engine.util;

	public class WindowCollection
	{

		public WindowComponent[] windows;
		public string[] windowNames;
		/// <summary>
		/// Number of registered windows; every loop stops here.
		/// </summary>
		public int index;
		private WindowInputHelper input0;
		private WindowInputHelper input1;

		private EngineCallback engineCallback;

		public WindowCollection(int capacity, int stackCapacity, EngineCallback engineCallback, WindowInputHelper input0, WindowInputHelper input1)
		{
			windows = new WindowComponent[capacity];
			windowNames = new string[capacity];
			this.input0 = input0;
			this.input1 = input1;
			this.engineCallback = engineCallback;

			windowStack = new WindowComponent[stackCapacity];
		}

		public void clear()
		{
			for (int i = 0; i < index; i++)
			{
				windows[i].reset(engineCallback);
			}
		}

		/// <summary>
		/// An empty name clears the back-stack. If no window matches the name, every window ends up
		/// hidden and nothing is pushed.
		/// </summary>
		public void showWindow(string windowName, bool shouldClear)
		{
			if ("".Equals(windowName))
			{
				clearStack();
			}

			WindowComponent lastWindow  = getCurrentWindow();

			for (int i = 0; i < index; i++)
			{
				windows[i].setVisible(false);
			}

			if (shouldClear)
			{
				clear();
			}

			for (int i = 0; i < index; i++)
			{
				if (windowName.Equals(windowNames[i]))
				{
					// Pushes the window that was visible before the call, which is null when none
					// was.
					pushToStack(lastWindow);
					windows[i].reset(engineCallback);
					windows[i].setVisible(true);
					break;
				}
			}
		}

		/// <summary>
		/// A name already registered is ignored, and the first window with that name is kept.
		/// </summary>
		public void add(string name, WindowComponent window)
		{
			for (int i = 0; i < index; i++)
			{
				if (name.Equals(windowNames[i]))
				{
					return;
				}
			}

			windows[index] = window;
			windowNames[index] = name;
			index++;
		}
		
		public void draw(EngineCallback engineCallback, GameObjectManager gameObjectManager)
		{
			for (int i = 0; i < index; i++)
			{
				windows[i].draw(0, 0, 1, engineCallback, gameObjectManager);
			}
		}
		
		public void update()
		{
    
			for (int i = 0; i < index; i++)
			{
				windows[i].update();
				// Windows after one that reports handled input are not updated this frame.
				if (windows[i].checkForInputAction(input0, input1))
				{
					return;
				}
			}
		}

		public bool isWindowShown()
		{
			for (int i = 0; i < index; i++)
			{
				if (windows[i].isVisible())
				{
					return true;
				}
			}
    
			return false;
		}

		public bool isWindowShown(string name)
		{
			for (int i = 0; i < index; i++)
			{
				if (windows[i].isVisible() && name.Equals(windowNames[i]))
				{
					return true;
				}
			}
    
			return false;
		}

		public string getCurrentWindowName()
		{
			for (int i = 0; i < index; i++)
			{
				if (windows[i].isVisible())
				{
					return windowNames[i];
				}
			}
			return "";
		}
		public WindowComponent getCurrentWindow()
		{
			for (int i = 0; i < index; i++)
			{
				if (windows[i].isVisible())
				{
					return windows[i];
				}
			}
			return null;
		}
		

		private WindowComponent[] windowStack;
		private int stackIndex = 0;

		/// <summary>
		/// When the stack is full, the push is silently dropped.
		/// </summary>
		private void pushToStack(WindowComponent component)
		{
			if (stackIndex < windowStack.Length)
			{
				windowStack[stackIndex++] = component;
			}
		}
		/// <summary>
		/// Returns null on an empty stack and leaves the index at 0.
		/// </summary>
		private WindowComponent popFromStack()
		{
			stackIndex--;
			if (stackIndex >= 0)
			{
				return windowStack[stackIndex];
			}
			else
			{
				stackIndex = 0;
			}
			return null;
		}


		public void clearStack()
		{
			stackIndex = 0;
		}

		/// <summary>
		/// With an empty stack, or a null entry pushed earlier, returnWindow is null and no window
		/// is shown.
		/// </summary>
		public void showWindowFromStack()
		{
			for (int i = 0; i < index; i++)
			{
				windows[i].setVisible(false);
			}
			
			WindowComponent returnWindow = popFromStack();
			if (returnWindow != null)
			{
				returnWindow.reset(engineCallback);
				returnWindow.setVisible(true);
			}
		}

		/// <summary>
		/// Shifts every registered window by (dx, dy), truncating the result to ints.
		/// </summary>
		public void moveTopWindows(int dx, int dy)
		{
			V2 topWindowPos = new V2();
			for (int i = 0; i < index; i++)
			{
				topWindowPos = windows[i].getPosition();
				topWindowPos.x += dx;
				topWindowPos.y += dy;
				windows[i].setPosition((int)topWindowPos.x, (int)topWindowPos.y);
			}
		}

		/// <summary>
		/// Unlike the name overload, this leaves other windows visible and the stack untouched; a
		/// window that is not registered is not shown.
		/// </summary>
		public void showWindow(WindowComponent returnWindow)
		{
			for (int i = 0; i < index; i++)
			{
				if (returnWindow.Equals(windows[i]))
				{
					windows[i].reset(engineCallback);
					windows[i].setVisible(true);
					break;
				}
			}
		}
	}

}
