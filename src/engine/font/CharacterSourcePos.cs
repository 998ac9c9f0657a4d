/*
 * A plain pair of integer x and y fields with no behavior.
 */
namespace com.alrania.engine.font
{
	public class CharacterSourcePos
	{
		public int x;
		public int y;
	}
}
