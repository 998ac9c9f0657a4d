/*
 * Pairs a button state with the time it was recorded.
 */
namespace com.alrania.engine.input
{
    public class TimeButtonInputCombo
    {
        public int time;
        public int button;
        public bool value;
    }
}
