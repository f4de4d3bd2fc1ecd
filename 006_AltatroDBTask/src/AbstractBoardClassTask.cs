using Altatro.Classes.Forum;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for BoardClass.
  /// </summary>
  public abstract class AbstractBoardClassTask {
    /// <summary>
    /// List all classes in existance.
    /// </summary>
    /// <returns></returns>
    public virtual BoardClass[] ListAllClass() {
      // The -1 sentinel is what makes this list every class rather than one divide; subclasses
      // implementing ListClass must honour it or this method returns too little.
      return ListClass(-1);
    }

    /// <summary>
    /// List all <see cref="BoardClass"/> in a board divide which has
    /// a certain BoardClass.ID. If boardClassID is set to -1, list
    /// all available <see cref="BoardClass"/>s in Altatro.
    /// </summary>
    /// <param name="boardClassID"></param>
    /// <returns></returns>
    public abstract BoardClass[] ListClass(int boardClassID);
  }
}
