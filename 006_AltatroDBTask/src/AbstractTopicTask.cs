using Altatro.Classes.Message;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for Topic. 
  /// </summary>
  public abstract class AbstractTopicTask {
    /// <summary>
    /// List all <see cref="Topic"/>s in the specified <see cref="Altatro.Classes.Forum.Board"/>
    /// order by Level and ID.
    /// </summary>
    /// <param name="boardID"></param>
    /// <returns></returns>
    public virtual Topic[] ListAllBoardTopic(int boardID) {
      // Passing false means classic and non-classic topics are both listed. ListBoardTopic defines
      // the order, level and IsClassic descending and then ID descending, so overriding this
      // method alone cannot change it.
      return ListBoardTopic(boardID, false);
    }

    /// <summary>
    /// List all <see cref="Topic"/>s in the specified
    /// <see cref="Altatro.Classes.Forum.Board"/> ordering by topic level
    /// and IsClassic in descending order and Topic.ID in descending order.
    /// </summary>
    /// <param name="boardID"></param>
    /// <param name="classicOnly"></param>
    /// <returns></returns>
    public abstract Topic[] ListBoardTopic(int boardID, bool classicOnly);

    /// <summary>
    /// Increment the ClickCount property of <see cref="Topic"/> by 1.
    /// </summary>
    /// <param name="topicID"></param>
    public abstract void IncrementClicked(int topicID);

    /// <summary>
    /// Open a certain topic.
    /// </summary>
    /// <param name="topicID"></param>
    /// <returns></returns>
    public abstract Topic ViewTopic(int topicID);

    /// <summary>
    /// Insert a new topic.
    /// </summary>
    /// <param name="topic"></param>
    public abstract void PostNewTopic(Topic topic);

    /// <summary>
    /// Delete a topic along with all its replys from Altatro.
    /// </summary>
    /// <param name="topicID"></param>
    public virtual void DeleteTopic(int topicID) {
      // Negative topic IDs return at once. This base does not delete the topic or its replies; an
      // override must remove both, since the summary promises replies go with it, and should keep
      // this guard first.
      if(topicID<0)
        return;
    }

    /// <summary>
    /// Search for certain topics containing specified key words.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public abstract Topic[] SearchTopic(string key);

    /// <summary>
    /// List a certain user's posted topics.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    public abstract Topic[] ListUserTopic(string userName);

    /// <summary>
    /// Change a certain topic's level.
    /// </summary>
    /// <param name="topicID"></param>
    /// <param name="level"></param>
    public abstract void PutTopicLevel(int topicID, TopicLevel level);

    /// <summary>
    /// Change a topic's "Classic" property.
    /// </summary>
    /// <param name="topicID"></param>
    /// <param name="classicFlag"></param>
    public abstract void PutTopicClassic(int topicID, bool classicFlag);

    /// <summary>
    /// Move a topic from one board to another.
    /// </summary>
    /// <param name="topicID"></param>
    /// <param name="fromBoardID"></param>
    /// <param name="toBoardID"></param>
    public abstract void MoveTopic(int topicID, int fromBoardID, int toBoardID);
  }
}
