/*
 * Composes and sends a mail. The To and Title query values pre-fill the form on the first request
 * only, so a postback keeps what the user typed. The post button builds a Mail from the visitor
 * and the trimmed fields, hands it to MailService.PostNew and redirects to a success or error
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Components;

using Altatro.Classes.Message;
using Altatro.Classes.User;


using Altatro.InterService;

namespace Altatro.WebForum.User.MallMail
{
	public class MailEditView : System.Web.UI.Page
	{
		protected HtmlInputImage post;
		protected HtmlInputText title;
		protected HtmlInputText toUsers;
		protected HtmlTextArea content;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack && Request["To"]!=null)
				toUsers.Value=Request["To"];
			if(!IsPostBack && Request["Title"]!=null)
				title.Value=Request["Title"];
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

		private void Post_ServerClick(object sender, ImageClickEventArgs e)
		{
			Mail m=new Mail();
			m.Title=title.Value.Trim();
			m.FromUser=
				new RegUser(Visitor.Current);
			m.Content=
				new TextContent(content.Value.Trim());
			// Spaces and semicolons are cut from both ends only, so " a;b; " becomes "a;b" and the
			// inner separators stay.
			m.ToUsers=
				toUsers.Value.Trim(' ',';');

			try
			{
				new MailService().PostNew(m);
			}
			catch(Exception ex)
			{
				Response.Redirect("../../Error/PostMailError.htm",true);
				Response.Write(ex.Message);
				return;
			}
			Response.Redirect("./PostMailOK.htm",true);
		}
	}
}
