/*
 * Holds gamepad state for the engine as public fields that outside code writes each frame; the
 * getters only read those fields back. Vibration requests are only recorded, and touch input is
 * not supported.
 */
namespace GameEngine2D.AdapterImpls
{
	using InputAdapter = com.alrania.engine.adapters.InputAdapter;
	using V2 = com.alrania.engine.util.V2;
	using PlayerIndex = Microsoft.Xna.Framework.PlayerIndex;

	internal class InputAdapterImpl : InputAdapter
	{
		/// <summary>
		/// Which pad these fields belong to; nothing in this class reads it.
		/// </summary>
		public PlayerIndex gamePadIndex;

		public bool downButton;
		public bool upButton;
		public bool leftButton;
		public bool rightButton;
		public bool fireButton1;
		public bool fireButton2;
		public bool fireButton3;
		public bool fireButton4;
		public bool fireButton5;
		public bool fireButton6;
		public bool fireButton7;
		public bool fireButton8;
		public bool startButton;
		public bool backButton;

		/// <summary>
		/// Set by vibrate together with vibrationStrength and left for whoever reads these fields;
		/// this class never clears it and does not drive the hardware itself.
		/// </summary>
		public bool shouldVibrate;
		public float vibrationStrength;

		public virtual bool getLeftButton()
		{
			return leftButton;
		}

		public virtual bool getRightButton()
		{
			return rightButton;
		}

		public virtual bool getUpButton()
		{
			return upButton;
		}

		public virtual bool getDownButton()
		{
			return downButton;
		}

		public virtual bool getFireButton1()
		{
			return fireButton1;
		}

		public virtual bool getFireButton2()
		{
			return fireButton2;
		}

		public virtual bool getFireButton3()
		{
			return fireButton3;
		}

		public virtual bool getFireButton4()
		{
			return fireButton4;
		}

		public virtual bool getFireButton5()
		{
			return fireButton5;
		}

		public virtual bool getFireButton6()
		{
			return fireButton6;
		}

		public virtual bool getFireButton7()
		{
			return fireButton7;
		}

		public virtual bool getFireButton8()
		{
			return fireButton8;
		}

		public virtual bool getStartButton()
		{
			return startButton;
		}

		public virtual bool getBackButton()
		{
			return backButton;
		}

		public virtual void vibrate(float strength)
		{
			shouldVibrate = true;
			vibrationStrength = strength;
		}

		/// <summary>
		/// Touch is not supported: this always returns null and getTouched always returns false, so
		/// callers must cope with having no touch point.
		/// </summary>
		public virtual V2 getLastTouch()
		{
			return null;
		}

		public virtual bool getTouched()
		{
			return false;
		}
	}
}
