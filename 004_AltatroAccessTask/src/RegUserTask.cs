/*
 * Reads and writes user accounts in the RegUser table: login checks, registration, profile load
 * and update, the recent-registration list, and counts. Each method gets its own connection from
 * DBConnection.CreateInstance, runs one command, and closes the connection on both the normal and
 * the exception path before returning or rethrowing. Passwords arrive as already-hashed strings
 * and are compared to the stored Password column directly in SQL. A successful UserLogin calls
 * UpdateLastLogin, which opens a second connection while the first is still open.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using Altatro.DBTask;
using Altatro.Classes.User;

namespace Altatro.AccessTask
{
	/// <summary>
	/// RegUserTask 和用户关系的数据存取业务
	/// </summary>
	/// <remarks>
	/// <p>在单层的系统中，程序类和数据库访问层组成和部署是一整体的；在两层或三层系统中（中间层），</p>
	/// <p>程序类负责面对对象系统的数据存取，而数据库访问层类，如本类RegUserTask，负责对数据库的数</p>
	/// <p>据存取，即程序类通过调用数据库访问层类程序类最终访问数据库，成为了数据库数据访问的客户端；</p>
	/// <p>RegUser 类是数据的载体</p>
	/// </remarks>
	public class RegUserTask : AbstractRegUserTask
	{
		/// <summary>
		/// These are RegUser column names used to index data readers by name, as LoadUserInfo and
		/// ListNewReg do.
		/// </summary>
		public const string COL_UserName = "UserName";
		public const string COL_Password = "Password";
		public const string COL_EMail = "EMail";
		public const string COL_PubNum = "PubNum";
		public const string COL_DelNum = "DelNum";
		public const string COL_RegTime = "RegTime";
		public const string COL_LastLoginTime = "LastLoginTime";
		public const string COL_IPAddress = "IPAddress";
		public const string COL_IsDeactive = "IsDeactive";

		/// <summary>
		/// RegUserTask 的默认构造函数
		/// </summary>
		public RegUserTask()
		{
		}

		/// <summary>
		/// 通过数据表RegUser的列UserName、Password核实用户登录资格
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="userMd5Pwd"></param>
		/// <returns>如果用户名和密码匹配返回查询到的用户名；否则返回空字符串</returns>
		public override string UserLogin( string userName, string userMd5Pwd )
		{
			// Both name and password hash must match in the same row. The hash is compared as a
			// plain string, so the caller must produce it the same way as RegisterNew and
			// UpdateUserInfo received it.
			string sqlText = "SELECT [UserName] FROM [RegUser] WHERE [UserName]=@UserName AND [Password]=@UserPwd";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName;
			cmd.Parameters.Add( new OleDbParameter( "@UserPwd", OleDbType.VarWChar, 128 ) );
			cmd.Parameters["@UserPwd"].Value = userMd5Pwd;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				if( rdr.Read() )
				{
					// Returns the name as stored in the row rather than the caller's input, and
					// records the login under that stored name.
					userName = rdr.GetString(0);
					UpdateLastLogin( userName );
				}
				else
					userName = "";
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return userName;
		}

		/// <summary>
		/// 更新最近登录时间
		/// </summary>
		/// <remarks>
		/// <p>用户注册成功后，也可亲自登录，登录成功更新最近登录时间 LastLoginTime 和  IP 地址 IPAddress</p>
		/// </remarks>
		/// <param name="userName"></param>
		public override void UpdateLastLogin( string userName )
		{
			// Now() is evaluated by the database, so the stored time is the database host's clock.
			// The address comes from the current visitor.
			string sqlText = 
					@"UPDATE [RegUser] SET [LastLoginTime]=Now(), [IPAddress]=@IPAddress
					  WHERE [UserName]=@UserName";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@IPAddress", OleDbType.VarWChar, 64 ) );
			cmd.Parameters["@IPAddress"].Value = Visitor.Current.IPAddress;
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName;
			con.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}
		
		/// <summary>
		/// 核实用户是否存在
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override bool UserIsExists( string userName )
		{
			bool exists = false;

			// The selected value is irrelevant; the check only needs to know whether any row
			// exists, which rdr.Read() reports.
			string sqlText = "SELECT -1 FROM [RegUser] WHERE [UserName]=@UserName";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName ;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				exists = rdr.Read();
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return exists;
		}

		internal void IncrementPubNum( string userName )
		{
			// The increment happens inside one UPDATE statement rather than as a read followed by
			// a write in C#. A name that matches no row changes nothing and raises no error.
			string sqlText = 
					@"UPDATE [RegUser] SET [PubNum]=[PubNum]+1 
					  WHERE [UserName]=@UserName";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName ;
			con.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		/// <summary>
		/// 将用户信息保存至数据表RegUser中
		/// </summary>
		/// <param name="user"></param>
		public override void RegisterNew( RegUser user, string userMd5Pwd )
		{
			// Only the name, hash and e-mail are written. The other columns that LoadUserInfo
			// later reads, such as PubNum and RegTime, get whatever values the table itself
			// supplies.
			string sqlText = 
					@"INSERT INTO [RegUser]([UserName], [Password], [EMail]) 
					  VALUES(@UserName, @UserPwd, @EMail)";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = user.UserName;
			cmd.Parameters.Add( new OleDbParameter( "@UserPwd", OleDbType.VarWChar, 128 ) );
			cmd.Parameters["@UserPwd"].Value = userMd5Pwd;
			cmd.Parameters.Add( new OleDbParameter( "@EMail", OleDbType.VarWChar, 50 ) );
			cmd.Parameters["@EMail"].Value = user.EMail;
			con.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}


		/// <summary>
		/// 获取用户个人信息
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override RegUser LoadUserInfo( string userName )
		{
			// Stays null when no row matches, so callers must handle a null result for an unknown
			// user.
			RegUser user = null;

			string sqlText = 
					@"SELECT [UserName], [EMail], [PubNum], [DelNum], [RegTime] FROM [RegUser] 
					  WHERE [UserName]=@UserName";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = userName;
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				if( rdr.Read() )
				{
					user = new RegUser();
					// These casts assume the columns are non-null and of exactly these types.
					user.UserName = (string)rdr[COL_UserName];
					user.EMail = (string)rdr[COL_EMail];
					user.PubNum = (int)rdr[COL_PubNum];
					user.DelNum = (int)rdr[COL_DelNum];
					user.RegTime = (DateTime)rdr[COL_RegTime];
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return user;
		}

		/// <summary>
		/// 更新用户个人信息
		/// </summary>
		/// <param name="user"></param>
		/// <param name="oldUserMd5Pwd">老密码的MD5加密码</param>
		/// <param name="newUserMd5Pwd">新密码的MD5加密码</param>
		public override void UpdateUserInfo( RegUser user, string oldUserMd5Pwd, string newUserMd5Pwd )
		{
			string sqlText = 
					@"UPDATE [RegUser] SET [Password]=@NewUserPwd, [EMail]=@EMail 
					  WHERE [UserName]=@UserName AND [Password]=@OldUserPwd";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			// Parameters are added in the same order as their placeholders in the SQL, which OleDb
			// uses for positional binding.
			cmd.Parameters.Add( new OleDbParameter( "@NewUserPwd", OleDbType.VarWChar, 128 ) );
			cmd.Parameters["@NewUserPwd"].Value = newUserMd5Pwd;
			cmd.Parameters.Add( new OleDbParameter( "@EMail", OleDbType.VarWChar, 50 ) );
			cmd.Parameters["@EMail"].Value = user.EMail;
			cmd.Parameters.Add( new OleDbParameter( "@UserName", OleDbType.VarWChar, 20 ) );
			cmd.Parameters["@UserName"].Value = user.UserName;
			cmd.Parameters.Add( new OleDbParameter( "@OldUserPwd", OleDbType.VarWChar, 128 ) );
			cmd.Parameters["@OldUserPwd"].Value = oldUserMd5Pwd;
			con.Open();

			try
			{
				// 如果 cmd.ExecuteNonQuery() != 1，则意味着更新信息失败，抛出例外
				if( cmd.ExecuteNonQuery() != 1 ) throw new Exception( "用户信息更新失败，更新结果不为1" );
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();
		}

		/// <summary>
		/// 冻结用户
		/// </summary>
		/// <param name="userName"></param>
		public override void DeactiveUser( string userName )
		{
		}

		/// <summary>
		/// 列出最新注册用户
		/// </summary>
		/// <returns></returns>
		public override Altatro.Classes.User.RegUser[] ListNewReg()
		{
			ArrayList list = new ArrayList();

			// Runs a saved query named PROC_ListNewReg. Only its UserName, EMail and RegTime
			// columns are read, so PubNum and DelNum keep their defaults on the returned objects.
			string sqlText = "EXEC [PROC_ListNewReg]";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				while( rdr.Read() )
				{
					RegUser user = new RegUser();

					user.UserName = (string)rdr[COL_UserName];
					user.EMail = (string)rdr[COL_EMail];
					user.RegTime = (DateTime)rdr[COL_RegTime];

					list.Add( user );
				}
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			// An empty result gives an empty array, not null.
			return (Altatro.Classes.User.RegUser[])( list.ToArray(typeof(Altatro.Classes.User.RegUser)) );
		}

		/// <summary>
		/// 统计用户数
		/// </summary>
		/// <returns></returns>
		public override int CountRegUser()
		{
			int count = 0;

			// Counts the RegUser rows that have a non-null RegUserID.
			string sqlText = "SELECT COUNT(RegUserID) AS [CountRegUser] FROM [RegUser]";
			OleDbConnection con = DBConnection.CreateInstance();
			OleDbCommand cmd = new OleDbCommand( sqlText, con );
			con.Open();
			try
			{
				OleDbDataReader rdr = cmd.ExecuteReader();
				// Stays 0 if no row comes back.
				if( rdr.Read() ) count = rdr.GetInt32( 0 );
			}
			catch( Exception e )
			{
				con.Close();
				throw e;
			}
			con.Close();

			return count;
		}
	}
}
