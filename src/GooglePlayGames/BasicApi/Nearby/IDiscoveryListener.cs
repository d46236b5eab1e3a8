namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Represents a listener for discovery events for nearby connections.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Listener for when an endpoint is found from a discovery request.
		/// </summary>
		/// <param name="discoveredEndpoint">Resulting <c>EndpointDetails</c>
		/// for the discovered endpoint.</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Listener for when a discovered endpoint is lost.
		/// </summary>
		/// <param name="lostEndpointId">The endpoint id (same as the one
		/// returned in the EndpointDetails from OnEndpointFound).</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
