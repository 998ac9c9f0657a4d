namespace com.alrania.games.zombie
{
	/// <summary>
	/// Animation indices of the player's torso (player_torso.g2d) and legs (player_leg.g2d).
	/// </summary>
	public static class AnimationEngine
	{
		public const int LEG = 0;

		public const int LEG_NO_ANIM = 1;

		public const int SPECIAL_ATTACK = 0;

		public const int PAIN = 2;

		public const int SHOT = 3;

		public const int PSTL = 4;

		public const int PSTL_EMPTY = 5;
	}
}
