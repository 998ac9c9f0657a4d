/*
 * Describes one particle property: a random low and high starting range, a relative flag, and a
 * timeline of scalings that getScale interpolates over a percent. load reads it from consecutive
 * text rows.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.particles
{
    public class ScaledParticleValue
    {
        private ParticleValue activePv;
        private ParticleValue lowMin;
        private ParticleValue lowMax;
        private ParticleValue hiMin;
        private ParticleValue hiMax;
        private ParticleValue relative;
        public bool active = true;

        public ParticleValue[] scalings;
        public ParticleValue[] timeline;

        /// <summary>
        /// With these defaults getScale returns 1: there is one scaling of 1, and the timeline has
        /// length one, so its empty slot is never read.
        /// </summary>
        public ScaledParticleValue()
        {
            scalings = new ParticleValue[1];
            timeline = new ParticleValue[1];
            scalings[0] = new ParticleValue();
            scalings[0].setValue(1);
            activePv = new ParticleValue();
            lowMin = new ParticleValue();
            lowMax = new ParticleValue();
            hiMin = new ParticleValue();
            hiMax = new ParticleValue();
            relative = new ParticleValue();
        }

        /// <summary>
        /// Reads rows from index onward and returns the index after the last row used, so callers
        /// can chain loads. When readActive is set and the active row is false, only that one row
        /// is consumed.
        /// </summary>
        public int load(string[] rows, int index, bool readActive)
        {
            if (readActive)
            {
                activePv.load(rows[index++]);
                if (!activePv.isTrue())
                {
                    active = false;
                    return index;
                }
            }

            lowMin.load(rows[index++]);
            lowMax.load(rows[index++]);
            hiMin.load(rows[index++]);
            hiMax.load(rows[index++]);
            relative.load(rows[index++]);

            // Each list is preceded by a row holding its count.
            int scalingsCount = (int)new ParticleValue().load(rows[index++]);
            scalings = new ParticleValue[scalingsCount];
            for (int i = 0; i < scalingsCount; i++)
            {
                scalings[i] = new ParticleValue();
                scalings[i].load(rows[index++]);
            }
            int timelineCount = (int)new ParticleValue().load(rows[index++]);
            timeline = new ParticleValue[timelineCount];
            for (int i = 0; i < timelineCount; i++)
            {
                timeline[i] = new ParticleValue();
                timeline[i].load(rows[index++]);
            }
            return index;
        }

        public bool isRelative()
        {
            return relative.getValue() > 0;
        }

        /// <summary>
        /// Finds the first timeline point after percent and interpolates between it and the point
        /// before; past the last point, the last scaling is used. For timeline 0, 0.5, 1 with
        /// scalings 1, 3, 0, percent 0.25 gives 1 + 2 × 0.5 = 2. Scalings are indexed by timeline
        /// positions, so both lists must be the same length.
        /// </summary>
        public float getScale(float percent)
        {
            int upper = -1;
            int count = timeline.Length;
            for (int i = 1; i < count; i++)
            {
                float time = timeline[i].getValue();
                if (time > percent)
                {
                    upper = i;
                    break;
                }
            }
            if (upper == -1)
            {
                return scalings[count - 1].getValue();
            }

            int major = upper - 1;
            float low = scalings[major].getValue();
            float high = scalings[upper].getValue();
            float low2 = timeline[major].getValue();
            float high2 = timeline[upper].getValue();
            return low + (high - low) * ((percent - low2) / (high2 - low2));
        }

        /// <summary>
        /// Lerps from lowMin toward lowMax by the factor from StaticHolder.math.random();
        /// newHighValue does the same for the high range.
        /// </summary>
        public float newLowValue()
        {
            return lowMin.getValue() + (lowMax.getValue() - lowMin.getValue()) * (float)StaticHolder.math.random();
        }

        public float newHighValue()
        {
            return hiMin.getValue() + (hiMax.getValue() - hiMin.getValue()) * (float)StaticHolder.math.random();
        }
    }
}
