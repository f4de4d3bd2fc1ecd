using Altatro.Classes.Collections;
using Altatro.Classes.Forum;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for Board.
  /// </summary>
  public abstract class AbstractBoardTask {
    /// <summary>
    /// List all boards in Altatro, ordering by sortID.
    /// </summary>
    /// <returns></returns>
    public virtual BoardBox ListAllBoard()
    { return ListBoard(-1); }

    /// <summary>
    /// List all <see cref="Board"/>s that have been assigned to a
    /// <see cref="BoardClass"/>. If the boardClassID is set to -1,
    /// list the <see cref="Board"/>s of every <see cref="BoardClass"/>
    /// by ordering by SortID.
    /// </summary>
    /// <param name="boardClassID"></param>
    /// <returns></returns>
    public abstract BoardBox ListBoard(int boardClassID);

    /// <summary>
    /// Insert a new board.
    /// </summary>
    /// <param name="board"></param>
    public abstract void AddNewBoard(Board board);

    /// <summary>
    /// Modify a borad's information.
    /// </summary>
    /// <param name="boardID"></param>
    /// <param name="boardName"></param>
    /// <param name="boardDescription"></param>
    /// <param name="sortID"></param>
    public abstract void ModifyInfo(int boardID, string boardName, string boardDescription, int sortID);

    /// <summary>
    /// Delete a board without deleting topics within board. Please make
    /// sure all topics have been removed befor deleting.
    /// </summary>
    /// <param name="boardID"></param>
    public virtual void DeleteBoard(int boardID) {
      // Negative IDs are rejected before any deletion; this base body does nothing else, so an
      // override must do the actual removal and should keep the same guard, for example by calling
      // this base first.
      if(boardID<0) return;
    }

    /// <summary>
    /// Move all topics from one board to another.
    /// </summary>
    /// <param name="boardIDs"></param>
    /// <param name="toBoardID"></param>
    public abstract void MoveAllTopic(int[] boardIDs, int toBoardID);

    /// <summary>
    /// Add manager to a board.
    /// </summary>
    /// <param name="boardID"></param>
    /// <param name="userName"></param>
    public abstract void AddManager(int boardID, string userName);

    /// <summary>
    /// Remove manager from a board.
    /// </summary>
    /// <param name="boardID"></param>
    /// <param name="userName"></param>
    public abstract void RemoveManager(int boardID, string userName);

    /// <summary>
    /// List all boards that user can manage.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    public abstract Board[] LoadManageBoard(string userName);
  }
}
