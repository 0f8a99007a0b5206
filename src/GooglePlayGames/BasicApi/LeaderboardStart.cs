namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The start point for pulling down leaderboard data.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Top scores for a given leaderboard/timespan/collection.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Scores near the currently logged in player.
        /// </summary>
        PlayerCentered = 2
    }
}
