namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The collection of scores to show.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Show only public scores.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Show the scores of the player's social graph (including the player).
        /// </summary>
        Social = 2
    }
}
