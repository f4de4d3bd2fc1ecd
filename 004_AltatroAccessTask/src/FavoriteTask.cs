/*
 * Manages each user's favourite topics in the Favorite table. ListFavorite joins the user's
 * favourites to VIEW_ListTopic and builds Favorite objects through TopicTask's row reader.
 * AddTopic first checks with CanAddFavorite and then calls InsertNewFavorite, each on its own
 * connection. RemoveTopic deletes several favourites over one connection, and PutFavoriteLevel
 * changes the level of a single favourite. Each method closes its connection before rethrowing a
 * database error.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Altatro.Classes.Forum;
using Altatro.Classes.Message;
using Altatro.Classes.Collections;
using Altatro.Classes.User;
using Altatro.DBTask;

namespace Altatro.AccessTask
{
	/// <summary>
	/// 管理用户收藏夹操作类
	/// </summary>
	public class FavoriteTask : AbstractFavoriteTask
	{
        //======================= Field Names of Favorite=======================
        public const string COL_UserName      = "UserName";
        /// <summary>
        /// Column names of the Favorite table; COL_FavoriteLevel is read from the joined result in
        /// ListFavorite.
        /// </summary>
        public const string COL_TopicID       = "TopicID";
        public const string COL_FavoriteLevel = "FavoriteLevel";
        //======================= Field Names of Favorite=======================

        public FavoriteTask(){}

        /// <summary>
        /// Returns the user's favourites with the highest level first and, within a level, the
        /// newest topic ID first; the subquery limits the join to that user's rows.
        /// </summary>
        public override Favorite[] ListFavorite(string userName)
        {
            ArrayList list = new ArrayList();

            // 创建SQL语句 CreateSql
            string sql = @"SELECT [VIEW_ListTopic].*, [X].[FavoriteLevel]
					  FROM ( SELECT * FROM [Favorite] WHERE [UserName]=@UserName ) AS [X]
					  LEFT JOIN [VIEW_ListTopic] ON [X].[TopicID]=[VIEW_ListTopic].[TopicID]
					  ORDER BY [FavoriteLevel] DESC, [VIEW_ListTopic].[TopicID] DESC";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();

                while (myReader.Read()) {
                    Topic topic = new Topic();
                    Favorite favoriteTopic = new Favorite();
                    // TopicTask fills the topic from the view's columns in the same row.
                    TopicTask.PutObjectProperty(topic, myReader);

                    favoriteTopic.FavoriteTopic = topic;
                    // The level column's text is parsed back into the enum; a stored number such
                    // as 2 gives the FavoriteLevel value 2, and the parse is case-sensitive.
                    favoriteTopic.Level = (FavoriteLevel)Enum.Parse(typeof(FavoriteLevel), myReader[COL_FavoriteLevel].ToString(), false);
                    list.Add(favoriteTopic);
                }
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }

            myConn.Close();

            return (Favorite[])list.ToArray(typeof(Favorite));
        }

        /// <summary>
        /// Refuses with an exception when the user wrote the topic or already has it as a
        /// favourite; otherwise it inserts the favourite.
        /// </summary>
        public override void AddTopic(string userName, int topicID)
        {
            if (!CanAddFavorite(userName, topicID))
                throw new Exception("无法将主题加入到用户收藏夹，您已经收藏了该主题或您是该主题的作者");

            InsertNewFavorite(userName, topicID);
		}

        /// <summary>
        /// Returns true only when the UNION finds no row, that is, when the user is neither the
        /// topic's author nor already holding it in Favorite.
        /// </summary>
        private bool CanAddFavorite(string userName, int topicID)
        {
            bool ok = true;

            // 创建SQL语句 CreateSql
            string sql = "";
            sql += "SELECT [FromUser], [TopicID] FROM [Topic] ";
            sql += "WHERE [FromUser]=@UserName AND [TopicID]=@TopicID ";
            sql += "UNION ";
            sql += "SELECT [UserName], [TopicID] FROM [Favorite] ";
            sql += "WHERE [UserName]=@UserName AND [TopicID]=@TopicID ";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;
            myCmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
            myCmd.Parameters["@TopicID"].Value = topicID;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                ok = !(myCmd.ExecuteReader().Read());
            }
            catch (Exception e) {
                myConn.Close();
                throw e;
            }
            myConn.Close();

            return ok;
        }

        /// <summary>
        /// Inserts only the user and the topic; the level is not set here and is changed afterwards
        /// through PutFavoriteLevel.
        /// </summary>
        private void InsertNewFavorite(string userName, int topicID)
        {
            string sql = "";
            sql += "INSERT INTO [Favorite]([UserName], [TopicID]) ";
            sql += "VALUES(@UserName, @TopicID)";

            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;
            myCmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
            myCmd.Parameters["@TopicID"].Value = topicID;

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

        public override void RemoveTopic(string userName, int[] topicIDs)
        {
            // 创建SQL语句 CreateSql
            string sql = "DELETE FROM [Favorite] WHERE [UserName]=@UserName AND [TopicID]=@TopicID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;
            myCmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
            // This starting value is overwritten before each execution in the loop.
            myCmd.Parameters["@TopicID"].Value = -1;

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            for (int i=0; i<topicIDs.Length; i++) {
                myCmd.Parameters["@TopicID"].Value = topicIDs[i];

                try {
                    myCmd.ExecuteNonQuery();
                }
                catch (Exception e) {
                    myConn.Close();
                    throw e;
                }
            }
            myConn.Close();
        }

        /// <summary>
        /// Stores the level's enum value as an integer on the user's favourite row; if the topic is
        /// not among the user's favourites, no row changes.
        /// </summary>
        public override void PutFavoriteLevel(string userName, int topicID, FavoriteLevel level)
        {
            // 创建SQL语句 CreateSql
            string sql = @"UPDATE [Favorite] SET [FavoriteLevel]=@FavoriteLevel
					  WHERE [UserName]=@UserName AND [TopicID]=@TopicID";

            //创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@FavoriteLevel", OleDbType.Integer));
            myCmd.Parameters["@FavoriteLevel"].Value = level;
            myCmd.Parameters.Add(new OleDbParameter("@UserName", OleDbType.VarWChar, 20));
            myCmd.Parameters["@UserName"].Value = userName;
            myCmd.Parameters.Add(new OleDbParameter("@TopicID", OleDbType.Integer));
            myCmd.Parameters["@TopicID"].Value = topicID;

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
	}
}
