/*
 * Lists the mails from MailService and deletes the checked ones. Guests are sent to an error page
 * both when loading and when deleting. For a signed-in visitor, Page_Load binds the list on every
 * request, and the delete handler collects the ids of checked rows, passes them to
 * MailService.Delete in one call and redirects to a result page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.Message;
using Altatro.Classes.User;

using Altatro.Components;


using Altatro.InterService;

using Altatro.WebForum.PageCtrl.MessageView;

namespace Altatro.WebForum.User.MallMail
{
	public class ListMail : System.Web.UI.Page
	{
		protected HtmlInputImage delete;
		protected AfrDataList mailList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Visitor.Current.IsGuest)
				Response.Redirect("../../Error/ListMailError.htm",true);
			else
				Mail_DataBind();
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
			delete.ServerClick+=new ImageClickEventHandler(Delete_ServerClick);
		}
		private void Mail_DataBind()
		{
			mailList.DataSource=
				new MailService().List();
			mailList.DataBind();
		}

		private void Delete_ServerClick(object sender, ImageClickEventArgs e)
		{
			if(Visitor.Current.IsGuest)
				Response.Redirect("../../Error/DeleteMailError.htm",true);
			else
			{
				ArrayList aList=new ArrayList();
				// Only MailRowView rows count, and with none checked the id array is empty;
				// System.Type.GetType("System.Int32") is the same type as typeof(int), so each
				// UniqueID must be a boxed int.
				foreach(Control c in mailList.Items)
				{
					MailRowView r=c as MailRowView;
					if(r!=null&&r.IsChecked)
						aList.Add(r.ThisMail.UniqueID);
				}
				int[] mailIDs=
					(int[])aList.ToArray(System.Type.GetType("System.Int32"));
				try
				{
					new MailService().Delete(mailIDs);
				}
				catch(Exception ex)
				{
					Response.Redirect("../../Error/DeleteMailError.htm",true);
					Response.Write(ex.Message);
					Response.Write(ex.StackTrace);
					return;
				}
				Response.Redirect("DeleteMailOK.htm",true);	
			}
		}
	}
}
