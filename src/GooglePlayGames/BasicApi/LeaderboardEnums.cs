namespace GooglePlayGames.BasicApi
{
    /// <summary>Where the leaderboard should be located.</summary>
    public enum LeaderboardStart
    {
        /// <summary>Start the leaderboard at the top.</summary>
        TopScores = 1,
 
        /// <summary>Center the leaderboard around the current player.
        /// </summary>
        PlayerCentered = 2
    }
 
    /// <summary>
    /// The time span to display the leaderboard for.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>Display the scores for from today.</summary>
        Daily = 1,
 
        /// <summary>Display the scores for from this past week.</summary>
        Weekly = 2,
 
        /// <summary>Display the scores for from all time.</summary>
        AllTime = 3
    }
 
    /// <summary>The leaderboard collection to view.</summary>
    public enum LeaderboardCollection
    {
        /// <summary>Leaderboard on Google+ for all players.
        /// </summary>
        Public = 1,

        /// <summary>Leaderboard on Google+ for only connected players.
        /// </summary>
        Social = 2
    }
}
