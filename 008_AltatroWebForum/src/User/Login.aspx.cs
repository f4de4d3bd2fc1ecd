/*
 * Signs a user in from the login form. The click handler first checks the one-time validation
 * code, then calls RegUserService.UserLogin with the trimmed name and password and the remember-me
 * choice, records the name against this session in the online list, and redirects to a success
 * page; any failure redirects to an error page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.User;

using Altatro.InterService;
namespace Altatro.WebForum.User
{
	public class Login : System.Web.UI.Page
	{
		protected HtmlInputText userName;
		protected HtmlInputCheckBox saveCookie;
		protected HtmlInputText userPwd;
		protected HtmlInputText validateCode;
		protected HtmlInputImage login;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			login.ServerClick+=new ImageClickEventHandler(Login_ServerClick);
		}

		private void Login_ServerClick(object sender, ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code=(string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// The typed code is upper-cased before the comparison, so "ab3k" is taken as "AB3K"; a
			// session with no stored code always fails.
			if(code==null ||
				!validateCode.Value.ToUpper().Equals(code))
			{
				Response.Redirect("../Error/ValidateCodeError.htm",true);
			}
			else
			{
				string uName=userName.Value.Trim();
				string uPwd=userPwd.Value.Trim();
				try
				{
					new RegUserService().UserLogin(uName,uPwd,saveCookie.Checked);
				}
				catch(Exception ex)
				{
					Response.Redirect("../Error/LoginError.htm",true);
					Response.Write(ex.Message);
					Response.Write(ex.StackTrace);
					return;
				}

				new OnlineUserService(Application).UserLogin(uName,Session.SessionID);
				Response.Redirect("LoginOK.htm",true);
			}
		}
	}
}
