/*
 * Holds two integer option values, both starting at zero.
 */
namespace com.alrania.games.feathered
{
	public class OptionSettings
	{

		public int rotatedControls = 0;

		public int screenSize = 0;

		public OptionSettings ()
		{
		}
	}
}
