namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate definition for the MatchStarted notification. You can register
    /// a listener for this notification by passing a delegate matching this signature
    /// to the <code>RegisterMatchDelegate</code> method. The implementation responsible
    /// for sending out match notifications is <c>TurnBasedManager</c>.
    /// </summary>
    /// <param name="match">A summary object describing the started match.</param>
    /// <param name="shouldAutoLaunch">If true, the match was started by opening a notification
    /// and the implementation should restore the match to its initial state as quickly as
    /// possible. If false, the match is just a summary of another player's move and should
    /// be suitably reflected (depending on your game's UI).</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
