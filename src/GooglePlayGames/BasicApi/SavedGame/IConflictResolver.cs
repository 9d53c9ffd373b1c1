using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Conflict resolver used when opening saved games.
    /// </summary>
    /// <see cref="ConflictCallback"/>
    public interface IConflictResolver
    {
        /// <summary>
        /// Choose the resolution for a conflict to save a game.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata to resolve the conflict with.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
