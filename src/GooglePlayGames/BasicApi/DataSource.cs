namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The source of a requested data.  If <code>ReadNetworkOnly</code> is specified, 
	/// fail rather than return cached data.  If <code>ReadCacheOrNetwork</code> is specified, 
	/// cached data may be returned if network is not available.  In either case, if data was 
	/// available on the network, it will be added to the local cache.  To determine which
	/// source the data was returned from, check the <code>IsStale</code> flag on the result
	/// object.
	/// </summary>
	public enum DataSource
	{
		/// <summary>
		/// ReadCacheOrNetwork is 0, so it is also the default value of a DataSource field.
		/// </summary>
		ReadCacheOrNetwork,
		ReadNetworkOnly,
	}
}
