using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Metadata for a saved game. It contains information like the play time played in the
    /// snapshot and the last time the snapshot was modified.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Gets a value indicating whether the underlying snapshot is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename for this saved game.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the name of the saved game.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the URL to the cover image.
        /// </summary>
        /// <value>The cover image ur.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last modified date.
        /// </summary>
        /// <value>The last modified date (UTC).</value>
        DateTime LastModifiedTimestamp { get; }
    }
}
