// Stands in for the Google Play Games plugin: empty shells of the types the interfaces under
// src/GooglePlayGames and src/Com name, and a score post that prints what it got.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            Console.WriteLine("[Play Games] score " + score + " posted to " + leaderboardId);
            if (callback != null)
                callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public enum ResponseStatus { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events { public interface IEvent { } }
namespace GooglePlayGames.BasicApi.Nearby { public struct EndpointDetails { } }

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
