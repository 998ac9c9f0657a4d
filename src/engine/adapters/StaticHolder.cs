/*
 * Copies the math, resources and string-function adapters from an adapter collection into static
 * fields, so that code without a reference to the collection can reach them.
 */
using System;

namespace com.alrania.engine.adapters
{
	public class StaticHolder
	{
		public static Math math;
		public static Resources resources;		
		public static StringFunctionAdapter stringFunctions;
		
		public StaticHolder(AdapterCollection adapterCollection)
		{
			math = adapterCollection.getMath();
			resources = adapterCollection.getResources();
			stringFunctions = adapterCollection.getStringFunctions();
		}
	}
}
