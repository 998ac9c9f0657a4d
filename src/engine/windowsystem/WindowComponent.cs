/*
 * A node in the window tree that holds position, size, background, visibility, focus and centering
 * flags. It draws itself at x, y with alpha, using the engine callback and object manager. It
 * checks two input helpers for actions, returning a bool, and exposes its children.
 */
using System.Runtime;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.util;
namespace com.alrania.engine.windowsystem
{
	public interface WindowComponent
	{
		void draw(int x, int y, float alpha, EngineCallback engineCallback, GameObjectManager gameObjectManager);
		void setPosition(int x, int y);
		void setSize(int w, int h);
		void setBackground(WindowBackground background);
		void setVisible(bool visible);
		void setFocus(bool focus);
		void update();
		V2 getPosition();
		V2 getSize();
		bool isCenteredX();
		bool isCenteredY();
		void setCenteredX(bool c);
		void setCenteredY(bool c);
		bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1);
		WindowComponent[] getChildren();
		void reset(EngineCallback engineCallback);
		bool isVisible();
	}
}
