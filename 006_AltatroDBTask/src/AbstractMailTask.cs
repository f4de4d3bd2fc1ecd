using System;
using Altatro.Classes.Message;

namespace Altatro.DBTask {
  /// <summary>
  /// Abstract Task for Mail. Every method except CountNewMail
  /// will throw System.NotSupportedException for Guest
  /// </summary>
  public abstract class AbstractMailTask {
    /// <summary>
    /// List all <see cref="Mail"/> of a spedified <see cref="Altatro.Classes.User.AltatroUser"/>
    /// User is identified by userName.Thr returned Mails are ordered
    /// by DateTime.
    /// </summary>
    /// <param name="userName"></param>
    public abstract Mail[] ListMail(string userName);

    /// <summary>
    /// Mark Mail as read. Must be identified as the mail's receiver.
    /// </summary>
    /// <param name="mail_ContentID"></param>
    /// <param name="userName"></param>
    /// <returns></returns>
    public abstract Mail ViewMail(int mail_ContentID, string userName);

    /// <summary>
    /// Post a new Mail.
    /// </summary>
    /// <param name="mail"></param>
    public abstract void PostNewMail(Mail mail);

    /// <summary>
    /// Mark a Mail as Read or not read identified by
    /// <see cref="Altatro.Classes.User.AltatroUser.UserName"/> in
    /// <see cref="Altatro.Classes.Message.Mail.Mail_Receiver"/> if
    /// param read set as true.
    /// Throw NotSupportedException if it is a guest.
    /// </summary>
    /// <param name="mail_ContentIDs"></param>
    /// <param name="userName"></param>
    /// <param name="readValue"></param>
    public abstract void PutRead(int[] mail_ContentIDs, string userName, bool readValue);

    /// <summary>
    /// Delete a <see cref="Mail"/> permenently. Must identified by
    /// <see cref="Altatro.Classes.User.AltatroUser.UserName"/> in
    /// either Mail.Mail_Receiver or Mail.Mail_Sender.
    /// </summary>
    /// <param name="mail_ContentIDs"></param>
    /// <param name="userName"></param>
    public abstract void DeleteMail(int[] mail_ContentIDs, string userName);

    /// <summary>
    /// Count the number of un-read new Mail of a spedified
    /// <see cref="Altatro.Classes.User.AltatroUser"/>.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    public virtual int CountNewMail(string userName) {
      // The guest check runs before any lookup and returns -1, not 0, so callers can tell a guest
      // apart from a member with no unread mail. The comparison is case-insensitive through
      // ToUpper, so "guest" and "Guest" match too. A null userName throws here.
      if(userName.ToUpper().Equals("GUEST"))
        return -1;
      // Default for any non-guest name; a subclass is expected to override this and return the
      // real unread count.
      return 0;
    }
  }
}
