using System.Linq;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Handle to return to from a Saved Games Open call to resolve the conflict.
    /// </summary>
    /// <param name="resolver">Conflict resolver.</param>
    /// <param name="original">The metadata for the version which belongs to the current save.</param>
	/// <param name="originalData">The pixel data for the image for the original snapshot, can be
	/// null. The data is passed as a byte[] encoded as a PNG.</param>
    /// <param name="unmerged">The metadata for the version which is the updated metadata for the opened save</param>
	/// <param name="unmergedData">The pixel data for the image of the unmerged snapshot can be null.
	/// The data is passed as a byte[] encoded as a PNG</param>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original,
                                          byte[] originalData,
                                          ISavedGameMetadata unmerged,
                                          byte[] unmergedData);
}
