/*
 * Lets a signed-in user change e-mail and password. Guests are redirected to an error page. On the
 * first request the current e-mail is loaded through LoadInfo. The post checks the one-time
 * validation code and that the new password matches its confirmation, then calls
 * RegUserService.Update with the trimmed old and new passwords. The account name comes from the
 * current visitor, not from the form.
 */
namespace Altatro.Web.User
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.Classes.User;
	using Altatro.InterService;
	/// <summary>
	/// 用户信息修改页面的代码后置类。
	/// </summary>
	public class Update : Page
	{
		protected HtmlInputImage post;
		protected HtmlInputText oldUserPwd;
		protected HtmlInputText newUserPwd;
		protected HtmlInputText confirm;
		protected HtmlInputText eMail;
		protected HtmlInputText validateCode;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Guests leave here before any profile lookup, and postbacks skip the reload so an
			// edited e-mail is not overwritten.
			if (Visitor.Current.IsGuest)
				Response.Redirect("/Altatro/Error/UpdateUserInfoError.htm", true);
			else if (!IsPostBack)
			{
				RegUserService rus = new RegUserService();
				RegUser thisUser = rus.LoadInfo(Visitor.Current.UserName);
				// No stored record for the signed-in name sends the browser to the error page
				// instead of filling the form.
				if (thisUser == null)
					Response.Redirect("/Altatro/Error/UpdateUserInfoError.htm", true);
				else
					eMail.Value = thisUser.EMail;
			}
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
			this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);
		}
		#endregion

		protected string UserName
		{
			get
			{
				return Visitor.Current.UserName;
			}
		}

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code = (string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// Checks the validation code first: a missing or wrong code redirects before any
			// password comparison.
			if (code == null || !validateCode.Value.ToUpper().Equals(code))
				Response.Redirect("/Altatro/Error/ValidateCodeError.htm", true);
			else if (!newUserPwd.Value.Trim().Equals(confirm.Value.Trim()))
				Response.Redirect("/Altatro/Error/UpdateUserInfoError.htm", true);
			else
			{
				RegUser newUser = new RegUser();
				// The name is taken from Visitor.Current, so the form has no field that could
				// choose a different account.
				newUser.UserName = Visitor.Current.UserName;
				newUser.EMail = eMail.Value.Trim();
				try
				{
					RegUserService rus = new RegUserService();
					// The old password goes to the service along with the new one, and any
					// exception there is shown as the update error page.
					rus.Update(newUser, oldUserPwd.Value.Trim(), newUserPwd.Value.Trim());
				}
				catch (Exception ex)
				{
					Response.Redirect("/Altatro/Error/UpdateUserInfoError.htm", true);
					Response.Write(ex.Message);
					return;
				}
				// Kept outside the try so the ThreadAbortException from Redirect(…, true) is not
				// caught as an update failure.
				Response.Redirect("./UpdateUserInfoOK.htm", true);
			}
		}
	}
}
