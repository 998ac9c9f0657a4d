/*
 * Bundles the platform services the engine reaches through one object: images, resources, math,
 * string helpers and input adapters.
 */
using System;
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface AdapterCollection
	{
		Image2DFactory getImage2DFactory();
		Resources getResources();
		/// <summary>
		/// Returns one input adapter chosen by index; getInputs returns the whole array.
		/// </summary>
		InputAdapter getInput(int index);
		Math getMath();
		StringFunctionAdapter getStringFunctions();
		InputAdapter[] getInputs();
	}
}
