/*
 * Feeds the main menu markup: the visitor's name ("Guest" for a guest), whether the visitor is a
 * guest, and how many new mails are waiting. Page_Load does nothing.
 */
namespace Altatro.Web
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
	/// 主菜单页面的代码后置类。
	/// </summary>
	public class MenuList : Page
	{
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
		}
		#endregion

		protected string UserName
		{
			get
			{
				if (Visitor.Current.IsGuest)
					return "Guest";
				else
					return Visitor.Current.UserName;
			}
		}

		protected bool IsGuest
		{
			get
			{
				return Visitor.Current.IsGuest;
			}
		}

		protected int CountNewMail
		{
			get
			{
				// Every read calls MailService again, so each use in markup is a fresh count.
				return new MailService().CountNewMail();
			}
		}
	}
}
