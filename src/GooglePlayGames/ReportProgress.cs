using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Internal delegate definition.
    /// </summary>
    /// <param name="id">Acheievement ID.</param>
    /// <param name="progress">Achievement progress.</param>
    /// <param name="callback">Callback returnint true or false.</param>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
