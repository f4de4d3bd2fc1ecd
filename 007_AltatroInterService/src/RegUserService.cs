using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using Altatro.Classes.User;
using Altatro.DALFactory;
using Altatro.Classes.Message;

/*
 UserLogin                  -用户登陆系统
 UpdateLastLogin            -更新用户最后一次登陆的信息
 RegisterNew                -注册新用户
 CountRegUser               -返回注册的用户数量
*/


namespace Altatro.InterService
{
	/// <summary>
	/// 用户服务程序类
	/// </summary>
	public class RegUserService
	{
		/// <summary>
		/// 用户cookie常量，保存用户登陆名称、用户密码Md5之后的16进制字符串
		/// </summary>
		public const string CK_UserCookie = "Altatro.UserCookie";
		/// <summary>
		/// The value under this key is the hex string from GetMd5Password, not the typed password.
		/// </summary>
		public const string CK_UserName = "Altatro.UserName";
		public const string CK_UserPassword = "Altatro.UserPassword";

		/// <summary>
		/// 用户登陆，保存登陆信息到cookie
		/// </summary>
		/// <param name="userName"> 用户名 </param>
		/// <param name="userPwd"> 用户密码 </param>
		/// <param name="saveCookie"> 是否保存cookie </param>
		public void UserLogin( string userName, string userPwd, bool saveCookie )
		{
			// 判断用户密码是否正确
			string userMd5Pwd = GetMd5Password( userPwd );
			// This throws when the name is unknown or the password is wrong, so no cookie is
			// written in that case.
			UserLoginWithoutBox( userName, userMd5Pwd );

			// 判断用户登陆是否成功，成功则保持cookie
			if ( !Visitor.Current.IsGuest )
			{
				HttpCookie httpCookie = new HttpCookie( CK_UserCookie );
				httpCookie.Values.Add( CK_UserName, userName );
				httpCookie.Values.Add( CK_UserPassword, userMd5Pwd );
				// Without an Expires value the cookie ends with the browser session. With
				// saveCookie it lasts until the last day of year 9999.
				if ( saveCookie )
					httpCookie.Expires = new DateTime( 9999, 12, 31 );
				HttpContext.Current.Response.Cookies.Add( httpCookie );
			}
		}

		/// <summary>
		/// 用户登陆（无需输出box）
		/// </summary>
		/// <param name="userName"> 用户名 </param>
		/// <param name="userMd5Pwd"> Md5运算过后的用户密码 </param>
		public void UserLoginWithoutBox( string userName, string userMd5Pwd )
		{
			// The name returned by the store replaces the typed one, and the visitor is logged in
			// under it. An empty result means the login failed.
			userName = DBTaskDriver.CreateInstance().DriveRegUserTask().UserLogin(userName,userMd5Pwd);
			if ( userName.Length <= 0 )
				throw new Exception( "用户名不存在，或密码错误！" );

			Visitor.Current.Login( userName );
		}

		/// <summary>
		/// 更新用户最后一次登陆的时间和IP地址
		/// </summary>
		/// <param name="userName"> 用户名 </param>
		public void UpdateLastLogin( string userName )
		{
			// Besides recording the login, this also expires the login cookie and logs the visitor
			// out, so the visitor is a guest afterwards.
			DBTaskDriver.CreateInstance().DriveRegUserTask().UpdateLastLogin(userName);
			HttpContext.Current.Response.Cookies[ CK_UserCookie ].Expires = DateTime.Now;

			Visitor.Current.Logout();
		}

		/// <summary>
		/// 将字符串转换成Md5加密之后的16进制表示
		/// </summary>
		/// <param name="userPwd"> 待处理字符串 </param>
		/// <returns> 处理之后的字符串 </returns>
		public string GetMd5Password( string userPwd )
		{
			byte[] encodeBytes = GetByteArray( userPwd );
			HashAlgorithm md5 = new MD5CryptoServiceProvider();
			byte[] md5UserPwd = md5.ComputeHash( encodeBytes );	   // Md5加密计算
			// BitConverter gives uppercase hex pairs joined by hyphens, 47 characters for 16
			// bytes. Stored passwords are compared in this exact form, so changing the format or
			// the byte encoding stops existing users from logging in.
			return BitConverter.ToString( md5UserPwd );			   // Md5的16进制字符串
		}

		/// <summary>
		/// A character up to 255 becomes one byte with the same value. For example "é" (0xE9) gives
		/// the single byte 0xE9, not the two UTF-8 bytes.
		/// </summary>
		private byte[] GetByteArray( string src )
		{
			byte[] ret = new byte[ src.Length ];
			for ( int i = 0; i < src.Length; ++ i )
			{
				// 一个字节放不下的字符（如汉字）：整个字符串按 UTF-8 取字节；其余密码的字节与原来的相同
				if ( src[i] > 255 )
					return System.Text.Encoding.UTF8.GetBytes( src );
				// This cannot overflow, because any character above 255 has already returned.
				ret[ i ] = Convert.ToByte( src[i] );
			}
			return ret;
		}

		/// <summary>
		/// 用户登出
		/// </summary>
		public void Logout()
		{
			HttpCookie httpCookie = HttpContext.Current.Response.Cookies[ CK_UserCookie ];
			if ( httpCookie != null )
				httpCookie.Expires = DateTime.Now;			// 设置cookie超时时间为现时
			Visitor.Current.Logout();
		}

