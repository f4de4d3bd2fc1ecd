/*
 * A BaseMsg for mail: title, TextContent body, recipients as one string, a read flag that starts
 * false, and an edit time.
 */
using System;

namespace Altatro.Classes.Message
{
	public class Mail : BaseMsg
	{
		
		private string title;
		private TextContent content;
		private string toUsers;
		private bool isRead = false;
		private DateTime editTime;

		public Mail()
		{
		}
		public Mail(int uniqueID) : base(uniqueID)
		{
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}
		public TextContent Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}
		public string ToUsers
		{
			get
			{
				return toUsers;
			}
			set
			{
				toUsers = value;
			}
		}
		/// <summary>
		/// Splits ToUsers on ';', so "a;b;" gives "a", "b" and an empty entry; ToUsers must be set
		/// before calling, since a null string throws here.
		/// </summary>
		public string[] GetToUsers()
		{
			return toUsers.Split(';');
		}
		public bool IsRead
		{
			get
			{
				return isRead;
			}
			set
			{
				isRead = value;
			}
		}
		public DateTime EditTime
		{
			get
			{
				return editTime;
			}
			set
			{
				editTime = value;
			}
		}
	}
}
