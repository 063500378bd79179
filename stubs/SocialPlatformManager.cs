// Stand-in for the game services' leaderboards and achievements (SocialPlatformManager): nothing is sent;
// it prints what it is asked.
using System;
using UnityEngine;

public class SocialPlatformManager : MonoBehaviour
{
    public static SocialPlatformManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowLeaderBoard(string id) => Console.WriteLine("[game services] leaderboard " + id);

    public void ShowAchivements() => Console.WriteLine("[game services] achievements");

    public void ReportLeaderBoardScore(string id, int score) => Console.WriteLine("[game services] " + id + " score " + score);

    public void ReportAchievementProgress(int index, int value) => Console.WriteLine("[game services] achievement " + index + " at " + value);
}
