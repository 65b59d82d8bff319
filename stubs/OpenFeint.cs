// Stand-in for the OpenFeint leaderboard service, which can't be had here: the submitted scores
// are kept in memory per leaderboard, and the dashboard prints a leaderboard's scores, best first.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum OF_ClientType { Android, IPhone }

public class OpenFeintFacade
{
    static readonly Dictionary<string, List<int>> leaderboards = new Dictionary<string, List<int>>();
    bool initialized;

    public bool isUserLoggedIn() { return false; }
    public bool isInitialized() { return initialized; }

    public void Init(string appName, string key, string secret, string id, OF_ClientType clientType)
    {
        initialized = true;
        EnginePlayer.Event("leaderboard service started: " + appName);
    }

    public void SubmitScore(string leaderboardId, int score)
    {
        if (!leaderboards.ContainsKey(leaderboardId)) leaderboards[leaderboardId] = new List<int>();
        leaderboards[leaderboardId].Add(score);
        EnginePlayer.Event("score submitted: " + score + " to " + leaderboardId);
    }

    public void LaunchDashboardWithLeaderboardID(string leaderboardId)
    {
        List<int> scores;
        leaderboards.TryGetValue(leaderboardId, out scores);
        EnginePlayer.Event("leaderboard " + leaderboardId + ": " + (scores == null || scores.Count == 0 ? "no scores yet"
            : string.Join(", ", scores.OrderByDescending(s => s))));
    }
}
