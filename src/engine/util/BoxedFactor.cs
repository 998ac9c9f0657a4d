/*
 * Maps a time to a progress factor from 0 to 1 that rises linearly from startTime to endTime and
 * is clamped outside that window.
 */
namespace com.alrania.engine.util
{
    public class BoxedFactor
    {
        public float getFactor(int time, int startTime, int endTime)
        {
            if (startTime > endTime)
            {
                return reversedFactor(time, startTime, endTime);
            }
            if (time < startTime)
            {
                return 0;
            }
            if (time >= endTime)
            {
                return 1;
            }
            // For example, time 15 with start 10 and end 20 gives 0.5. Equal start and end never
            // divide by zero, because every time is then either below start or at or past end.
            return (1f * time - startTime) / (1f * (endTime - startTime));
        }

        /// <summary>
        /// Used when startTime is after endTime, so the factor counts down: start 20, end 10 and
        /// time 15 give (20 - 15) / 10 = 0.5, time 25 gives 0 and time 10 gives 1.
        /// </summary>
        private float reversedFactor(int time, int startTime, int endTime)
        {
            if (time > startTime)
            {
                return 0;
            }
            if (time <= endTime)
            {
                return 1;
            }
            return (1f * startTime - time) / (1f * (startTime - endTime));
        }

    }
}
