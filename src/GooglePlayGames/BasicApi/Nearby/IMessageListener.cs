namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Represents a listener for events related to message payloads for nearby
	/// connections.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>
		/// Listener for when a message has been received from a remote endpoint.
		/// </summary>
		/// <param name="remoteEndpointId">The remote endpoint sending the message.</param>
		/// <param name="data">The byte array of the message payload.</param>
		/// <param name="isReliableMessage">Whether the message was sent as reliable or
		/// unreliable</param>
		void OnMessageReceived(string remoteEndpointId, byte[] data,
		                       bool isReliableMessage);

		/// <summary>
		/// Listener for when a remote endpoint has disconnected.
		/// </summary>
		/// <param name="remoteEndpointId">The endpoint that has disconnected.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
