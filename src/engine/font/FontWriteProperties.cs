/*
 * Plain public holder for a writing position, text index and row position.
 */
namespace com.alrania.engine.font
{
  public class FontWriteProperties
  {
    public int x;
    public int y;
    public int textIndex;
    public int rowPosition;
  }
}
