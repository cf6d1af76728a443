/// <summary>
/// Holds the high-score leaderboard identifier as a compile-time constant.
/// </summary>
public static class HTCids {
    public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";
}
