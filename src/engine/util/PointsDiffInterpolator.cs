/*
 * Turns the distance between two points into a 0..1 factor across the range from minLength to
 * maxLength.
 */
namespace com.alrania.engine.util
{
    public class PointsDiffInterpolator
    {
        private V2 tmp;

        public PointsDiffInterpolator()
        {
            tmp = new V2();
        }

        public float getFactor(V2 pointA, V2 pointB, float minLength, float maxLength)
        {
            // tmp is a reused scratch vector that holds pointB minus pointA.
            tmp.init(pointB);
            tmp.sub(pointA);

            float diff = tmp.size();

            if (diff > maxLength)
            {
                return 1;
            }
            else if (diff < minLength)
            {
                return 0;
            }

            // Example: with min 10, max 30 and distance 20, the factor is (20-10)/(30-10) = 0.5.
            return (diff - minLength) / (maxLength - minLength);

        }
    }
}
