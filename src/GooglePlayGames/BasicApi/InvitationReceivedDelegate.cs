namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Callback providing events related to <c>Invitation</c>.
    /// </summary>
    /// <param name="invitation">Invitation associated with this event.</param>
    /// <param name="shouldAutoAccept"> If <code>true</code> when it indicates that auto accept
    /// will happen after this callback, if <code>false</code> when it indicates that no auto-accept
    /// will happen.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
        bool shouldAutoAccept);
}
