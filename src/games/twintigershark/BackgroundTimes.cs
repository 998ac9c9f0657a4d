namespace com.alrania.games.twintigershark {
	/// <summary>
	/// Duration in frames of the brick fade between title, stages and cutscenes.
	/// </summary>
	public class BackgroundTimes {
		public const int FADE = 60;
	}
}
