/*
 * Reads and maintains forum boards in the Access database. ListBoard reads VIEW_ListBoard rows,
 * turns each into a Board through PutObjectProperty, and groups the boards under their category
 * name into a BoardBox. The internal methods keep the summary stored on a Board row in step with
 * other tables: UpdateLasted copies a topic's ID, title, author and time into the board, and
 * UpdateTopicNum and UpdateReplyNum recount topics and replies and write the totals back. Each
 * query opens its own connection from DBConnection and closes it on success and before rethrowing
 * any error.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Altatro.Classes.Forum;
using Altatro.Classes.Message;
using Altatro.Classes.Collections;
using Altatro.DBTask;

namespace Altatro.AccessTask
{
	/// <summary>
	/// 数据库操作类
	/// </summary>
	public class BoardTask : AbstractBoardTask
	{
        //============================== Field Names of Board ==============================
        public const string COL_BoardID           = "BoardID";
        /// <summary>
        /// Column names used by PutObjectProperty and LoadManageBoard; the four Topic columns hold
        /// the summary of the board's latest topic that UpdateLasted writes.
        /// </summary>
        public const string COL_BoardClassID      = "BoardClassID";
        public const string COL_BoardSortID       = "BoardSortID";
        public const string COL_BoardName         = "BoardName";
        public const string COL_BoardDescription  = "BoardDescription";
        public const string COL_BoardCreateTime   = "BoardCreateTime";
        public const string COL_TopicNum          = "TopicNum";
        public const string COL_ReplyNum          = "ReplyNum";
        public const string COL_TopicID           = "TopicID";
        public const string COL_TopicTitle        = "TopicTitle";
        public const string COL_TopicFromUser     = "TopicFromUser";
        public const string COL_TopicPostTime     = "TopicPostTime";
        //============================== Field Names of Board ==============================

        public BoardTask(){}

        /// <summary>
        /// Returns boards grouped by category name, with one BoardList per distinct ClassName, each
        /// holding its boards in row order.
        /// </summary>
        public override BoardBox ListBoard(int boardClassID)
        {
            BoardBox boardBox = new BoardBox();
            Hashtable table = new Hashtable();

            // 产生查询SQL语句 CreateSql
            string sql;
            // A negative ID lists every category, ordered first by category sort and then by board
            // sort, so each category's rows arrive together and the groups appear in category
            // order; a non-negative ID lists only that category's boards.
            if (boardClassID < 0) {
                sql = "SELECT * FROM [VIEW_ListBoard] ORDER BY [ClassSortID] DESC, [BoardSortID] DESC"; 
            }
            else {
                sql = @"SELECT * FROM [VIEW_ListBoard] 
						  WHERE [BoardClassID]=@BoardClassID 
						  ORDER BY [BoardSortID] DESC";
			}

            // 创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@BoardClassID", OleDbType.Integer));
            myCmd.Parameters["@BoardClassID"].Value = boardClassID;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();

                while (myReader.Read()) {
                    Board board = new Board();
                    PutObjectProperty(board, myReader);

                    // The table maps a category name to its BoardList the first time that name is
                    // seen; for example, rows A, A, B produce two lists, the first holding two
                    // boards. The value stored is what boardBox.Add returns, and that value is
                    // then used as the list to add to.
                    if (table[myReader["ClassName"]] == null) {
                        table.Add( myReader["ClassName"], boardBox.Add( new BoardList( (string)myReader["ClassName"] ) ) );
                    }
                    ( table[myReader["ClassName"]] as BoardList ).Add(board);
                }
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            
            myConn.Close();

            return boardBox;
        }

        /// <summary>
        /// Copies one row into a Board. BoardDescription is set only when the column is not null,
        /// and LastTopic only when TopicID is above zero, so a board with no topic keeps whatever
        /// values Board starts with for these.
        /// </summary>
        internal void PutObjectProperty(Board board, OleDbDataReader dr)
        {
            board.UniqueID = (int)dr[COL_BoardID];
            board.BoardClassID = (int)dr[COL_BoardClassID];
            board.BoardName = (string)dr[COL_BoardName];

            if ( !(dr[COL_BoardDescription] is DBNull) ) {
                board.BoardDescription = (string)dr[COL_BoardDescription];
            }

            board.TopicNum = (int)dr[COL_TopicNum];
            board.ReplyNum = (int)dr[COL_ReplyNum];

            if ((int)dr[COL_TopicID] > 0) {
                Topic lastedTopic = new Topic();
                lastedTopic.UniqueID = (int)dr[COL_TopicID];
                lastedTopic.Title = (string)dr[COL_TopicTitle];
                // Only the author's user name is read here, so the author object is built from
                // that name alone.
                lastedTopic.FromUser = new Classes.User.RegUser( (string)dr[COL_TopicFromUser] );
                lastedTopic.PostTime = (DateTime)dr[COL_TopicPostTime];

                board.LastTopic = lastedTopic;
            }
        }

        /// <summary>
        /// Writes the given topic's ID, title, author name and post time into the Board row named
        /// by topic.BoardID; these are the same columns PutObjectProperty reads back as LastTopic.
        /// </summary>
        internal void UpdateLasted(Topic topic)
        {
            // 创建SQL语句 CreateSql
            string sql  = @"UPDATE [Board] SET [TopicID]=@TopicID, [TopicTitle]=@TopicTitle,
					  [TopicFromUser]=@TopicFromUser, [TopicPostTime]=@TopicPostTime WHERE [BoardID]=@BoardID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            // OleDb binds these parameters by the order in which they are added, not by name, so
            // that order must follow the placeholders in the SQL.
            myCmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
            myCmd.Parameters["@TopicID"].Value = topic.UniqueID;
            myCmd.Parameters.Add(new OleDbParameter("@TopicTitle", OleDbType.VarWChar, 40));
            myCmd.Parameters["@TopicTitle"].Value = topic.Title;
            myCmd.Parameters.Add(new OleDbParameter("@TopicFromUser", OleDbType.VarWChar, 20));
            myCmd.Parameters["@TopicFromUser"].Value = topic.FromUser.UserName;
            myCmd.Parameters.Add(new OleDbParameter("@TopicPostTime", OleDbType.DBTimeStamp));
            myCmd.Parameters["@TopicPostTime"].Value = topic.PostTime;
            myCmd.Parameters.Add(new OleDbParameter("@BoardID", OleDbType.Integer));
            myCmd.Parameters["@BoardID"].Value = topic.BoardID;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                myCmd.ExecuteNonQuery();
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();
        }

        /// <summary>
        /// Recounts the board's topics and stores the total instead of adjusting the old value, so
        /// the stored count matches the Topic table after any change.
        /// </summary>
        internal void UpdateTopicNum(int boardID)
        {
            // 创建SQL语句 CreateSql
            string sql = "UPDATE [Board] SET [TopicNum]=@TopicNum WHERE [BoardID]=@BoardID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@TopicNum", OleDbType.Integer));
            // CountTopic opens and closes its own connection here, before this method opens its
            // one, so the two connections are never open at the same time.
            myCmd.Parameters["@TopicNum"].Value = CountTopic(boardID);
            myCmd.Parameters.Add(new OleDbParameter("@BoardID", OleDbType.Integer));
            myCmd.Parameters["@BoardID"].Value = boardID;

            // 执行数据操作 ExecuteNonQuery
            myConn.Open();
            try {
                myCmd.ExecuteNonQuery();
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();
        }

        /// <summary>
        /// Returns the number of Topic rows for the board; the COUNT query yields one row, and 0 is
        /// kept if no row is read.
        /// </summary>
        private int CountTopic(int boardID)
        {
            int TopicNum = 0;

            // 创建SQL语句 CreateSql
            string sql = "SELECT COUNT([TopicID]) FROM [Topic] WHERE [BoardID]=@BoardID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@BoardID", OleDbType.Integer));
            myCmd.Parameters["@BoardID"].Value = boardID;

            // 执行数据操作 ExecuteDataReader
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                    TopicNum = myReader.GetInt32(0);
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();

            return TopicNum;
        }

        /// <summary>
        /// Uses the same recount pattern as UpdateTopicNum, but for replies: CountReply runs first
        /// on its own connection, and its total replaces ReplyNum.
        /// </summary>
        internal void UpdateReplyNum(int boardID)
        {
            // 创建SQL语句 CreateSql
            string sql = "UPDATE [Board] SET [ReplyNum]=@ReplyNum WHERE [BoardID]=@BoardID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@ReplyNum", OleDbType.Integer));
            myCmd.Parameters["@ReplyNum"].Value = CountReply(boardID);
            myCmd.Parameters.Add(new OleDbParameter("@BoardID", OleDbType.Integer));
            myCmd.Parameters["@BoardID"].Value = boardID;

            // 执行数据操作 ExecuteNonQuery
            myConn.Open();
            try {
                myCmd.ExecuteNonQuery();
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();
        }

        /// <summary>
        /// Counts the replies whose topic belongs to the board, through the subquery of that
        /// board's topic IDs; a board with no topics yields 0.
        /// </summary>
        private int CountReply(int boardID)
        {
            int ReplyNum = 0;

            // 创建SQL语句 CreateSql
            string sql = @"SELECT COUNT([ReplyID]) FROM [Reply]
					  WHERE [TopicID] IN ( SELECT [TopicID] FROM [Topic] WHERE [BoardID]=@BoardID )";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@BoardID", OleDbType.Integer));
            myCmd.Parameters["@BoardID"].Value = boardID;

            // 执行数据操作 ExecuteDataReader
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                    ReplyNum = myReader.GetInt32(0);
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();

            return ReplyNum;
        }

        public override void AddNewBoard(Board board)
        {}

        public override void ModifyInfo(int boardID, string boardName, string boardDescription, int sortID)
        {}
        #region 移动全部主题
        public override void MoveAllTopic(int[] boardIDs, int toBoardID)
        {
        }
        #endregion
        #region 版主操作
        public override void AddManager(int boardID, string userName)
        {}

        public override void RemoveManager(int boardID, string userName)
        {}

        /// <summary>
        /// Returns the boards the user manages, found through the Manager table; only UniqueID and
        /// BoardName are filled, and a user who manages none gets an empty array.
        /// </summary>
        public override Board[] LoadManageBoard(string userName)
        {
            ArrayList manageBoardList = new ArrayList();

            // 创建SQL语句 CreateSql
            string sql = @"SELECT * FROM [Board] WHERE [BoardID] IN (
					  SELECT [BoardID] FROM [Manager] WHERE [UserName]=@UserName )";

            // 创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();
                while (myReader.Read()) {
                    Board board = new Board();
                    board.UniqueID = (int)myReader[COL_BoardID];
                    board.BoardName = (string)myReader[COL_BoardName];
                    manageBoardList.Add(board);
                }
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();

            return (Board[])manageBoardList.ToArray(typeof(Board));
        }

        #endregion
    }
}
