namespace com.alrania.games.kng
{
	/// <summary>
	/// Maps object names to elements and gives a damage multiplier for hitting them with a given
	/// element.
	/// </summary>
	public class ElementHandling
	{
		/// <summary>
		/// Public and not readonly, so these values can be reassigned anywhere.
		/// </summary>
		public static int IRON = 0, WATER = 1, FIRE = 2, WIND = 3, EARTH = 4, LIGHTNING = 5, ICE = 6, GOLD = 7;

		private ElementPair[] elementalObjects;
		private int index;

		public ElementHandling(int capacity)
		{
			elementalObjects = new ElementPair[capacity];
		}

		/// <summary>
		/// No bounds check: more adds than the capacity throws.
		/// </summary>
		public void add(string objectName, int element)
		{
			elementalObjects[index] = new ElementPair();
			elementalObjects [index].element = element;
			elementalObjects [index].objectName = objectName;
			index++;
		}

		/// <summary>
		/// The returned params indicates the amount of good collision damge from the element. like coating an
		/// earth  weapon with fire will make it double damge.
		/// </summary>
		/// <param name="element"> </param>
		/// <param name="objectName">
		/// @return </param>
		public int getCollisionEfficencyFactor(int element, string objectName)
		{
			// Gold always doubles damage, whatever the object.
			if (element == GOLD)
			{
				return 2;
			}
			// The first matching entry with the same or the opposite element decides the result;
			// otherwise 1. Same element gives 0, the opposite gives 2.
			for (int i = 0; i < index; i++)
			{
				if (elementalObjects [i].objectName.Equals(objectName))
				{
					if (element == elementalObjects [i].element)
					{
						return 0;
					}
					if (oposite(element) == elementalObjects [i].element)
					{
						return 2;
					}
				}
			}
			return 1;
		}

		private int oposite(int element)
		{
			if (element == EARTH)
			{
				return WIND;
			}
			if (element == WIND)
			{
				return EARTH;
			}
			if (element == FIRE)
			{
				return WATER;
			}
			if (element == WATER)
			{
				return FIRE;
			}
			if (element == ICE)
			{
				return LIGHTNING;
			}
			if (element == LIGHTNING)
			{
				return ICE;
			}
			// Iron, gold and unknown elements have no opposite.
			return -1;
		}




	}
}
