/*
 * Reads and writes forum topics in an Access database through OleDb, mapping rows of the [Topic]
 * table and the [VIEW_ListTopic] view onto Topic objects. Each method that runs SQL opens its own
 * connection from DBConnection.CreateInstance, runs one parameterized command, and closes the
 * connection on both success and failure, so calls share no connection or transaction. The list
 * and view methods pass each row to PutObjectProperty, which fills the common fields plus optional
 * attachment and latest-reply data. PostNewTopic and MoveTopic change a board's contents and then
 * have BoardTask recompute that board's latest topic and counts, with GetLasted supplying the
 * newest topic.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using Altatro.DBTask;
using Altatro.Classes.Message;
using Altatro.Classes.User;

namespace Altatro.AccessTask {
	/// <summary>
	/// Access-backed implementation of AbstractTopicTask; it holds no instance fields, only
	/// column-name constants, so creating a new instance per use carries no state.
	/// </summary>
	public class TopicTask : AbstractTopicTask {
		#region 静态属性
		/// <summary>
		/// Column names read from result rows by PutObjectProperty, GetLasted and ViewTopic; each
		/// must match a column of [VIEW_ListTopic] or [Topic] exactly, or the indexer throws.
		/// </summary>
		public const string COL_TopicID="TopicID";
		public const string COL_BoardID="BoardID";
		public const string COL_Title="Title";
		public const string COL_FromUser="FromUser";
		public const string COL_PostTime="PostTime";
		public const string COL_Content="Content";
		public const string COL_IsVote="IsVote";
		public const string COL_TopicLevel="TopicLevel";
		public const string COL_UpdateTime="UpdateTime";
		public const string COL_Clicked="Clicked";
		public const string COL_ReCount="ReCount";
		public const string COL_IsClassic="IsClassic";
		public const string COL_ReplyID="ReplyID";
		public const string COL_ReplyFromUser="ReplyFromUser";
		public const string COL_FileName="FileName";
		public const string COL_FileURL="FileURL";
		public const string COL_FileContentType="FileContentType";
		public const string COL_FileSize="FileSize";

		#endregion

		/// <summary>
		/// Listout some topic section of a board.
		/// </summary>
		/// <param name="boardID">BoardID</param>
		/// <param name="classicOnly">Only classic</param>
		/// <returns>Topic array.</returns>
		public override Topic[] ListBoardTopic(int boardID, bool classicOnly) {
			ArrayList arlTopic=new ArrayList();
			// Returns at most 2000 rows, higher TopicLevel first and, within a level, the most
			// recently updated first. Access stores True as -1 and False as 0, so
			// classicOnly=false gives [IsClassic]<=0 and matches every topic, while
			// classicOnly=true gives [IsClassic]<=-1 and matches classic topics only.
			string sSql=@"SELECT TOP 2000 * FROM [VIEW_ListTopic]
					  WHERE [BoardID]=@BoardID AND [IsClassic]<=@ClassicOnly
					  ORDER BY [TopicLevel] DESC , [UpdateTime] DESC";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			// OleDb binds values by position, not by name, so each Parameters.Add here and in the
			// other methods must follow the order of the placeholders in the SQL text.
			cmd.Parameters.Add(new OleDbParameter("@BoardID",OleDbType.Integer));
			cmd.Parameters["@BoardID"].Value=boardID;
			cmd.Parameters.Add(new OleDbParameter("@ClassicOnly",OleDbType.Boolean));
			cmd.Parameters["@ClassicOnly"].Value=classicOnly;

			conn.Open();
			// The catch closes the connection before rethrowing so a failed read does not leave it
			// open; on success the Close after the block does the same, and closing the connection
			// also ends the open reader.
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				Topic t;
				while(odr.Read()) {
					t=new Topic();
					PutObjectProperty(t,odr);
					arlTopic.Add(t);
				}
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
			// The typed ToArray gives a Topic[] rather than object[]; a board with no matching
			// rows yields an empty array, not null.
			return (Topic[])arlTopic.ToArray(typeof(Topic));
		}

		/// <summary>
		/// Incerment the clicked of this topic.
		/// </summary>
		/// <param name="topicID">TopicID</param>
		public override void IncrementClicked(int topicID) {
			// The database adds 1 to the stored count itself, so no prior read is needed; an
			// unknown topicID updates no row and raises no error.
			string sSql="UPDATE [Topic] SET [Clicked]=[Clicked]+1 WHERE [TopicID]=@TopicID";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}

		/// <summary>
		/// Get Topic content.
		/// </summary>
		public override Topic ViewTopic(int topicID) {
			Topic topic=null;

			// The subquery narrows [Topic] to one row before the LEFT JOIN, so the topic is still
			// returned when its author has no [RegUser] row.
			string sSql=@"SELECT [Topic].*, [RegUser].[EMail], [RegUser].[PubNum], [RegUser].[DelNum], [RegUser].[RegTime] 
                      FROM ( SELECT * FROM [Topic] WHERE [TopicID]=@TopicID ) AS [Topic]
					  LEFT JOIN [RegUser] ON [RegUser].[UserName]=[Topic].[FromUser]";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				// Only the first row is read; when no topic has this ID, topic stays null and the
				// method returns null.
				if(odr.Read()) {
					// put topic
					topic=new Topic();
					// The body is set after the list fields: a vote topic gets an empty
					// VoteContent and [Content] is not read, any other topic wraps the [Content]
					// text in a TextContent, which requires that column to be non-null.
					PutObjectProperty(topic,odr);
					// An author missing from [RegUser] leaves the user columns DBNull and unset.
					if(topic.FromUser!=null && !(odr["EMail"] is DBNull)) {
						// Once EMail is present, PubNum, DelNum and RegTime are cast directly, so
						// each must also be non-null or the cast throws.
						topic.FromUser.EMail=(string)odr["EMail"];
						topic.FromUser.PubNum=(int)odr["PubNum"];
						topic.FromUser.DelNum=(int)odr["DelNum"];
						topic.FromUser.RegTime=(DateTime)odr["RegTime"];
					}

					// put content
					if((bool)odr[COL_IsVote])
						topic.Content=new VoteContent();
					else
						topic.Content=new TextContent((string)odr[COL_Content]);
				}
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();

			return topic;
		}

		/// <summary>
		/// The insert must come first so GetLasted, which picks the board's highest TopicID, can
		/// see the new row and UpdateTopicNum counts it. Each step uses its own connection, so if a
		/// later step throws, the earlier writes stay in the database.
		/// </summary>
		public override void PostNewTopic(Topic topic) {
			// insert topic
			InsertNewTopic(topic);

			// update Board.[Lasted]
			new BoardTask().UpdateLasted(this.GetLasted(topic.BoardID));
			new BoardTask().UpdateTopicNum(topic.BoardID);

			// update RegUser.[PubNum]
			new RegUserTask().IncrementPubNum(topic.FromUser.UserName);
		}
		/// <summary>
		/// Requires non-null FromUser, Content and Accessory, because all three are dereferenced
		/// while binding. Columns not listed, such as TopicLevel, Clicked and PostTime, get
		/// whatever the table supplies on insert.
		/// </summary>
		private void InsertNewTopic(Topic topic) {
			string sSql=@"INSERT INTO [Topic]([BoardID], [Title], [FromUser], [Content], [IsVote],
					  [FileName], [FileURL], [FileContentType], [FileSize])
					  VALUES(@BoardID, @Title, @FromUser, @Content, @IsVote, 
					  @FileName, @FileURL, @FileContentType, @FileSize)";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@BoardID",OleDbType.Integer));
			cmd.Parameters["@BoardID"].Value=topic.BoardID;
			cmd.Parameters.Add(new OleDbParameter("@Title",OleDbType.VarWChar,40));
			cmd.Parameters["@Title"].Value=topic.Title;
			cmd.Parameters.Add(new OleDbParameter("@FromUser",OleDbType.VarWChar,20));
			cmd.Parameters["@FromUser"].Value=topic.FromUser.UserName;
			cmd.Parameters.Add(new OleDbParameter("@Content",OleDbType.LongVarWChar));
			// The content is stored in its ToXmlNText form, and the vote flag is derived from the
			// content's runtime type rather than set separately.
			cmd.Parameters["@Content"].Value=topic.Content.ToXmlNText();
			// This parameter is fifth in the list and so binds to the fifth placeholder, @IsVote.
			cmd.Parameters.Add(new OleDbParameter("pbIsVote",OleDbType.Boolean));
			cmd.Parameters["pbIsVote"].Value=(topic.Content is VoteContent);
			cmd.Parameters.Add(new OleDbParameter("@FileName",OleDbType.VarWChar,128));
			cmd.Parameters["@FileName"].Value=topic.Accessory.FileName;
			cmd.Parameters.Add(new OleDbParameter("@FileURL",OleDbType.VarWChar,255));
			cmd.Parameters["@FileURL"].Value=topic.Accessory.AbsoluteFileName;
			cmd.Parameters.Add(new OleDbParameter("@FileContentType",OleDbType.VarWChar,128));
			cmd.Parameters["@FileContentType"].Value=topic.Accessory.ContentType;
			cmd.Parameters.Add(new OleDbParameter("@FileSize",OleDbType.Integer));
			cmd.Parameters["@FileSize"].Value=topic.Accessory.SizeLen;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}

		/// <summary>
		/// If user post a reply, update Topic.[Lasted]
		/// </summary>
		/// <param name="reply"></param>
		internal void UpdateLasted(Reply reply) {
			// Records the newest reply on its topic; setting [UpdateTime] to the database's Now()
			// moves the topic up in the UpdateTime DESC ordering of the list queries.
			// PutObjectProperty later turns [ReplyID] and [ReplyFromUser] into LastReply.
			string sSql=@"UPDATE [Topic] SET [ReplyID]=@ReplyID, 
					  [ReplyFromUser]=@FromUser, [UpdateTime]=Now()
					  WHERE [TopicID]=@TopicID";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@ReplyID",OleDbType.Integer));
			cmd.Parameters["@ReplyID"].Value=reply.UniqueID;
			cmd.Parameters.Add(new OleDbParameter("@FromUser",OleDbType.VarWChar,20));
			cmd.Parameters["@FromUser"].Value=reply.FromUser.UserName;
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=reply.TopicID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}

		/// <summary>
		/// Update ReCount according to Reply System.
		/// </summary>
		/// <param name="topicID"></param>
		internal void UpdateReCount(int topicID) {
			// The count is recomputed from [Reply] rather than incremented, so it stays correct
			// whether replies were added or removed.
			string sSql="UPDATE [Topic] SET [ReCount]=@ReCount WHERE [TopicID]=@TopicID";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@ReCount",OleDbType.Integer));
			// CountReply runs here, on its own connection, before this method opens its
			// connection.
			cmd.Parameters["@ReCount"].Value=CountReply(topicID);
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}
		/// <summary>
		/// COUNT returns one row even for a topic with no replies, giving 0; i starts at 0 in case
		/// no row is read.
		/// </summary>
		private int CountReply(int topicID) {
			int i=0;
			string sSql="SELECT COUNT([ReplyID]) FROM [Reply] WHERE [TopicID]=@TopicID";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				if(odr.Read()) i=odr.GetInt32(0);
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
			return i;
		}

		/// <summary>
		/// Update Board's Lasted after deleting or moving this board's topics.
		/// </summary>
		/// <param name="boardID"></param>
		private Topic GetLasted(int boardID) {
			Topic topic=null;
			// The subquery finds the highest TopicID among the board's topics in the view, and the
			// outer query returns that single row; with no topics, MAX is null and no row matches.
			string sSql=@"SELECT * FROM [VIEW_ListTopic]
					  WHERE [TopicID]=( SELECT MAX([TopicID]) FROM [VIEW_ListTopic]
					  WHERE [BoardID]=@BoardID )";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@BoardID",OleDbType.Integer));
			cmd.Parameters["@BoardID"].Value=boardID;

			conn.Open();
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				// Only the ID, board, title, author name and post time are filled, which is what
				// BoardTask.UpdateLasted is handed.
				if(odr.Read()) {
					topic=new Topic();
					topic.UniqueID=(int)odr[COL_TopicID];
					topic.BoardID=(int)odr[COL_BoardID];
					topic.Title=(string)odr[COL_Title];
					topic.FromUser=new RegUser((string)odr[COL_FromUser]);
					topic.PostTime=(DateTime)odr[COL_PostTime];
				}
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
			// A board left without topics gets TopicID 0 in its row: no latest topic.
			if(topic==null) {
				// For an empty board, BoardTask receives this board ID, an empty title and user
				// name, and the current time.
				topic=new Topic();
				topic.BoardID=boardID;
				topic.Title="";
				topic.FromUser=new RegUser("");
				topic.PostTime=DateTime.Now;
			}
			return topic;
		}
		/// <summary>
		/// Fills a Topic from the current reader row; the direct casts require TopicID, BoardID,
		/// Title, FromUser, PostTime, Clicked, ReCount, IsClassic and UpdateTime to be non-null.
		/// </summary>
		internal static void PutObjectProperty(Topic topic,OleDbDataReader dr) {
			topic.UniqueID=(int)dr[COL_TopicID];
			topic.BoardID=(int)dr[COL_BoardID];
			// The column's string form is parsed, so a stored 2 becomes the TopicLevel member
			// whose value is 2; Enum.Parse accepts a numeric string even when no member has that
			// value.
			topic.Level=(TopicLevel)Enum.Parse(typeof(TopicLevel),dr[COL_TopicLevel].ToString());
			topic.Title=(string)dr[COL_Title];
			topic.FromUser=new RegUser((string)dr[COL_FromUser]);
			topic.PostTime=(DateTime)dr[COL_PostTime];
			topic.Clicked=(int)dr[COL_Clicked];
			topic.ReCount=(int)dr[COL_ReCount];
			topic.IsClassic=(bool)dr[COL_IsClassic];
			topic.LastUpdate=(DateTime)dr[COL_UpdateTime];
			
			// make sure attachment's URL isn't empty
			if(!(dr[COL_FileURL] is DBNull) && ((string)dr[COL_FileURL]).Length>0) {
				// An attachment is built only when [FileURL] is non-null and non-empty; the other
				// file columns are then cast directly and must also be non-null.
				topic.Accessory=new UploadFile();
				topic.Accessory.FileName=(string)dr[COL_FileName];
				topic.Accessory.AbsoluteFileName=(string)dr[COL_FileURL];
				topic.Accessory.ContentType=(string)dr[COL_FileContentType];
				topic.Accessory.SizeLen=(int)dr[COL_FileSize];
			}
			// latest reply
			if((int)dr[COL_ReplyID]>0 && !(dr[COL_ReplyFromUser] is DBNull) && !((string)dr[COL_ReplyFromUser]).Equals("")) {
				// LastReply is set only for a positive [ReplyID] with a non-empty [ReplyFromUser];
				// [ReplyID] itself is cast directly, so it must be non-null in every row.
				topic.LastReply=new Reply();
				topic.LastReply.UniqueID=(int)dr[COL_ReplyID];
				topic.LastReply.FromUser=new RegUser((string)dr[COL_ReplyFromUser]);
			}
		}

		/// <summary>
		/// Search all topics.
		/// </summary>
		/// <param name="key">keyword</param>
		/// <returns>Topic.[Title] or Topic.[FromUser] fits</returns>
		public override Topic[] SearchTopic(string key) {
			ArrayList arlTopic=new ArrayList();
			// Unlike ListBoardTopic this query has no TOP limit, so every matching topic is
			// returned, in the same level and update-time order.
			string sSql=@"SELECT * FROM [VIEW_ListTopic] 
					  WHERE [Title] LIKE @key OR [FromUser] LIKE @key 
					  ORDER BY [TopicLevel] DESC, [UpdateTime] DESC";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@key",OleDbType.VarWChar,40));
			// The char and string concatenation wraps the key in wildcards: "abc" becomes "%abc%",
			// matching any title or author name that contains abc.
			cmd.Parameters["@key"].Value='%'+key+'%';

			conn.Open();
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				while(odr.Read()) {
					Topic t=new Topic();
					PutObjectProperty(t,odr);
					arlTopic.Add(t);
				}
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
			return (Topic[])arlTopic.ToArray(typeof(Topic));
		}

		public override Topic[] ListUserTopic(string userName) {
			ArrayList al=new ArrayList();
			// The author name must match exactly; no wildcards are added here.
			string sSql=@"SELECT * FROM [VIEW_ListTopic] WHERE [FromUser]=@FromUser
							 ORDER BY [TopicLevel] DESC, [UpdateTime] DESC";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@FromUser",OleDbType.VarWChar,20));
			cmd.Parameters["@FromUser"].Value=userName;

			conn.Open();
			try {
				OleDbDataReader odr=cmd.ExecuteReader();

				while(odr.Read()) {
					Topic t=new Topic();
					PutObjectProperty(t,odr);
					al.Add(t);
				}
			}
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
			return (Topic[])al.ToArray(typeof(Topic));
		}

		public override void PutTopicLevel(int topicID,TopicLevel level) {
			string sSql=@"UPDATE [Topic] SET [TopicLevel]=@TopicLevel
					  WHERE [TopicID]=@TopicID";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@TopicLevel",OleDbType.SmallInt));
			// The enum value is assigned directly, and the parameter's SmallInt type fixes the
			// stored numeric form.
			cmd.Parameters["@TopicLevel"].Value=level;
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}

		public override void PutTopicClassic(int topicID,bool classicFlag) {
			// Sets or clears the classic flag, which the [IsClassic] filter in ListBoardTopic
			// reads.
			string sSql=@"UPDATE [Topic] SET [IsClassic]=@ClassicFlag
					  WHERE [TopicID]=@TopicID";
			
			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@ClassicFlag",OleDbType.Boolean));
			cmd.Parameters["@ClassicFlag"].Value=classicFlag;
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }

			conn.Close();
		}

		/// <summary>
		/// Move a topic from one board to another.
		/// </summary>
		public override void MoveTopic(int topicID,int fromBoardID,int toBoardID) {
			// 转移后将话题降为普通话题，取消精华
			PutTopicLevel(topicID,TopicLevel.Common);
			// Level and classic flag are reset before the move and are not restored if the move
			// matches no row.
			PutTopicClassic(topicID,false);

			// The WHERE clause also checks fromBoardID, so a topic not on that board is left where
			// it is, yet both boards' statistics below are still recomputed.
			UpdateTopicBoardID(topicID,fromBoardID,toBoardID);

			BoardTask boardTask=new BoardTask();

			// 更新版面的统计信息
			boardTask.UpdateLasted(this.GetLasted(fromBoardID));
			// Both boards are recomputed only after the board ID changes, because GetLasted and
			// the count updates select topics by their current BoardID.
			boardTask.UpdateTopicNum(fromBoardID);
			boardTask.UpdateReplyNum(fromBoardID);

			boardTask.UpdateLasted(this.GetLasted(toBoardID));
			boardTask.UpdateTopicNum(toBoardID);
			boardTask.UpdateReplyNum(toBoardID);
		}

		private void UpdateTopicBoardID(int topicID,int fromBoardID,int toBoardID) {
			// The extra [BoardID] condition makes the update a no-op when the topic is not
			// currently on fromBoardID.
			string sSql=@"UPDATE [Topic] SET [BoardID]=@ToBoardID
					  WHERE [TopicID]=@TopicID AND [BoardID]=@FromBoardID;";

			OleDbConnection conn=DBConnection.CreateInstance();
			OleDbCommand cmd=new OleDbCommand(sSql,conn);
			cmd.Parameters.Add(new OleDbParameter("@ToBoardID",OleDbType.Integer));
			cmd.Parameters["@ToBoardID"].Value=toBoardID;
			cmd.Parameters.Add(new OleDbParameter("@TopicID",OleDbType.Integer));
			cmd.Parameters["@TopicID"].Value=topicID;
			cmd.Parameters.Add(new OleDbParameter("@FromBoardID",OleDbType.Integer));
			cmd.Parameters["@FromBoardID"].Value=fromBoardID;

			conn.Open();
			try { cmd.ExecuteNonQuery(); }
			catch(Exception ex) { conn.Close(); throw ex; }
			conn.Close();
		}

		public override void DeleteTopic(int topicID) {
		}
	}
}
