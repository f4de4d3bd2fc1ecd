/*
 * Login page. It checks the one-time validation code against the session, signs in through
 * RegUserService, and then writes the user name under the client address in the shared online
 * table. This makes the online list show the name at once, without waiting for a new session. A
 * wrong code or a failed sign-in sends the browser to an error page.
 */
namespace Altatro.Web.User
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.Classes.User;
	using Altatro.InterService;
	/// <summary>
	/// 用户登录页面的代码后置类。
	/// </summary>
	public class Login : Page
	{
		protected HtmlInputText userPwd;
		protected HtmlInputCheckBox saveCookie;
		protected HtmlInputText validateCode;
		protected HtmlInputText userName;
		protected HtmlInputImage login;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		// 设计器所需的方法，请不要使用代码编辑器修改
		// 它的内容
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.login.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Login_ServerClick);
		}
		#endregion

		private void Login_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code = (string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// The input is upper-cased before comparing, so "ab12" matches a stored "AB12". A
			// missing session code always fails.
			if (code == null || !validateCode.Value.ToUpper().Equals(code))
				Response.Redirect("/Altatro/Error/ValidateCodeError.htm", true);
			else
			{
				String UserName = userName.Value.Trim();
				String UserPwd = userPwd.Value.Trim();
				try
				{
					RegUserService rus = new RegUserService();
					// saveCookie.Checked is passed through, so the service decides how long the
					// sign-in lasts.
					rus.UserLogin(UserName, UserPwd, saveCookie.Checked);
				}
				catch (Exception ex)
				{
					Response.Redirect("/Altatro/Error/LoginError.htm", true);
					Response.Write(ex.Message);
					return;
				}
				// The table is null if no session has started since the application began. The
				// null check below skips the update then.
				Hashtable cachedOnlineUsers = (Hashtable)Application[Global.KEY_ONLINEUSERS];
				Application.Lock();
				if (cachedOnlineUsers != null)
					cachedOnlineUsers[Request.UserHostAddress] = UserName;
				Application.UnLock();
				Response.Redirect("/Altatro/User/LoginOK.htm", true);
			}
		}
	}
}
