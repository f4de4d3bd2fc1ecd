/*
 * Shows one mail. Mail_ContentDataBind loads it by mail_ContentID from MailService, renders it
 * through a MailView control in giveMeMailDiv, and keeps its title and sender. ReTitle and
 * FromUser use those values to fill a reply, and return "" when the current visitor sent the mail.
 */
namespace Altatro.Web.User.MallMail
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.Classes.Message;
	using Altatro.Classes.User;
	using Altatro.InterService;
	using Altatro.Web.PageCtrl.MessageView;
	/// <summary>
	/// 查看邮件内容的代码后置类。
	/// </summary>
	public partial class ViewMail : Page
	{
		private int mail_ContentID = 0;
		private string title;
		private string fromUser;

		protected HtmlInputImage delete;
		protected HtmlContainerControl giveMeMailDiv;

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
			this.delete.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Delete_ServerClick);
		}
		#endregion

		/// <summary>
		/// Must run before ReTitle or FromUser are read, because fromUser stays null until this
		/// sets it.
		/// </summary>
		private void Mail_ContentDataBind()
		{
			giveMeMailDiv.Controls.Clear();
			MailService ms = new MailService();
			Mail thisMail = ms.View(mail_ContentID);
			title = thisMail.Title;
			fromUser = thisMail.FromUser.UserName;
			MailView newMailView_ascx = (MailView)LoadControl("/Altatro/PageCtrl/MessageView/MailView.ascx");
			newMailView_ascx.ThisMail = thisMail;
			newMailView_ascx.DataBind();
			giveMeMailDiv.Controls.Add(newMailView_ascx);
		}

		protected string ReTitle
		{
			get	{
				if (fromUser.Equals(Visitor.Current.UserName))
					return "";
				// Example: a mail titled "Hello" from another user gives "Re: Hello".
				return ("Re: " + title);
			}
		}

		protected string FromUser
		{
			get {
				// Your own mail gives an empty recipient, so the reply has no one filled in.
				if (fromUser.Equals(Visitor.Current.UserName))
					return "";
				return fromUser;
			}
		}
	}
}
