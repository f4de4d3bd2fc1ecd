/*
 * Abstract base for every message type, holding the ID, the sending RegUser and the post time that
 * LeaveWord, Mail and the ForumMsg types Topic and Reply share; derived ID constructors chain to
 * the one here.
 */
using System;

namespace Altatro.Classes.Message
{
	public abstract class BaseMsg
	{
		private int uniqueID;
		private Altatro.Classes.User.RegUser fromUser;
		private DateTime postTime;

		public BaseMsg()
		{
		}
		
		public BaseMsg(int uniqueID)
		{
			this.uniqueID = uniqueID;
		}
		public int UniqueID
		{
			get
			{
				return uniqueID;
			}
			set
			{
				uniqueID = value;
			}
		}
		public Altatro.Classes.User.RegUser FromUser
		{
			get
			{
				return fromUser;
			}
			set
			{
				fromUser = value;
			}
		}
		public DateTime PostTime
		{
			get
			{
				return postTime;
			}
			set
			{
				postTime = value;
			}
		}
	}
}
