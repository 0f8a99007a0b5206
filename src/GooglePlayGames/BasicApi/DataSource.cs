namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The source of data to use when retrieving data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        ///  Use a locally cached copy of the data, if
        ///  available.  If the data is not available locally, then load from
        ///  the network. This is the default value if none is specified.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Load the data from the network only.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
