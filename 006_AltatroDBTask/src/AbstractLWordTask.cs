using System;
using Altatro.Classes.Message;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for <see cref="LeaveWord"/>.
  /// </summary>
  public abstract class AbstractLWordTask {
    /// <summary>
    /// List certain count of recent added new <see cref="LeaveWord"/>s
    /// in Altatro. If maxCount is set to -1, all <see cref="LeaveWord"/>s
    /// will return. <see cref="LeaveWord"/>s will be sorted first by its
    /// modifying DateTime and ID and then by its posting DateTime and ID.
    /// </summary>
    /// <param name="maxRecord"></param>
    /// <returns></returns>
    public abstract LeaveWord[] ListLWord(int maxRecord);

    /// <summary>
    /// Post a new <see cref="LeaveWord"/>.
    /// </summary>
    /// <param name="leaveWord"></param>
    public abstract void PostNewLWord(LeaveWord leaveWord);

    /// <summary>
    /// Delete a LeaveWord from Altatro.
    /// <remarks>As Administrator only.</remarks>
    /// </summary>
    /// <param name="leaveWordID"></param>
    public abstract void DeleteLWord(int leaveWordID);
  }
}
