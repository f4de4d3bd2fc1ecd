/*
 * Lists, with paging, the topics of the user named in the UserName query value; without that value
 * the request goes to an error page instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.User;
using Altatro.Classes.Message;
using Altatro.WebForum.PageCtrl.MessageView;
using Altatro.InterService;

using Altatro.Components;


using Altatro.WebForum.PageCtrl;

namespace Altatro.WebForum.User.Favorite
{
	public class ListUserTopic : System.Web.UI.Page
	{
		protected LocationBar locationBar;
		protected PagingCtrl pagingCtrl;
		protected AfrDataList afrDataList;

		private string userName="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An empty UserName counts as present: it passes this check and is handed to
			// ListUserTopic as it stands.
			if(Request["UserName"]==null)
			{
				Response.Redirect("../../Error/ListUserTopicError.htm",true);
			}
			else
			{
				userName=Request["UserName"];
				UserTopic_DataBind();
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
		}

		private void UserTopic_DataBind()
		{
			// Set before binding and during the page's Load, so PagingCtrl finds its data list
			// when its own Load runs afterward.
			pagingCtrl.CtrlDataList=afrDataList;
			afrDataList.DataSource=
				new TopicService().ListUserTopic(userName);
			afrDataList.DataBind();
		}
	}
}
