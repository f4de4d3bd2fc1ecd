/*
 * Shows the visitor's mail in two lists, mail they sent and mail sent to them, and deletes the
 * checked items from both. Guests are redirected to an error page first. Rows are rebuilt on every
 * request, postbacks included, so the delete handler sees the same rows with the user's check box
 * states. A successful delete redirects to a confirmation page, and a failed one to an error page.
 */
namespace Altatro.Web.User.MallMail
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.SessionState;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using Altatro.Web.PageCtrl;
	using Altatro.Web.PageCtrl.MessageView;
	using Altatro.Classes.User;
	using Altatro.Classes.Message;
	using Altatro.InterService;

	/// <summary>
	///		ListMail 的摘要说明。
	/// </summary>
	public class ListMail : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputImage delete;
		protected System.Web.UI.HtmlControls.HtmlContainerControl giveMeMailDiv;
		protected System.Web.UI.HtmlControls.HtmlContainerControl myPostedMailDiv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Visitor.Current.IsGuest)
			{
				// The true argument ends the response, so guests never reach MailDataBind.
				Response.Redirect("/Altatro/Error/ListMailError.htm", true);
			}

			MailDataBind();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.delete.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Delete_ServerClick);
		}
		#endregion

		private void MailDataBind()
		{
			giveMeMailDiv.Controls.Clear();
			myPostedMailDiv.Controls.Clear();

			Mail[] mail = new MailService().List();
			
			for (int i=0; i < mail.Length; i++)
			{
				MailRowView ctrl = (MailRowView) LoadControl("/Altatro/PageCtrl/MessageView/MailRowView.ascx");
				ctrl.ThisMail = mail[i];
				ctrl.DataBind();

				// Split by sender name: mail sent by the visitor goes to the sent list, and all
				// other mail to the received list.
				if (mail[i].FromUser.UserName == Visitor.Current.UserName)
				{
					myPostedMailDiv.Controls.Add(ctrl);
				}
				else
				{
					giveMeMailDiv.Controls.Add(ctrl);
				}
			}
		}

		private void Delete_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ArrayList uniqueIDs = new ArrayList();

			// Both containers are walked because a checked row can be in either. Their IDs are
			// combined into a single delete call.
			foreach (MailRowView ctrl in giveMeMailDiv.Controls)
			{
				if (ctrl.IsChecked)
				{
					uniqueIDs.Add(ctrl.ThisMail.UniqueID);
				}
			}

			foreach (MailRowView ctrl in myPostedMailDiv.Controls)
			{
				if (ctrl.IsChecked)
				{
					uniqueIDs.Add(ctrl.ThisMail.UniqueID);
				}
			}

			// Type.GetType of System.Int32 is the same type as typeof(int), so the cast to int[]
			// holds.
			int[] intIds = (int[]) uniqueIDs.ToArray(System.Type.GetType("System.Int32"));

			try
			{
				new MailService().Delete(intIds);
			}
			catch (Exception except)
			{
				Response.Redirect("/Altatro/Error/DeleteMailError.htm", true);
				Response.Write(except.Message);
				return;
			}

			Response.Redirect("./DeleteMailOK.htm", true);
		}
	}
}
