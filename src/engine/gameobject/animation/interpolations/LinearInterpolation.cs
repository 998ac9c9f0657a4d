/*
 * Linear easing: the multiplier grows in direct proportion to elapsed time, so 30 of 60 gives 0.5.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
   public class LinearInterpolation : InterpolationType
   {
      public float getMultiplier(int timeIntoFrame, int totalFrameTime)
      {
         return (float)timeIntoFrame/(float)totalFrameTime;
      }

      public float getMultiplier(float factor)
      {
         return factor;
      }
   } 
}
