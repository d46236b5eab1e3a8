namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The time span for which to display leaderboard scores.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
		/// Starts at 1; a zeroed field matches no member.
		/// </summary>
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	}
}
