namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The starting rank for the results.  If set to <code>TopScores</code>,
	/// scores will start at 1.  If set to <code>PlayerCentered</code> then
	/// the results will start with the scores just surrounding the local player.
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Starts at 1; a zeroed field matches no member.
		/// </summary>
		TopScores = 1,
		PlayerCentered = 2
	}
}
