namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The status that the saved game results may return.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The status returned when there was an internal error while opening
        /// the saved game.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The authentication error was returned when the user is signed out.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The timeout error option
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// Bad input error.
        /// </summary>
        BadInputError = -4,

        /// <summary>
        /// The openen success.
        /// </summary>
        Success = 1,

    }
}
