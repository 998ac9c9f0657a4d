namespace com.alrania.engine.background
{
	/// <summary>
	/// A class to contain informations on how parallax layers should appear on the screen.
	/// A background layer can have its own, individual z value, and its own positionMultiplicator.
	/// The positionMultiplicator is responsible for scrolling each layer a little bit slower or faster than others.
	/// So one can achive the parallax effect.
	/// </summary>
	public class LayerProperties
	{
		/// <summary>
		/// z is the draw depth. The multipliers scale the scroll position per axis, so values below
		/// 1 scroll slower.
		/// </summary>
		public float z;
		public float positionMultiplicatorX;
		public float positionMultiplicatorY;
	}
}
