/*
 * Reads forum board categories from the Access database, either all of them or only the one whose
 * ID is given, and returns them as BoardClass objects ordered by descending SortID. It opens its
 * own connection from DBConnection, fills only the ID and name of each category, and closes the
 * connection whether reading succeeds or throws.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Altatro.Classes.Forum;
using Altatro.Classes.Collections;
using Altatro.DBTask;

namespace Altatro.AccessTask
{
    public class BoardClassTask : AbstractBoardClassTask
    {
        public BoardClassTask(){}

        public override BoardClass[] ListClass(int boardClassID)
        {
            ArrayList list = new ArrayList();
            Hashtable table = new Hashtable();
            
            // 产生查询SQL语句 CreateSql
            string sql;
            // Any negative ID means all categories, while zero or above selects a single one, so
            // an unknown ID yields an empty array.
            if (boardClassID < 0) {
                sql = "SELECT * FROM [BoardClass] ORDER BY [SortID] DESC";
            }
            else {
                sql = "SELECT * FROM [BoardClass] WHERE [BoardClassID]=@BoardClassID ORDER BY [SortID] DESC";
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
                    BoardClass boardClass = new BoardClass();
                    boardClass.UniqueID  = (int)myReader["BoardClassID"];
                    boardClass.ClassName = (string)myReader["ClassName"];
                    list.Add(boardClass);
                    table.Add(boardClass.UniqueID, boardClass);
                }
            }
            catch (Exception e) {
                myConn.Close();
                // The connection is closed before the exception is passed on, so a failed read
                // does not leave it open.
                throw e;
            }

            myConn.Close();

            return (BoardClass[])list.ToArray(typeof(BoardClass));
        }
    }
}
