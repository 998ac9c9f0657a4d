/*
 * Holds an object name paired with an integer element, with no behaviour.
 */
namespace com.alrania.games.kng
{
	public class ElementPair
	{
		public string objectName;
		public int element;
		
		public ElementPair ()
		{
		}
	}
}
