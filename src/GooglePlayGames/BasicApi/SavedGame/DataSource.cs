namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Location to read the data of the snapshot from, either the on device cache or the server.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the on device cache if available, otherwise the network will be used.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read only from the network.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
