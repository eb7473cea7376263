/*
 * Persistent singleton wrapping Google Play Games through Unity's Social API. Start activates the
 * platform, then authenticates the local user, ignoring the result. ReportScore maps an index to a
 * leaderboard id from Utilities. The other methods open the leaderboard UI or sign out.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Achievement and leaderboard identifier strings as compile-time constants.
/// </summary>
public static class GPGIds
{
    public const string achievement_1_achive = "CgkIsoXuzacYEAIQAQ";
    public const string achievement_2_achive = "CgkIsoXuzacYEAIQAg";
    public const string achievement_3_achive = "CgkIsoXuzacYEAIQAw";
    public const string achievement_4_achive = "CgkIsoXuzacYEAIQBA";
    public const string achievement_5_achive = "CgkIsoXuzacYEAIQCg";  
    public const string leaderboard_1_color = "CgkIsoXuzacYEAIQBw";
    public const string leaderboard_2_color = "CgkIsoXuzacYEAIQBQ";
    public const string leaderboard_3_color = "CgkIsoXuzacYEAIQCA";
    public const string leaderboard_hard = "CgkIsoXuzacYEAIQCQ";
}

public class Social2 : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake.
    /// </summary>
    public static Social2 Instance { get; private set; }

    void Awake()
    {
        // Later copies destroy themselves at once, so scene reloads keep a single instance.
        if (Instance)
        {
            DestroyImmediate(gameObject); // Prevent duplicates
        }
        else
        {
            DontDestroyOnLoad(gameObject); // Make permanent
            Instance = this;
        }
    }

    void Start()
    {
        // Activation must precede Authenticate so Social calls route to Play Games.
        GooglePlayGames.PlayGamesPlatform.Activate();


        Social.localUser.Authenticate((bool success) => { });
    }

    /// <summary>
    /// Index 0 to 3 picks leaderboards 1 to 4; other indexes report nothing. The cast truncates, so
    /// 12.9 reports 12.
    /// </summary>
    public void ReportScore(int leaderboard, float score)
    {

        switch (leaderboard)
        {
            case 0:
                Social.ReportScore((long)score, Utilities.leaderboard1, (bool success) => { });
                break;
            case 1:
                Social.ReportScore((long)score, Utilities.leaderboard2, (bool success) => { });
                break;
            case 2:
                Social.ReportScore((long)score, Utilities.leaderboard3, (bool success) => { });
                break;
            case 3:
                Social.ReportScore((long)score, Utilities.leaderboard4, (bool success) => { });
                break;
        }

    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }
}
