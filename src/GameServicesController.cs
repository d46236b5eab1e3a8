using System;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Posts the player's totals and the lap record to the leaderboards GPGSIds names.
/// </summary>
public class GameServicesController : MonoBehaviour
{
    private static GameServicesController _instance;
    public static GameServicesController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<GameServicesController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Total research points earned in the game so far. A total beyond a long is posted as
    /// long.MaxValue (the conversion saturates).
    /// </summary>
    public void ReportRPScore()
    {
        Report((long)StatsController.Instance.Stats.totalRPEarned, GPGSIds.leaderboard_total_research_points);
    }

    public void ReportMoneyScore()
    {
        Report((long)StatsController.Instance.Stats.totalMoneyEarned, GPGSIds.leaderboard_total_money);
    }

    /// <summary>
    /// The lap record: GameController.trackRecord is in seconds, the leaderboard takes milliseconds.
    /// </summary>
    public void ReportTimeScore()
    {
        Report((long)Math.Round(GameController.Instance.trackRecord * 1000d), GPGSIds.leaderboard_lap_records);
    }

    private void Report(long score, string leaderboardId)
    {
        PlayGamesPlatform.Instance.ReportScore(score, leaderboardId, success =>
        {
            if (!success)
                Debug.Log("Score not posted to " + leaderboardId);
        });
    }
}
