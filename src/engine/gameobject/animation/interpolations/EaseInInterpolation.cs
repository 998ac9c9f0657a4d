/*
 * Maps animation progress onto 1 - cos of a quarter turn, so the multiplier rises slowly from 0
 * and reaches 1.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
  using com.alrania.engine.adapters;
  public class EaseInInterpolation : InterpolationType
  {
    public float getMultiplier( int timeIntoFrame, int totalFrameTime )
    {
      // Progress fraction times PI/2 radians, converted to degrees before cos: 0 of 10 gives 0, 10
      // of 10 gives 1.
      float degrees = ( (float)timeIntoFrame/(float)totalFrameTime )*(float)( StaticHolder.math.getPI() / 2.0 );
      degrees = StaticHolder.math.getDegreesOfRadians( degrees );
      return -StaticHolder.math.cos( degrees ) + 1.0f;
    }
    
    /// <summary>
    /// Spans 0..90 degrees: factor 0.5 gives about 0.29, factor 1 gives 1.
    /// </summary>
    public float getMultiplier( float factor )
    {
      float degrees = StaticHolder.math.getDegreesOfRadians( factor*(float)( StaticHolder.math.getPI() / 2.0 ) );
      return -StaticHolder.math.cos( degrees ) + 1.0f;
    }
  }
}
