/*
 * Exposes one controller as boolean button queries, plus touch state, the last touch position as a
 * V2 and a vibrate call.
 */
using System.Runtime;
using com.alrania.engine.util;
namespace com.alrania.engine.adapters
{
	public interface InputAdapter
	{
		bool getLeftButton();
		bool getRightButton();
		bool getUpButton();
		bool getDownButton();
		bool getFireButton1();
		bool getFireButton2();
		bool getFireButton3();
		bool getFireButton4();
		bool getFireButton5();
		bool getFireButton6();
		bool getFireButton7();
		bool getFireButton8();
		bool getStartButton();
		bool getBackButton();
		bool getTouched();
		V2 getLastTouch();
		void vibrate(float strength);
	}
}
