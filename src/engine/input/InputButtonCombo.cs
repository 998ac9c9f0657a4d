/*
 * Public pair of an integer name and a boolean value.
 */
namespace com.alrania.engine.input
{
  public class InputButtonCombo
  {
    public int name;
    public bool value;
  }
}
