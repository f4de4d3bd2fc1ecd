/*
 * Registration page. The query button checks whether the typed name is taken and writes the answer
 * into queryResult. The register button checks the one-time validation code and that the password
 * matches its confirmation. It then registers a RegUser with the trimmed name and e-mail, signs
 * the new user in without a cookie, adds the name to the online list for this session and
 * redirects; a failed registration goes to an error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.User;

using Altatro.InterService;
namespace Altatro.WebForum.User.Register
{
	public class RegNew : System.Web.UI.Page
	{
		protected HtmlInputText userName;
		protected HtmlInputButton query;
		protected HtmlContainerControl queryResult;
		protected HtmlInputText userPwd;
		protected HtmlInputText confirm;
		protected HtmlInputText eMail;
		protected HtmlInputText validate;
		protected HtmlInputImage register;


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
			query.ServerClick+=new EventHandler(Query_ServerClick);
			register.ServerClick+=new ImageClickEventHandler(Register_ServerClick);
		}

		private void Query_ServerClick(object sender, EventArgs e)
		{
			try
			{					
				// The name is HTML-encoded before it goes into InnerHtml, and any exception from
				// the lookup shows an invalid-name message instead.
				if(new RegUserService().UserIsExists(
					userName.Value.Trim()))
					queryResult.InnerHtml=
						"用户名称已经被其他用户注册";
				else
					queryResult.InnerHtml=
					"</font>可以使用用户名称： "+
						HttpUtility.HtmlEncode(userName.Value.Trim());
				
			}
			catch
			{
				queryResult.InnerHtml=
					"用户名称无效！";
			}
		}

		private void Register_ServerClick(object sender, ImageClickEventArgs e)
		{
			// A code is good for one try: it leaves the session as it is checked.
			string code=(string)Session["ValidateCode"];
			Session.Remove("ValidateCode");
			// Upper-cased as on the login page: "ab3k" is compared as "AB3K", and a missing stored
			// code always fails.
			if(code==null||
				!validate.Value.ToUpper().
				Equals(code))
			{
				Response.Redirect("../Error/ValidateCodeError.htm",true);
			}

			else if(!userPwd.Value.Trim().Equals(confirm.Value.Trim()))
			{
				Response.Redirect("../Error/RegNewError.htm",true);
			}
			else
			{
				string uPwd=userPwd.Value.Trim();
				RegUser regUser=new RegUser();
				regUser.UserName=userName.Value.Trim();
				regUser.EMail=eMail.Value.Trim();
				try
				{
					new RegUserService().RegisterNew(regUser,uPwd);
				}
				catch(Exception ex)
				{
					Response.Redirect("../Error/RegNewError.htm",true);
					Response.Write(ex.Message);
					Response.Write(ex.StackTrace);
					return;
				}

				new RegUserService().UserLogin(regUser.UserName,uPwd,false);
				new OnlineUserService(Application).AddUserName(regUser.UserName,Session.SessionID);
				Response.Redirect("RegNewOK.htm",true);
			}
		}
	}
}
