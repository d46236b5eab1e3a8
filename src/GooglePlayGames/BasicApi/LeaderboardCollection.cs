namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which collection of leaderboards to retrieve.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Starts at 1; a zeroed field matches no member.
        /// </summary>
        Public = 1,
        Social = 2
    }
}
