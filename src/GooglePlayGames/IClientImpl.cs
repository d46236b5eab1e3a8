/*
 * Internal interface through which a platform supplies its configuration, token client and
 * player-stats lookup.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using System;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{

		PlatformConfiguration CreatePlatformConfiguration();

		TokenClient CreateTokenClient(string playerId, bool reset);

		/// <summary>
		/// The stats lookup reports its status code and data through the callback, not through a
		/// return value.
		/// </summary>
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}
}
