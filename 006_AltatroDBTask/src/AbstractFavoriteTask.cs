using Altatro.Classes.Message;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for Favorite(s).
  /// </summary>
  public abstract class AbstractFavoriteTask {
    /// <summary>
    /// List all <see cref="Favorite"/>s of the specified user ordered
    /// by Level and FavoriteID.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    public abstract Favorite[] ListFavorite(string userName);

    /// <summary>
    /// Insert a new <see cref="Favorite"/> into a sepecified user.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="topicID"></param>
    public abstract void AddTopic(string userName, int topicID);

    /// <summary>
    /// Remove certain <see cref="Favorite"/>s by an array of
    /// Topic ID.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="topicIDs"></param>
    public abstract void RemoveTopic(string userName, int[] topicIDs);

    /// <summary>
    /// Modify a <see cref="Favorite"/> level.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="topicID"></param>
    /// <param name="level"></param>
    public abstract void PutFavoriteLevel(string userName, int topicID, FavoriteLevel level);
  }
}
