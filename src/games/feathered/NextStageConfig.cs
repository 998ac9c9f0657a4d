/*
 * Holds a stage number and a music track for a following stage.
 */
using com.alrania.engine.adapters;

namespace com.alrania.games.feathered
{
    public class NextStageConfig
    {
        public int stage;
        public SoundAdapter music;
    }
}
