/*
 * Compares two button-state arrays and packs the buttons that changed, with their new values, into
 * the front of a reused buffer.
 */
namespace com.alrania.engine.input
{
    public class InputStateDifference
    {
        private int numDif;
        private InputButtonCombo[] buttonCombos;

        public InputStateDifference(int size)
        {
            buttonCombos = new InputButtonCombo[size];
            for (int i = 0; i < size; i++)
            {
                buttonCombos[i] = new InputButtonCombo();
            }
        }

        /// <summary>
        /// newState needs at least lastState.Length entries, and the buffer needs room for every
        /// change; entries past getNumDif keep stale data from earlier calls.
        /// </summary>
        public void update(bool[] lastState, bool[] newState)
        {
            numDif = 0;
            for (int i = 0; i < lastState.Length; i++)
            {
                if (lastState[i] != newState[i])
                {
                    buttonCombos[numDif].name = i;
                    buttonCombos[numDif].value = newState[i];
                    numDif++;
                }
            }
        }

        public int getNumDif()
        {
            return numDif;
        }

        public InputButtonCombo[] getDifferences()
        {
            return buttonCombos;
        }
    }
}
