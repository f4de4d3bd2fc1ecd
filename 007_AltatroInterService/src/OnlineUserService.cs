/*
 * Keeps a table of online sessions in application state, shared by every request of the app.
 * CreateOnlineUserDS makes the table once under the application lock and returns it. Each change
 * fetches the table that way, then locks again while it edits rows. AddUserName first removes the
 * session's row, so afterwards the session has exactly one row.
 */
using System;
using System.Data;
using System.Web;

namespace Altatro.InterService
{
	/// <summary>
	/// 在线用户服务程序类：在线用户表（每个会话一行：用户名或 Guest、会话ID）保存在应用程序状态中
	/// </summary>
	public class OnlineUserService
	{
		public const string AK_OnlineUserDS = "OnlineUserDS";
		public const string COL_UserName = "UserName";
		public const string COL_SessionID = "SessionID";

		private HttpApplicationState application;

		public OnlineUserService( HttpApplicationState application )
		{
			this.application = application;
		}

		/// <summary>
		/// 在线用户表，没有时创建
		/// </summary>
		public DataTable CreateOnlineUserDS()
		{
			// The lock makes the check and the creation one step, so two first requests can't each
			// store a table of their own.
			application.Lock();
			try
			{
				DataTable table = application[AK_OnlineUserDS] as DataTable;
				if ( table == null )
				{
					table = new DataTable( "OnlineUser" );
					table.Columns.Add( COL_UserName, typeof(string) );
					table.Columns.Add( COL_SessionID, typeof(string) );
					application[AK_OnlineUserDS] = table;
				}
				return table;
			}
			finally
			{
				application.UnLock();
			}
		}

		/// <summary>
		/// 会话以 userName 上线（取代该会话原有的一行）
		/// </summary>
		public void AddUserName( string userName, string sessionID )
		{
			DataTable table = CreateOnlineUserDS();
			application.Lock();
			// Passing null as userName drops the session's row whatever name it had, so a login
			// replaces the Guest row.
			Remove( table, null, sessionID );
			table.Rows.Add( new object[] { userName, sessionID } );
			application.UnLock();
		}

		/// <summary>
		/// 会话下线
		/// </summary>
		public void RemoveUserName( string userName, string sessionID )
		{
			DataTable table = CreateOnlineUserDS();
			application.Lock();
			Remove( table, userName, sessionID );
			application.UnLock();
		}

		// 删除会话的行，userName 为 null 时不论用户名
		private static void Remove( DataTable table, string userName, string sessionID )
		{
			// Select() returns an array of the rows, so rows can be removed while looping over it.
			// Matching uses Equals against the cell values.
			foreach ( DataRow row in table.Select() )
				if ( sessionID.Equals( row[COL_SessionID] ) && ( userName == null || userName.Equals( row[COL_UserName] ) ) )
					table.Rows.Remove( row );
		}

		/// <summary>
		/// 在线会话数
		/// </summary>
		public int CountOnlineUser()
		{
			// Counts rows, that is sessions: guests count, and one user in two sessions counts
			// twice.
			return CreateOnlineUserDS().Rows.Count;
		}

		/// <summary>
		/// 会话中的来宾登录为用户
		/// </summary>
		public void UserLogin( string userName, string sessionID )
		{
			AddUserName( userName, sessionID );
		}

		/// <summary>
		/// 会话中的用户登出为来宾
		/// </summary>
		public void UserLogout( string userName, string sessionID )
		{
			// Logout is a login as Guest: the session stays in the table under that name.
			AddUserName( "Guest", sessionID );
		}
	}
}
