/*
 * Creates images either from a file name or as a null image.
 */
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface Image2DFactory
	{
		Image2D create(string filename);
		Image2D createNullImage();
	}
}
