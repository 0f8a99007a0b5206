namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The timespan to show on the Leaderboards screen.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Show score attempts for the past day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Show score attempts for the past week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Show score attempts for all time.
        /// </summary>
        AllTime = 3
    }
}
