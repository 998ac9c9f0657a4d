/*
 * Maps string identifiers to obstacle areas in parallel fixed-capacity arrays, filled in the order
 * add is called.
 */
namespace com.alrania.engine.obstacles
{
	public class ObstacleCollection
	{
		private string[] identifiers;
		private ObstacleArea[] areas;
		private int index = 0;
		
		public ObstacleCollection(int capacity)
		{
			areas = new ObstacleArea[capacity];
			identifiers = new string[capacity];
		}
		
		/// <summary>
		/// The lookup is linear, so with duplicate identifiers the first one added wins. An unknown
		/// identifier returns null.
		/// </summary>
		public ObstacleArea get(string identifier)
		{
			for (int i = 0; i < index; i++)
			{			
				if(identifier.Equals(identifiers[i]))
				{
					return areas[i];
				}
			}
			return null;
		}
		
		public void add(string identifier, ObstacleArea area)
		{
			identifiers[index] = identifier;
			areas[index++] = area;
		}
	}
}
