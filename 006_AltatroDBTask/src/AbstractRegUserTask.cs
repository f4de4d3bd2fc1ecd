/*
 * Base class for registered-user storage. Its virtual members give default results that treat the
 * name GUEST, in any letter case, as not a real user. Subclasses supply login, registration,
 * last-login and profile updates.
 */
using System;
using Altatro.Classes.User;

namespace Altatro.DBTask {
  public abstract class AbstractRegUserTask {
    /// <summary>
    /// The name is upper-cased before comparing, so "guest" and "Guest" both give false, and any
    /// other name gives true here.
    /// </summary>
    public virtual bool UserIsExists(string userName) {
      if(userName.ToUpper().Equals("GUEST"))
        return false;
      return true;
    }

    public abstract string UserLogin(string userName, string userMd5Pwd);

    public virtual RegUser LoadUserInfo(string userName) {
      if(userName.ToUpper().Equals("GUEST"))
        return null;
      return null;
    }

    /// <summary>
    /// Returns at once for the guest name. For other names this base version does nothing, so
    /// overrides must do the actual work.
    /// </summary>
    public virtual void DeactiveUser(string userName) {
      if(userName.ToUpper().Equals("GUEST"))
        return;
    }

    public abstract void UpdateLastLogin(string userName);

    public abstract void RegisterNew(RegUser user, string userMd5Pwd);

    public abstract void UpdateUserInfo(RegUser user, string oldUserMd5Pwd, string newUserMd5Pwd);

    public virtual void DeleteUser(string userName) {
      if(userName.ToUpper().Equals("GUEST"))
        return;
    }

    /// <summary>
    /// Count the number of registered Users.
    /// </summary>
    /// <returns></returns>
    public virtual int CountRegUser() {
      return 0;
    }

    /// <summary>
    /// List the newest Reguser that registered.
    /// </summary>
    /// <returns></returns>
    public virtual RegUser[] ListNewReg() {
      return null;
    }
  }
}