		/// <summary>
		/// 判断注册名称是否有效
		/// </summary>
		/// <param name="userName"> 注册的用户名称 </param>
		/// <returns>true 表示成功；false 表示失败</returns>
		public bool UserIsExists( string userName )
		{
			// An invalid name throws instead of returning false.
			if ( ! ValidateUserName( userName ) )			// 判断用户名称是否有效
				throw new Exception( "用户名称无效！" );

			return DBTaskDriver.CreateInstance().DriveRegUserTask().UserIsExists(userName);
		}

		// 判断用户名称是否有效
		// 1. 用户名称长度必须小于等于20，只能包括英文字母、数字或下划线，可以以英文字母或下划线为开始
		internal bool ValidateUserName( string userName )
		{
			if ( userName.Length > 20 )
				return false;

			// In .NET, \w also matches non-English letters and digits. The pattern needs at least
			// one character, so an empty name fails. A leading digit is accepted. A null name
			// throws on Length above.
			Regex regex = new Regex( @"\A((\w|_)+?)\z" );
			return regex.IsMatch( userName );
		}

		// 判断EMail是否有效
		internal bool ValidateEMail( string eMail )
		{
			if ( eMail.Length > 50 )
				return false;

			Regex regex = new Regex( @"\A(\w+?)@(\w+?)(((\.)(\w+?)){1,2})\z" );
			return regex.IsMatch( eMail );
		}

		/// <summary>
		/// 注册新用户
		/// </summary>
		/// <param name="user"> 注册用户名称 </param>
		public void RegisterNew( RegUser user, string userPwd )
		{
			// 判断用户对象是否为空，合法
			if ( ! Validate( user, userPwd ) )
				throw new Exception( "注册失败，注册用户对象参数设置不正确" );

			string userMd5Pwd = GetMd5Password( userPwd );

			// 写入Msg数据库
			DBTaskDriver.CreateInstance().DriveRegUserTask().RegisterNew(user, userMd5Pwd);
			// This must follow the insert, so the next count read goes back to the store.
			CacheService.CountRegUser = -1;		// 缓存的注册用户数已过时

			// 系统自动发送注册成功邮件
			Mail mail = new Mail();				// 创建邮件对象
			mail.FromUser = new RegUser( "System" );
			mail.Title = "注册成功，谢谢您的支持";
			mail.Content = new TextContent( GetCongratulationMailContent() );
			mail.ToUsers = user.UserName;

			// 写入Mail数据库
			DBTaskDriver.CreateInstance().DriveMailTask().PostNewMail(mail);
		}

		// 判断用户对象是否合法
		// 1. 用户名必须有效
		// 2. 密码的长度必须大于等于6，小于等于16
		// 3. EMail地址必须有效
		internal bool Validate( RegUser user, string userPwd )
		{
			// user is tested for null before its fields are read. A null password throws on
			// Length. Passwords of 6 to 16 characters, both included, are accepted.
			if ( user == null || ! ValidateUserName( user.UserName ) 
				|| userPwd.Length<6 || userPwd.Length>16 || ! ValidateEMail( user.EMail )
				)
				return false;
			else
				return true;
		}

		private string GetCongratulationMailContent()
		{
			string mailContent = "";
			mailContent += "您好：\n";
			mailContent += "您已经成功的注册并成为了本论坛的用户。\n";
			mailContent += "在这个论坛中，您可以浏览主题和回复，也可以在相应的讨论区中发表新的主题或回复别人的主题。\n";
			mailContent += "可以通过论坛中的邮件系统与该论坛中的其他用户交流。\n";
			mailContent += "如果您有其他问题，可以通过 forumadmin@mail.example 或 http://www.forum.example/ 联系管理员...\n";
			mailContent += "再次谢谢您对本论坛的支持！";
			return mailContent;
		}

		/// <summary>
		/// 加载用户信息
		/// </summary>
		/// <param name="userName"> 待加载用户信息的用户名  </param>
		/// <returns></returns>
		public RegUser LoadInfo( string userName )
		{
			return DBTaskDriver.CreateInstance().DriveRegUserTask().LoadUserInfo(userName);
		}

		/// <summary>
		/// 更新系统中的用户信息
		/// </summary>
		/// <param name="user"> 更新的用户对象 </param>
		public void Update( RegUser user, string oldUserPwd, string newUserPwd )
		{
			// 判断用户对象是否为空，合法
			if ( ! Validate( user, newUserPwd ) )
				throw new Exception( "用户信息更新失败，注册用户对象参数设置错误" );

			// Only the new password is checked for length. The old one is hashed the same way, so
			// the store can compare it with the saved hash.
			string oldMd5Pwd = GetMd5Password( oldUserPwd );
			string newMd5Pwd = GetMd5Password( newUserPwd );
			DBTaskDriver.CreateInstance().DriveRegUserTask().UpdateUserInfo(user, oldMd5Pwd, newMd5Pwd);
		}

		/// <summary>
		/// 获取注册的用户数目
		/// </summary>
		/// <returns> 用户数目 </returns>
		public int CountRegUser()
		{
			return DBTaskDriver.CreateInstance().DriveRegUserTask().CountRegUser();
		}


		/// <summary>
		/// 获取最新的注册信息
		/// </summary>
		/// <returns></returns>
		public RegUser[] ListNewReg()
		{
			return DBTaskDriver.CreateInstance().DriveRegUserTask().ListNewReg();
		}
    }
}
