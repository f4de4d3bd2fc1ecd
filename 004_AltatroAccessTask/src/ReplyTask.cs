/*
 * Reads and writes forum replies in an OLE DB database, mapping each row to a Reply object through
 * the shared PutObjectProperty helper. ListReply returns summary rows without content, and
 * ViewReply joins each reply to its poster's RegUser data and fills in the content. PostNewReply
 * inserts a reply and then updates the topic, board and user counters through other task classes.
 * Every query opens its own connection and closes it on both the success and the exception path.
 */
using System;
using Altatro.Classes.User;
using Altatro.Classes.Message;
using Altatro.DBTask;
using Altatro.DALFactory;
using System.Data.OleDb;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Altatro.AccessTask
{
	/// <summary>
	/// 数据表Reply的Task
	/// </summary>
	/// <remarks>
	/// 主要就是对数据表Reply进行相应的增删改查操作
	/// </remarks>
	public class ReplyTask:AbstractReplyTask
	{

		/// <summary>
		/// Column names read by PutObjectProperty and ViewReply when mapping reader rows to Reply
		/// objects.
		/// </summary>
		public const string COL_ReplyID = "ReplyID";
		public const string COL_TopicID = "TopicID";
		public const string COL_Title = "Title";
		public const string COL_FromUser = "FromUser";
		public const string COL_Content = "Content";
		public const string COL_PostTime = "PostTime";
		public const string COL_FileName = "FileName";
		public const string COL_FileURL = "FileURL";
		public const string COL_FileContentType = "FileContentType";
		public const string COL_FileSize = "FileSize";

		public ReplyTask()
		{
		}

		#region AbstractReplyTask成员

		// 用于显示Reply列表，它不包括帖子的详细内容，Reply对象的Content属性为空
		public override Reply[] ListReply(int topicID)
		{
			// Collects rows of unknown count, then converts them to a typed array at the end; a
			// topic with no replies yields an empty array, not null.
			ArrayList list = new ArrayList();
			string sql = 
				@"SELECT * FROM [VIEW_ListReply] WHERE [TopicID]=@TopicID";

			OleDbConnection conn = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand(sql, conn);
			
			cmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value = topicID;

			conn.Open();		
			try
			{
				Reply reply;
				OleDbDataReader dr = cmd.ExecuteReader();
				while( dr.Read() )
				{
					reply = new Reply();
					// Only the summary columns are mapped, so Content stays unset on every
					// returned Reply.
					PutObjectProperty( reply, dr ); 
					list.Add(reply);
				}
			}
			catch ( Exception e )
			{
				conn.Close();
				throw e;
			}
			conn.Close();

			return (Reply[])list.ToArray(typeof(Reply));
		}

		// 用于查看Reply，它包括帖子的详细内容，Reply对象的Content属性不为空
		public override Reply[] ViewReply(int topicID)
		{

			ArrayList list = new ArrayList();
			string sql = 
				@"SELECT [Reply].*, [RegUser].[EMail], [RegUser].[PubNum], [RegUser].[DelNum], [RegUser].[RegTime]
					  FROM ( SELECT * FROM [Reply] WHERE [TopicID]=@TopicID ) AS [Reply]
					  LEFT JOIN [RegUser] ON [RegUser].[UserName]=[Reply].[FromUser]";

			OleDbConnection conn = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand(sql, conn);
			
			// OLE DB binds parameters by position, not by name, so this single parameter matches
			// the single placeholder in the subquery.
			cmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value = topicID;

			conn.Open();		
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				while( dr.Read() )
				{
					Reply reply = new Reply();
					PutObjectProperty( reply, dr ); 
					// FromUser is always assigned by PutObjectProperty, so this branch always
					// runs. Because the join is a LEFT JOIN, a poster missing from RegUser yields
					// DBNull in EMail, PubNum, DelNum and RegTime; those are then left unset.
					if ( reply.FromUser != null )
					{
						if ( !(dr["EMail"] is DBNull) )
						{
							reply.FromUser.EMail = (string) dr["EMail"];
							reply.FromUser.PubNum = (int) dr["PubNum"];
							reply.FromUser.DelNum = (int) dr["DelNum"];
							reply.FromUser.RegTime = (DateTime) dr["RegTime"];
						}
						// The stored text is wrapped back into a TextContent, the reverse of the
						// ToXmlNText call that InsertNewReply uses when it writes the Content
						// column.
						reply.Content = new TextContent((string) dr[COL_Content]);
					}
					list.Add(reply);
				}
			}
			catch ( Exception e )
			{
				conn.Close();
				throw e;
			}
			conn.Close();

			return (Reply[])list.ToArray(typeof(Reply));
		}

		// 发帖
		public override void PostNewReply(Reply reply)
		{
			//发帖的全部工作分成如下几步：
			//1、修改Reply表
			InsertNewReply(reply);
			//2、修改最后点和引用数
			new TopicTask().UpdateLasted(this.GetLasted(reply.TopicID));
			// GetLasted picks the row with the highest ReplyID in the topic, so these updates must
			// run after InsertNewReply for the new row to be among the candidates.
			new TopicTask().UpdateReCount(reply.TopicID);
			//3、修改总的帖子数
			new BoardTask().UpdateReplyNum( GetBoardID(GetLasted(reply.TopicID).UniqueID) );
			//4、修改用户表中的PubNum
			new RegUserTask().IncrementPubNum( reply.FromUser.UserName);
		}

		// 这是PostNewReply用于修改Reply表中的语句
		private void InsertNewReply(Reply reply)
		{
			// ReplyID and PostTime are not supplied here, so the database fills them in.
			string sql = 
				@"INSERT INTO [Reply]([TopicID], [Title], [FromUser], [Content],
					  [FileName], [FileURL], [FileContentType], [FileSize])
					  VALUES(@TopicID, @Title, @FromUser, @Content, @FileName, @FileURL, @FileContentType, @FileSize)";

			OleDbConnection conn = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand(sql, conn);
			
			// Parameters are added in the same order as the VALUES placeholders because OLE DB
			// matches them by position. The sizes 40, 20, 128 and 255 limit the length of each
			// text value.
			cmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value = reply.TopicID;
			cmd.Parameters.Add(new OleDbParameter("@Title", OleDbType.VarWChar, 40));
			cmd.Parameters["@Title"].Value = reply.Title;
			cmd.Parameters.Add(new OleDbParameter("@FromUser", OleDbType.VarWChar, 20));
			// FromUser, Content and Accessory are dereferenced without checks, so the caller must
			// set all three, even for a reply without an attachment.
			cmd.Parameters["@FromUser"].Value = reply.FromUser.UserName;
			cmd.Parameters.Add(new OleDbParameter("@Content", OleDbType.LongVarWChar));
			cmd.Parameters["@Content"].Value = reply.Content.ToXmlNText();
			cmd.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarWChar, 128));
			cmd.Parameters["@FileName"].Value = reply.Accessory.FileName;
			cmd.Parameters.Add(new OleDbParameter("@FileURL", OleDbType.VarWChar, 255));
			cmd.Parameters["@FileURL"].Value = reply.Accessory.AbsoluteFileName;
			cmd.Parameters.Add(new OleDbParameter("@FileContentType", OleDbType.VarWChar, 128));
			cmd.Parameters["@FileContentType"].Value = reply.Accessory.ContentType;
			cmd.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
			cmd.Parameters["@FileSize"].Value = reply.Accessory.SizeLen;

			conn.Open();		
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch ( Exception e )
			{
				conn.Close();
				throw e;
			}
			conn.Close();
		}

		// 根据帖子的ReplyID返回其所属版面的BoardID
		public override int GetBoardID(int replyID)
		{
			// Stays 0 when the ReplyID matches no row, so a caller cannot tell an unknown reply
			// apart from a result of 0.
			int boardID = 0;
			string sql = 
				@"SELECT [BoardID] FROM [Topic] WHERE [TopicID]=(
					  SELECT [TopicID] FROM [Reply] WHERE [ReplyID]=@ReplyID )";

			OleDbConnection conn = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand(sql, conn);

			cmd.Parameters.Add(new OleDbParameter("@ReplyID", OleDbType.Integer));
			cmd.Parameters["@ReplyID"].Value = replyID;

			conn.Open();		
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				if ( dr.Read() )
					boardID = dr.GetInt32(0);
			}
			catch ( Exception e )
			{
				conn.Close();
				throw e;
			}
			conn.Close();

			return boardID;
		}

		// 返回某话题的最后一个跟帖
		internal Reply GetLasted(int topicID)
		{
			// Stays null when the topic has no replies, because the MAX subquery then returns NULL
			// and no row matches.
			Reply reply = null;
			string sql = 
				@"SELECT * FROM [VIEW_ListReply] 
					  WHERE [ReplyID]=( SELECT MAX([ReplyID]) FROM [VIEW_ListReply]
					  WHERE [TopicID]=@TopicID )";

			OleDbConnection conn = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand(sql, conn);
			
			cmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value = topicID;

			conn.Open();		
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					reply = new Reply();
					PutObjectProperty( reply, dr ); 
				}
			}
			catch ( Exception e )
			{
				conn.Close();
				throw e;
			}
			conn.Close();

			return reply;
		}

		// 数据表到实体类的转换，只需从数据表中取ListReply用到的列
		internal static void PutObjectProperty(Reply reply, OleDbDataReader dr)
		{
			// The direct casts require these columns to be non-null; a DBNull value makes the cast
			// throw.
			reply.UniqueID = (int) dr[COL_ReplyID];
			reply.TopicID = (int) dr[COL_TopicID];
			reply.Title = (string) dr[COL_Title];
			reply.FromUser = new RegUser( (string) dr[COL_FromUser] );
			reply.PostTime = (DateTime) dr[COL_PostTime];
			// An attachment is built only when FileURL holds a non-empty string. For example, a
			// FileURL of "" or NULL leaves Accessory as the default of a new Reply, and FileName,
			// ContentType and FileSize are then not read.
			if ( !(dr[COL_FileURL] is DBNull) 
				&& ((string)dr[COL_FileURL]).Length > 0 )
			{
				reply.Accessory = new UploadFile();
				reply.Accessory.FileName = (string) dr[COL_FileName];
				reply.Accessory.AbsoluteFileName = (string) dr[COL_FileURL];
				reply.Accessory.ContentType = (string) dr[COL_FileContentType];
				reply.Accessory.SizeLen = (int) dr[COL_FileSize];
			}
		}

		#endregion

		public override void DeleteReply(int replyID)
		{
		}
	}
}
