/*
 * Stores and reads mail in two tables: Mail_Content holds one row per message, and Mail_List holds
 * one row per mailbox holding that message, with a read flag. Sending runs SelectToUsers, then
 * InsertNewMail, then InsertMail_List, and InsertMail_List needs the UniqueID that InsertNewMail
 * sets on the Mail object. Deleting removes the caller's Mail_List rows before it removes
 * Mail_Content rows that no mailbox still references. Each method opens its own connection from
 * DBConnection.CreateInstance and closes it on both the normal path and the exception path.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Altatro.DBTask;
using Altatro.Classes.Message;
using Altatro.Classes.User;

namespace Altatro.AccessTask
{
	/// <summary>
	/// MailTask 用以在数据库中存取邮件数据
	/// </summary>
	public class MailTask : AbstractMailTask
	{
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public MailTask()
		{
		}

		/// <summary>
		/// 从数据表Mail_List查询userName用户的邮件列表
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override Mail[] ListMail( string userName )
		{
			// Holds the Mail objects in reader order until they are copied into a typed array at
			// the end.
			ArrayList list = new ArrayList();

			string sqlText = "";
			sqlText += "SELECT [X].[IsRead], [Y].[Mail_ContentID], [Y].[FromUser], [Y].[Title], [Y].[EditTime], [Y].[ToUsers] ";
			// The inner query narrows Mail_List to this user's rows, so the join only looks up
			// content for the user's own mailbox. The newest-first order comes from sorting on the
			// content ID.
			sqlText += "FROM ( SELECT * FROM [Mail_List] WHERE [ToUser]=@ToUser ) AS [X] ";
			sqlText += "LEFT JOIN [Mail_Content] AS [Y] ON [X].[Mail_ContentID]=[Y].[Mail_ContentID] ";
			sqlText += "ORDER BY [Y].[Mail_ContentID] DESC";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			// OleDb binds parameters by position, so parameters are added in the order their
			// placeholders appear in the SQL text.
			cmd.Parameters.Add( new OleDbParameter( "@ToUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@ToUser"].Value = userName;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				Mail mail = null;
				while( rdr.Read() )
				{
					mail = new Mail();
					mail.UniqueID = (int)rdr["Mail_ContentID"];
					mail.FromUser = new RegUser( (string)rdr["FromUser"] );
					mail.Title = (string)rdr["Title"];
					// The sender also gets a Mail_List row, so their own sent mail shows up in
					// this list. It is forced to read so it never looks new to them: if "amy" sent
					// it, her copy reads as read even when the stored IsRead is false.
					mail.IsRead = ( (bool)rdr["IsRead"] || userName.Equals((string)rdr["FromUser"]) );
					mail.EditTime = (DateTime)rdr["EditTime"];
					mail.ToUsers = (string)rdr["ToUsers"];
					list.Add( mail );
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			// An empty result gives an empty array, not null.
			return (Mail[])( list.ToArray(typeof(Mail)) );
		}

		/// <summary>
		/// 读取由mail_ContentID指定的邮件，并验证userName是否可以阅读
		/// </summary>
		/// <param name="mail_ContentID"></param>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override Mail ViewMail( int mail_ContentID, string userName )
		{
			Mail mail = null;
			
			// 获取由mail_ContentID 所指定的消息内容
			// 在SELECT语句的WHERE子句中置入验证语句，用来验证 userName 是否可以阅读
			// 此处采用EXISTS谓词，只要存在一项记录满足子查询说明的条件，就可以通过验证
			string sqlText = "";
			sqlText += "SELECT * FROM [Mail_Content] WHERE [Mail_ContentID]=@Mail_ContentID ";
			sqlText += "AND EXISTS ( SELECT -1 FROM [Mail_List] WHERE [Mail_ContentID]=@Mail_ContentID AND [ToUser]=@ToUser )";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@Mail_ContentID", OleDbType.Integer ) );
			cmd.Parameters["@Mail_ContentID"].Value = mail_ContentID;
			cmd.Parameters.Add( new OleDbParameter( "@ToUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@ToUser"].Value = userName;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();

				// The row is missing either when the message does not exist or when userName has
				// no Mail_List row for it. Both cases end here and leave through the catch below,
				// which closes the connection before rethrowing.
				if( !rdr.Read() ) throw new Exception( "无法浏览邮件，邮件不存在" );

				mail = new Mail();
				mail.UniqueID = (int)rdr["Mail_ContentID"];
				mail.Title = (string)rdr["Title"];
				mail.FromUser = new RegUser( (string)rdr["FromUser"] );
				// Unlike ListMail, this reads the Content column and wraps it in a TextContent.
				mail.Content = new TextContent( (string)rdr["Content"] );
				mail.ToUsers = (string)rdr["ToUsers"];
				mail.EditTime = (DateTime)rdr["EditTime"];
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return mail;
		}

		/// <summary>
		/// 为邮件mail选定正确的收件人并插入数据库邮件相关表中
		/// </summary>
		/// <param name="mail"></param>
		public override void PostNewMail(Mail mail)
		{
			// 从提交的收件人名单中选取出用户名存在的收件人名单
			string[] toUsers =  SelectToUsers( mail.FromUser.UserName, mail.GetToUsers() );
			// A null or empty result means none of the submitted names survived the filter in
			// SelectToUsers, so nothing is inserted.
			if( toUsers==null || toUsers.Length<=0 ) throw new Exception( "收件人列表无效，用户不存在" );
			
			// The stored recipient string is rebuilt from the filtered names only. For example,
			// {"bob","carl"} becomes "bob; carl; ", and the trim turns it into "bob; carl".
			mail.ToUsers = "";
			for( int i=0; i<toUsers.Length; i++ )
				mail.ToUsers += toUsers[i] + "; ";
			mail.ToUsers	= mail.ToUsers.Trim(';', ' ');

			// InsertNewMail must run first because it fills mail.UniqueID, which InsertMail_List
			// needs as the foreign key.
			InsertNewMail( mail );
			InsertMail_List( mail.UniqueID, mail.FromUser.UserName, toUsers );
		}

		// 从提交的收件人名单中选取出用户名存在的收件人名单
		private string[] SelectToUsers( string fromUser, string[] toUsers )
		{
			ArrayList list = new ArrayList();
			ArrayList paramList = new ArrayList();

			string sqlText = "";
			// Builds one placeholder per submitted name. Three names give "IN ( @UserName0,
			// @UserName1, @UserName2 )".
			sqlText += "SELECT [UserName] FROM [RegUser] WHERE [UserName] IN ( ";
			for( int i=0; i<toUsers.Length; i++ )
			{
				OleDbParameter param = new OleDbParameter( "@UserName" + i, OleDbType.VarWChar, 20 );
				// Names are trimmed, so " bob" matches "bob". Names that match no RegUser row are
				// dropped without error.
				param.Value = toUsers[i].Trim();
				paramList.Add( param );

				sqlText += ( i>0 ? ", " : "" ) + "@UserName" + i;
			}
			// This excludes the 'System' account and the sender, so nobody ends up as a recipient
			// of their own mail. That matters because InsertMail_List already adds the sender's
			// own row.
			sqlText += " ) AND [UserName] NOT IN ('System', @FromUser)";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			// The numbered parameters are added before @FromUser to match their order in the SQL
			// text.
			for( int i=0; i<paramList.Count; i++ )
				cmd.Parameters.Add( (OleDbParameter)paramList[i] );
			cmd.Parameters.Add( new OleDbParameter( "@FromUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@FromUser"].Value = fromUser;
			con.Open();
			try
			{
				OleDbDataReader rdr =  cmd.ExecuteReader();

				while( rdr.Read() )
				{
					list.Add( rdr.GetString( 0 ) );
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return (string[])( list.ToArray(typeof(string)) );
		}

		// 在数据表Mail_Content插入新邮件
		private void InsertNewMail( Mail mail )
		{
			string sqlText = "";
			sqlText += "INSERT INTO [Mail_Content]([Title], [FromUser], [Content], [ToUsers], [SessionIP]) ";
			sqlText += "VALUES(@Title, @FromUser, @Content, @ToUsers, @SessionIP)";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@Title", OleDbType.VarWChar, 40 ) );
			cmd.Parameters["@Title"].Value = mail.Title;
			cmd.Parameters.Add( new OleDbParameter( "@FromUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@FromUser"].Value = mail.FromUser.UserName;
			cmd.Parameters.Add( new OleDbParameter( "@Content", OleDbType.LongVarWChar ) );
			cmd.Parameters["@Content"].Value = mail.Content.ToXmlNText();
			cmd.Parameters.Add( new OleDbParameter( "@ToUsers", OleDbType.VarWChar, 255 ) );
			cmd.Parameters["@ToUsers"].Value = mail.ToUsers;
			cmd.Parameters.Add( new OleDbParameter( "@SessionIP", OleDbType.VarWChar, 64 ) );
			// The client address comes from the current visitor and is stored with the message.
			cmd.Parameters["@SessionIP"].Value = Visitor.Current.IPAddress;
			con.Open();
			try
			{
				cmd.ExecuteNonQuery();
				// Runs before the connection is closed, because the identity value is read on this
				// same connection.
				FetchMail_ContentID( mail, con );
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		// 查询新插入数据表Mail_Content的记录，获取新的Mail_ContentID：在插入它的同一连接上取 @@IDENTITY，
		// 同时发信的其他用户（哪怕同一地址）插入的邮件不会混进来
		private void FetchMail_ContentID( Mail mail, OleDbConnection con )
		{
			string sqlText = "SELECT @@IDENTITY";
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			OleDbDataReader rdr = cmd.ExecuteReader();
			// If no row comes back, UniqueID keeps whatever value the Mail object already had.
			if( rdr.Read() )
			{
				mail.UniqueID = rdr.GetInt32( 0 );
			}
		}

		// 在数据表Mail_List中插入邮件的状态信息
		private void InsertMail_List( int mail_ContentID, string fromUser, string[] toUsers )
		{
			string sqlText = "";
			sqlText += "INSERT INTO [Mail_List]([Mail_ContentID], [ToUser]) ";
			sqlText += "VALUES(@Mail_ContentID, @ToUser)";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@Mail_ContentID", OleDbType.Integer ) );
			cmd.Parameters["@Mail_ContentID"].Value = mail_ContentID;
			cmd.Parameters.Add( new OleDbParameter( "@ToUser", OleDbType.VarWChar, 20 ) );
			// The first insert puts the sender's own row in Mail_List.
			cmd.Parameters["@ToUser"].Value = fromUser;
			con.Open();
			// 'System'复制邮箱不是真实邮箱，不需要插入该用户邮件的状态
			try
			{
				// ToUpper makes the comparison case-insensitive, so "system" and "SYSTEM" are both
				// skipped.
				if( !fromUser.ToUpper().Equals("SYSTEM") ) cmd.ExecuteNonQuery();
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			// 插入几个收件人相关的状态（一个收件人Mail_List插入一条记录）
			try
			{
				// The same command is reused, and only the parameter values change for each
				// recipient. An empty recipient array inserts nothing beyond the sender row.
				for( int i=0; i<toUsers.Length; i++ )
				{
					cmd.Parameters["@Mail_ContentID"].Value = mail_ContentID;
					cmd.Parameters["@ToUser"].Value = toUsers[i];
					cmd.ExecuteNonQuery();
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		/// <summary>
		/// 删除toUser用户指定的邮件
		/// </summary>
		/// <param name="mail_ContentID"></param>
		/// <param name="toUser"></param>
		public void Delete( int[] mail_ContentID, string toUser )
		{
			// The order matters. DeleteMail_Content only removes content that no Mail_List row
			// still references, so the user's rows must be gone first. For example, if message 7
			// is held by amy and bob and amy deletes it, bob's row keeps the content; when bob
			// later deletes it, the content row goes too.
			DeleteMail_List( mail_ContentID, toUser );
			DeleteMail_Content( mail_ContentID );
		}

		// 在数据表Mail_List中删除指定用户的邮件
		private void DeleteMail_List( int[] mail_ContentIDs, string toUser )
		{
			string sqlText = "";
			sqlText += "DELETE FROM [Mail_List] ";
			sqlText += "WHERE [Mail_ContentID]=@Mail_ContentID AND [ToUser]=@ToUser";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@Mail_ContentID", OleDbType.Integer ) );
			// The -1 is only a placeholder; the loop overwrites it for each ID before executing.
			cmd.Parameters["@Mail_ContentID"].Value = -1;
			cmd.Parameters.Add( new OleDbParameter( "@ToUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@ToUser"].Value = toUser;
			con.Open();
			try
			{
				// IDs the user does not hold match no row and have no effect.
				for( int i=0; i<mail_ContentIDs.Length; i++ )
				{
					cmd.Parameters["@Mail_ContentID"].Value = mail_ContentIDs[i];
					cmd.ExecuteNonQuery();
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		// 清除刚删除的邮件中没有任何用户阅读的邮件（别人刚插入、还没有收件人的邮件不在其中）
		private void DeleteMail_Content( int[] mail_ContentIDs )
		{
			string sqlText = "";
			sqlText += "DELETE FROM [Mail_Content] ";
			// The NOT IN subquery checks every Mail_List row, not just the caller's, so shared
			// messages survive until their last holder deletes them.
			sqlText += "WHERE [Mail_ContentID]=@Mail_ContentID AND [Mail_ContentID] NOT IN ( SELECT DISTINCT([Mail_ContentID]) FROM [Mail_List] )";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@Mail_ContentID", OleDbType.Integer ) );
			con.Open();
			try
			{
				for( int i=0; i<mail_ContentIDs.Length; i++ )
				{
					cmd.Parameters["@Mail_ContentID"].Value = mail_ContentIDs[i];
					cmd.ExecuteNonQuery();
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		/// <summary>
		/// 标记邮件Mail_ContentID的已阅状态
		/// </summary>
		/// <param name="mail_ContentIDs"></param>
		/// <param name="userName"></param>
		/// <param name="readValue"></param>
		public override void PutRead( int[] mail_ContentIDs, string userName, bool readValue )
		{
			string sqlText = "";
			sqlText += "UPDATE [Mail_List] SET [IsRead]=@IsRead ";
			sqlText += "WHERE [Mail_ContentID]=@Mail_ContentID AND [ToUser]=@ToUser";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@IsRead", OleDbType.Boolean ) );
			cmd.Parameters["@IsRead"].Value = readValue;
			cmd.Parameters.Add( new OleDbParameter( "@Mail_ContentID", OleDbType.Integer ) );
			// The -1 is overwritten inside the loop. The read flag and the user stay fixed across
			// all IDs.
			cmd.Parameters["@Mail_ContentID"].Value = -1;
			cmd.Parameters.Add( new OleDbParameter( "@ToUser", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@ToUser"].Value = userName;
			con.Open();
			try
			{
				for( int i=0; i<mail_ContentIDs.Length; i++ )
				{
					cmd.Parameters["@Mail_ContentID"].Value = mail_ContentIDs[i];
					cmd.ExecuteNonQuery();
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		/// <summary>
		/// 统计用户还有几封新邮件
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override int CountNewMail( string userName )
		{
			int number = 0;

			string sqlText = "";
			sqlText += "SELECT COUNT([Mail_ContentID]) FROM [Mail_List] ";
			// Excludes messages the user sent. The sender's own Mail_List row is never marked read
			// by ListMail, so without this filter every sent message would count as new.
			sqlText += "WHERE [IsRead]=False AND [ToUser]=@UserName ";
			sqlText += "AND [Mail_ContentID] NOT IN ( SELECT [Mail_ContentID] FROM [Mail_Content] WHERE [FromUser]=@UserName )";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				// Stays 0 if the reader returns no row.
				if( rdr.Read() ) number = rdr.GetInt32( 0 );
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return number;
		}

		/// <summary>
		/// Delegates to the public Delete method with the same arguments.
		/// </summary>
		public override void DeleteMail( int[] mail_ContentIDs, string userName ) { Delete( mail_ContentIDs, userName ); }
	}
}
