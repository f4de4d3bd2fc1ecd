/*
 * Mailbox of the visitor signed in through Visitor.Current. Each call takes a fresh mail task from
 * DBTaskDriver. Every call except PostNew passes that user name along with any mail IDs.
 */
using System;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 站内邮件服务程序类，邮箱是当前访问者的邮箱
	/// </summary>
	public class MailService
	{
		public MailService()
		{
		}

		/// <summary>
		/// 收到和发出的邮件
		/// </summary>
		public Mail[] List()
		{
			return DBTaskDriver.CreateInstance().DriveMailTask().ListMail(Visitor.Current.UserName);
		}

		/// <summary>
		/// 阅读邮件，并标记为已读
		/// </summary>
		public Mail View( int mail_ContentID )
		{
			// Reads first, then marks the mail read; if ViewMail throws, PutRead is never reached
			// and the mail stays unread.
			Mail mail = DBTaskDriver.CreateInstance().DriveMailTask().ViewMail(mail_ContentID, Visitor.Current.UserName);
			DBTaskDriver.CreateInstance().DriveMailTask().PutRead(new int[] { mail_ContentID }, Visitor.Current.UserName, true);
			return mail;
		}

		/// <summary>
		/// 发送邮件
		/// </summary>
		public void PostNew( Mail mail )
		{
			DBTaskDriver.CreateInstance().DriveMailTask().PostNewMail(mail);
		}

		/// <summary>
		/// 删除邮件
		/// </summary>
		public void Delete( int[] mail_ContentIDs )
		{
			DBTaskDriver.CreateInstance().DriveMailTask().DeleteMail(mail_ContentIDs, Visitor.Current.UserName);
		}

		/// <summary>
		/// 未读的新邮件数
		/// </summary>
		public int CountNewMail()
		{
			// Counts unread mail for the user name that RegUser gives for the current visitor.
			return DBTaskDriver.CreateInstance().DriveMailTask().CountNewMail(new RegUser(Visitor.Current).UserName);
		}
	}
}
