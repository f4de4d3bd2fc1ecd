/*
 * Registration page. The query button asks RegUserService whether a trimmed user name is taken and
 * writes the answer into queryResult. The register button checks the one-time validation code and
 * the password confirmation, then creates the account. It then signs the new user in without a
 * saved cookie and records the name under the client address in the shared online table. Each
 * failure redirects to an error page.
 */
namespace Altatro.Web.User.Register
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
	/// 用户新注册页面的代码后置类。
	/// </summary>
	public class RegNew : Page
	{
		protected HtmlInputImage register;
		protected HtmlInputText validate;
		protected HtmlInputText confirm;
		protected HtmlInputText eMail;
		protected HtmlContainerControl queryResult;
		protected HtmlInputText userName;
		protected HtmlInputButton query;
		protected HtmlInputText userPwd;

		// 页面的加载事件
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
			this.query.ServerClick += new System.EventHandler(this.Query_ServerClick);
			this.register.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Register_ServerClick);
		}
		#endregion

		private void Query_ServerClick(object sender, System.EventArgs e)
		{
			try
			{
				RegUserService rus = new RegUserService();
				if (rus.UserIsExists(userName.Value.Trim()))
					queryResult.InnerHtml = "用户名称已经被其他用户注册";
				else
					queryResult.InnerHtml = "</font>可以使用用户名称： " + HttpUtility.HtmlEncode(userName.Value.Trim());
			}
			catch
			{
				// Any exception from the check is reported as an invalid user name.
				queryResult.InnerHtml = "用户名称无效！";
			}
		}

		private void Register_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code = (string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// The input is upper-cased before comparing, so a lower-case entry matches an
			// upper-case stored code.
			if (code == null || !validate.Value.ToUpper().Equals(code))
				Response.Redirect("/Altatro/Error/ValidateCodeError.htm", true);
			else if (!userPwd.Value.Trim().Equals(confirm.Value.Trim()))
				Response.Redirect("/Altatro/Error/RegNewError.htm", true);
			else
			{
				String newUserPwd = userPwd.Value.Trim();
				RegUser newUser = new RegUser();
				newUser.UserName = userName.Value.Trim();
				newUser.EMail = eMail.Value.Trim();
				try
				{
					RegUserService rus = new RegUserService();
					rus.RegisterNew(newUser, newUserPwd);
				}
				catch (Exception ex)
				{
					Response.Redirect("/Altatro/Error/RegNewError.htm", true);
					Response.Write(ex.Message);
					return;
				}
				RegUserService rus1 = new RegUserService();
				// The sign-in runs only after RegisterNew succeeds. false means no persistent
				// cookie.
				rus1.UserLogin(newUser.UserName, newUserPwd, false);
				Hashtable cachedOnlineUsers = (Hashtable)Application[Global.KEY_ONLINEUSERS];
				Application.Lock();
				if (cachedOnlineUsers != null)
					cachedOnlineUsers[Request.UserHostAddress] = newUser.UserName;
				Application.UnLock();
				Response.Redirect("./RegNewOK.htm", true);
			}
		}
	}
}
