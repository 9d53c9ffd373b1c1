namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Conflict resolution to provide when the saved game system is in conflict.
    /// </summary>
    /// <seealso cref="ConflictCallback"/>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Indication that the server game state should be used as the result of the conflict resolver.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Indication that the local state should be submitted to the server as the result of the conflict resolver.
        /// </summary>
        UseUnmerged = 2,

        /// <summary>
        /// Indication that the version of the game state which was the longest played should be used the result of the conflict resolver.
        /// </summary>
        UseLongestPlaytime = 0,
    }
}
