/*
 * Shows one mail and the values for replying to it. Mail_ContentDataBind fetches the mail for
 * mail_ContentID, keeps its title and sender, and puts a freshly loaded MailView control into the
 * emptied container; ReTitle and FromUser then read those kept values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.Message;
using Altatro.Classes.User;

using Altatro.WebForum.PageCtrl.MessageView;

using Altatro.InterService;

namespace Altatro.WebForum.User.MallMail
{
	public partial class ViewMail : System.Web.UI.Page
	{
		private int mail_ContentID=0;
		private string title;
		private string fromUser;

		protected HtmlInputImage delete;
		protected HtmlContainerControl giveMeMailDiv;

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
			delete.ServerClick+=new ImageClickEventHandler(Delete_ServerClick);
		}

		private void Mail_ContentDataBind()
		{
			// Cleared first, so a repeated bind leaves a single MailView in the container.
			giveMeMailDiv.Controls.Clear();
			Mail mail=
				new MailService().View(mail_ContentID);

			this.title=mail.Title;
			this.fromUser=mail.FromUser.UserName;

			MailView uc=(MailView)LoadControl("~/PageCtrl/MessageView/MailView.ascx");
			uc.ThisMail=mail;
			uc.DataBind();
			giveMeMailDiv.Controls.Add(uc);
		}

		protected string ReTitle
		{
			get
			{
				// The visitor's own mail gives an empty reply title; a mail titled "Hello" from
				// someone else gives "Re: Hello".
				if(fromUser.Equals(Visitor.Current.UserName))
					return "";
				else
					return "Re: "+title;
			}
		}

		protected string FromUser
		{
			get
			{
				if(fromUser.Equals(Visitor.Current.UserName))
					return "";
				else
					return fromUser;
			}
		}
	}
}
