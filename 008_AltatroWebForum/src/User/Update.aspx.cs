/*
 * Lets a signed-in visitor change their e-mail and password. Guests are redirected on every
 * request; on the first request the current e-mail is loaded into the form, and a missing user
 * record also leads to the error page. The post button checks the one-time validation code and
 * that the new password matches its confirmation, then sends the name, e-mail and the old and new
 * passwords to RegUserService.Update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.Message;
using Altatro.Classes.User;


using Altatro.InterService;

namespace Altatro.WebForum.User
{
	public class Update : System.Web.UI.Page
	{
		protected HtmlInputText oldUserPwd;
		protected HtmlInputText newUserPwd;
		protected HtmlInputText confirm;
		protected HtmlInputText eMail;
		protected HtmlInputText validateCode;
		protected HtmlInputImage post;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Visitor.Current.IsGuest)
				Response.Redirect("../Error/UpdateUserInfoError.htm",true);
			else if(!IsPostBack)
			{
				// Runs only on the first request, so a postback keeps the e-mail the user typed.
				RegUser u=
					new RegUserService().LoadInfo(
					Visitor.Current.UserName);
				if(u==null)
					Response.Redirect("../Error/UpdateUserInfoError.htm",true);
				else
					eMail.Value=u.EMail;
			}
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
			post.ServerClick+=new ImageClickEventHandler(Post_ServerClick);
		}
		
		protected string UserName
		{
			get{return Visitor.Current.UserName;}
		}
		private void Post_ServerClick(object sender, ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code=(string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// The typed code is upper-cased before the comparison, as on the login page; a missing
			// stored code always fails.
			if(code==null ||
				!validateCode.Value.ToUpper().Equals(code))
			{
				Response.Redirect("../Error/ValidateCodeError.htm",true);
			}
			else if(!newUserPwd.Value.Trim().Equals(confirm.Value.Trim()))
			{
				Response.Redirect("../Error/UpdateUserInfoError.htm",true);
			}
			else
			{
				// The user name comes from Visitor.Current, not from a form field.
				RegUser u=new RegUser();
				u.UserName=Visitor.Current.UserName;
				u.EMail=eMail.Value.Trim();
				try
				{
					new RegUserService().Update(u,
						oldUserPwd.Value.Trim(),newUserPwd.Value.Trim());
				}
				catch(Exception ex)
				{
					Response.Redirect("../Error/UpdateUserInfoError.htm",true);
					Response.Write(ex.Message);
					Response.Write(ex.StackTrace);
					return;
				}
				Response.Redirect("./UpdateUserInfoOK.htm",true);
			}
		}
	}
}
