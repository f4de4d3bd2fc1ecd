/*
 * Keeps an online-user list in application state through OnlineUserService: Application_Start
 * builds it, Session_Start adds each new session, and Session_End removes it. Entries are keyed by
 * a name plus Session.SessionID, with "Guest" standing for anyone not signed in, so both handlers
 * must pick the same name for one session.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

using Altatro.Classes.User;

using Altatro.InterService;

namespace Altatro.WebForum
{
	public class Global : System.Web.HttpApplication
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public Global()
		{
			InitializeComponent();
		}	
		protected void Application_Start(Object sender, EventArgs e)
		{
			new OnlineUserService(Application).CreateOnlineUserDS();
		}

		protected void Session_Start(Object sender, EventArgs e)
		{
			HttpCookie cookie=Request.Cookies[RegUserService.CK_UserCookie];
			// When the saved cookie is present, its name and password are replayed through
			// UserLoginWithoutBox before the visitor is listed.
			if(cookie!=null)
			{
				string userName=cookie.Values[RegUserService.CK_UserName];
				string userpwd=cookie.Values[RegUserService.CK_UserPassword];
				try
				{
					new RegUserService().UserLoginWithoutBox(userName,userpwd);
				}
				catch(Exception)
				{
					// A cookie from before a password change signs nobody in: the session is a guest's.
				}

			}

			// Runs after the cookie login, so a sign-in that succeeded is listed under the user's
			// name rather than "Guest".
			if(Visitor.Current.IsGuest)
				new OnlineUserService(Application).AddUserName(
					"Guest",Session.SessionID);
			else
				new OnlineUserService(Application).AddUserName(
					Visitor.Current.UserName, Session.SessionID);
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			// A missing stored name removes this session's "Guest" entry; otherwise the entry
			// under the stored name is removed.
			string userName=Session[Visitor.SK_UserName] as string;
			if(userName==null)
				new OnlineUserService(Application).RemoveUserName(
					"Guest", Session.SessionID);
			else
				new OnlineUserService(Application).RemoveUserName(
				userName, Session.SessionID);
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
