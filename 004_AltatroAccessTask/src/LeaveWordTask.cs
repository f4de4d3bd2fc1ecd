/*
 * Reads and posts leave words stored in the LeaveWord table. ListLWord returns the newest entries.
 * PostNewLWord inserts one entry through InsertNewLeaveWord and then raises the poster's publish
 * count through RegUserTask. Each query uses its own connection from DBConnection and closes it
 * before rethrowing an error.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.DBTask;

namespace Altatro.AccessTask
{
	public class LeaveWordTask : AbstractLWordTask
	{
		public LeaveWordTask(){}

        /// <summary>
        /// Returns at most maxRecord entries, newest first by LeaveWordID; the integer count is
        /// joined straight into the SQL text, and each author is built from the stored user name
        /// alone.
        /// </summary>
        public override LeaveWord[] ListLWord(int maxRecord)
        {
            ArrayList list = new ArrayList();

            // 创建SQL语句 CreateSql
            string sql = "SELECT TOP " + maxRecord + " * FROM [LeaveWord] ORDER BY [LeaveWordID] DESC";

            // 创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);

            // 执行数据操作 ExecuteOpration
            myConn.Open();
            try {
                OleDbDataReader myReader = myCmd.ExecuteReader();

                while (myReader.Read()) {
                    LeaveWord myLWord = new LeaveWord();

                    myLWord.UniqueID = (int)myReader["LeaveWordID"];
                    myLWord.FromUser = new RegUser((string)myReader["FromUser"]);
                    myLWord.Content = new TextContent((string)myReader["Content"]);
                    myLWord.PostTime = (DateTime)myReader["PostTime"];

                    list.Add(myLWord);
                }
            }
            catch(Exception e) {
                myConn.Close();
                throw e;
            }

            myConn.Close();

            return (LeaveWord[])list.ToArray(typeof(LeaveWord));
        }

        /// <summary>
        /// The count increment runs only after the insert succeeds, because an insert error
        /// propagates before that line is reached.
        /// </summary>
        public override void PostNewLWord(LeaveWord leaveWord)
        {
            // 保存留言信息 SaveLWordInfo
            InsertNewLeaveWord(leaveWord);

            // 更新数据 UpdateData
            RegUserTask myUserTask = new RegUserTask();
            myUserTask.IncrementPubNum( leaveWord.FromUser.UserName );
        }
        
        /// <summary>
        /// Saves the author's name, the content as produced by ToXmlNText, and the current
        /// visitor's IP address; ListLWord later wraps the stored content back in a TextContent.
        /// </summary>
        private void InsertNewLeaveWord(LeaveWord leaveWord)
        {
            // 创建SQL语句 CreateSql
            string sql = @"INSERT INTO [LeaveWord]([FromUser], [Content], [SessionIP])
					  VALUES(@FromUser, @Content, @SessionIP)";

            // 创建数据库连接 CreateConnection
            OleDbConnection myConn = DBConnection.CreateInstance();
            OleDbCommand myCmd = new OleDbCommand(sql, myConn);
            myCmd.Parameters.Add(new OleDbParameter("@FromUser", OleDbType.VarWChar, 20));
            myCmd.Parameters["@FromUser"].Value = leaveWord.FromUser.UserName;
            myCmd.Parameters.Add(new OleDbParameter("@Content", OleDbType.LongVarWChar));
            myCmd.Parameters["@Content"].Value = leaveWord.Content.ToXmlNText();
            myCmd.Parameters.Add(new OleDbParameter("@SessionIP", OleDbType.VarWChar, 64));
            myCmd.Parameters["@SessionIP"].Value = Visitor.Current.IPAddress;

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

        public override void DeleteLWord(int leaveWordID)
        {}
	}
}
