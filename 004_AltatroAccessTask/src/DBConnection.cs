/*
 * Builds a new, unopened OleDb connection to the Access file whose path is held in the
 * AccessDbConn app setting, mapped to a server path through the current web request; callers must
 * open and close it themselves.
 */
using System.Data.OleDb;
using System.Configuration;
using System.Web;

namespace Altatro.AccessTask
{
	/// <summary>
	/// 数据库连接类
	/// </summary>
	public sealed class DBConnection
	{
		private DBConnection(){}

        public static OleDbConnection CreateInstance()
        {
            string connectionString, filePath;
            string driver = "PROVIDER=Microsoft.Jet.OLEDB.4.0; DATA Source=";

            filePath = ConfigurationSettings.AppSettings["AccessDbConn"];
            filePath = HttpContext.Current.Server.MapPath(filePath);

            connectionString = driver + filePath;

            return new OleDbConnection(connectionString);
        }
	}
}
