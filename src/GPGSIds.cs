/// <summary>
/// Holds the identifiers for three badge achievements, two coin achievements and the high-score
/// leaderboard as constants that code can reference by name.
/// </summary>
public static class GPGSIds {
    public const string achievement_300_badge = "YOUR_ACHIEVEMENT_300_BADGE_ID";
    public const string achievement_900_badge = "YOUR_ACHIEVEMENT_900_BADGE_ID";
    public const string achievement_50000_coins = "YOUR_ACHIEVEMENT_50000_COINS_ID";
    public const string achievement_10000_coins = "YOUR_ACHIEVEMENT_10000_COINS_ID";
    public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";
    public const string achievement_100_badge = "YOUR_ACHIEVEMENT_100_BADGE_ID";
}
