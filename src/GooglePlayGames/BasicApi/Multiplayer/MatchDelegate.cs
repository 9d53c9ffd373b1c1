namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback providing events for turn based multiplayer matches.
    /// </summary>
    /// <param name="match">Match from callback.</param>
    /// <param name="shouldAutoLaunch">
    /// If <code>true</code> when this event indicates that auto launching will happen after
    /// this callback, if <code>false</code> no event auto launch will happen.
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
