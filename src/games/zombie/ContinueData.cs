namespace com.alrania.games.zombie
{
	/// <summary>
	/// Holder class to show "continue?" dialog
	/// </summary>
	public class ContinueData
	{
		public bool hasContinue;
		public int stage = 4;
		public int coins;
		public string continueText = "";
		
		public void setContinueText ()
		{
			// stage counts from 0, so stage 4 reads "Stage 5 ($coins)?".
			continueText = "Stage " + (this.stage + 1) + " ($" + coins + ")?";
		}
	}
}
