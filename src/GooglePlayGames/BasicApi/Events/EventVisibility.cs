namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// The reveal/hidden state of an event.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// Numbering starts at 1, so a zero-initialized field matches neither member.
		/// </summary>
		Hidden = 1,
		Revealed = 2
	}
}
