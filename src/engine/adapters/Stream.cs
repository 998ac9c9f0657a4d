/*
 * Reads int, float and string values from a named source that can be closed.
 */
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface Stream
	{
		int readInt();
		float readFloat();
		string readString();
		void close();
		string getName();
	}
}
