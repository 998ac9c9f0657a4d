/*
 * Floating text with its own text buffer that counts down and drifts. init copies the given text
 * into the buffer and sets the time to the maximum. Each update call takes one from the time and
 * adds the movement to the position. getAlpha fades linearly, so 30 of 60 frames left gives 0.5,
 * and it falls below zero if updates continue past zero.
 */
namespace com.alrania.engine.util
{
  public class TextView
  {
    public int textViewTime;
    public float textViewTimeMax;
    public ColoredCharacterIntArray text;
    public V2 textViewPosition;
    public V2 textViewPositionMovement;
    
    public TextView(int textCapacity)
    {
      text = new ColoredCharacterIntArray(textCapacity);
      textViewPosition = new V2();
      textViewPositionMovement = new V2();
    }
    
    public void init(ColoredCharacterIntArray text, V2 position, V2 movement, float maxTime)
    {
      this.textViewTimeMax = maxTime;
      this.textViewTime = (int)maxTime;
      this.text.reset();
      this.text.add(text);
      this.textViewPosition.init(position);
      this.textViewPositionMovement.init(movement);
    }
    
    public void update()
    {
      textViewTime--;
      textViewPosition.add(textViewPositionMovement);
    }
    
    public float getAlpha()
    {
      return textViewTime / textViewTimeMax;
    }
  }
}
