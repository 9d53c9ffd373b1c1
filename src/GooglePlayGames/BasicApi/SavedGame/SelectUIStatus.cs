namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Status when returning from showing the Saved Games game UI.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// A saved game was successfully selected.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// Indicates that the user closed the dialog without selecting a game.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// There was an internal error when requesting / selecting the saved game UI.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The timeout error option
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The authentication error was returned when the user is signed out.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// Bad input to the UI request.
        /// </summary>
        BadInputError = -4,
    }
}
