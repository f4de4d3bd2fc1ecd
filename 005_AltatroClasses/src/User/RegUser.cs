/*
 * Registered user record holding an ID, name, e-mail, two counters clamped at zero and a
 * registration time; constructors take an ID, a name, both, or a Visitor.
 */
using System;

namespace Altatro.Classes.User
{
	public class RegUser
	{
		private int uniqueID;
		private string userName;
		private string eMail;
		private int pubNum;
		private int delNum;
		private DateTime regTime;

		public RegUser()
		{
		}
		public RegUser(int uniqueID, string userName)
		{
			this.uniqueID = uniqueID;
			this.userName = userName;
		}
		public RegUser(int uniqueID)
		{
			this.uniqueID = uniqueID;
		}
		public RegUser(string userName) 
		{
			this.userName = userName;
		}
		/// <summary>
		/// Copies only the name from the visitor, using "Guest" when the session holds no name; the
		/// ID stays 0.
		/// </summary>
		public RegUser(Visitor visitor)
		{
			if( visitor.IsGuest )
				userName = "Guest";
			else
				userName = visitor.UserName;
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}
		public string EMail
		{
			get
			{
				return eMail;
			}
			set
			{
				eMail = value;
			}
		}
		public int PubNum
		{
			get
			{
				return pubNum;
			}
			set
			{
				// A negative value becomes 0 for both PubNum and DelNum.
				pubNum = value > 0 ? value : 0;
			}
		}
		public int DelNum
		{
			get
			{
				return delNum;
			}
			set
			{
				delNum = value > 0 ? value : 0;
			}
		}
		public DateTime RegTime
		{
			get
			{
				return regTime;
			}
			set
			{
				regTime = value;
			}
		}
	}
}
