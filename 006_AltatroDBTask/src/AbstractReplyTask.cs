using Altatro.Classes.Message;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for Reply.
  /// </summary>
  public abstract class AbstractReplyTask {
    /// <summary>
    /// List all Replys by ascending order of Reply.ID.
    /// </summary>
    /// <param name="topicID"></param>
    /// <returns></returns>
    public abstract Reply[] ListReply(int topicID);

    /// <summary>
    /// Open a Reply without incrementing its ClickCount.
    /// </summary>
    /// <param name="topicID"></param>
    /// <returns></returns>
    public abstract Reply[] ViewReply(int topicID);

    /// <summary>
    /// Insert a new Reply.
    /// </summary>
    /// <param name="reply"></param>
    public abstract void PostNewReply(Reply reply);

    /// <summary>
    /// Get the ID of the Board that a reply belongs to.
    /// </summary>
    /// <param name="replyID"></param>
    /// <returns></returns>
    public virtual int GetBoardID(int replyID) {
      // A negative reply ID gets -1, meaning no board. Any other ID returns 0 unless a subclass
      // overrides this, so 0 is not a real lookup result here.
      if(replyID<0)
        return -1;
      return 0;
    }

    /// <summary>
    /// Delete a reply permenently.
    /// </summary>
    /// <param name="replyID"></param>
    public virtual void DeleteReply(int replyID) {
      // Negative IDs are ignored; the deletion itself belongs to overrides, which should keep this
      // guard.
      if(replyID<0)
        return;
    }
  }
}
