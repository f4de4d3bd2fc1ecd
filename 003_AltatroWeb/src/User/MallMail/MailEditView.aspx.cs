/*
 * Composes and sends a site mail. On the first request, recipients and title can be prefilled from
 * the To and Title query values. The post button builds a Mail from the trimmed form fields and
 * the current visitor, then sends it with MailService and redirects to an error or confirmation
 * page.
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
	using Altatro.Classes.User;
	using Altatro.Classes.Message;
	using Altatro.InterService;
	/// <summary>
	/// 邮件编辑页面的代码后置类。
	/// </summary>
	public class MailEditView : Page
	{
		protected HtmlInputImage post;
		protected HtmlInputText title;
		protected HtmlInputText toUsers;
		protected HtmlTextArea content;

		// 页面的加载事件
		private void Page_Load(object sender, EventArgs e)
		{
			// Prefilling only when not IsPostBack keeps the query values from overwriting what the
			// user typed.
			if (!IsPostBack && Request["To"] != null)
				toUsers.Value = Request["To"];
			if (!IsPostBack && Request["Title"] != null)
				title.Value = Request["Title"];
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

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Mail mail = new Mail();
			mail.Title = title.Value.Trim();
			mail.FromUser = new RegUser(Visitor.Current);
			mail.Content = new TextContent(content.Value.Trim());
			// Trim(' ', ';') strips spaces and semicolons only at the ends, e.g. " amy;bob; "
			// becomes "amy;bob".
			mail.ToUsers = toUsers.Value.Trim(' ', ';');
			try
			{
				MailService ms = new MailService();
				ms.PostNew(mail);
			}
			catch (Exception ex)
			{
				Response.Redirect("/Altatro/Error/PostMailError.htm", true);
				Response.Write(ex.Message);
				return;
			}
			// Kept outside the try so the ThreadAbortException from Redirect(…, true) is not
			// caught as a send failure.
			Response.Redirect("./PostMailOK.htm", true);
		}
	}
}
