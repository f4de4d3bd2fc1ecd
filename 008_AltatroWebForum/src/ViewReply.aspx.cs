namespace Altatro.WebForum
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Components;

	/// <summary>
	///		ViewReply 的摘要说明。
	/// </summary>
	public class ViewReply : System.Web.UI.Page
	{
		protected Altatro.WebForum.PageCtrl.PagingCtrl pagingCtrl;
		protected Altatro.Components.AfrDataList replyList;
		private int replyID, topicID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request["ReplyID"]==null || Request["TopicID"]==null)
				Response.Redirect("../Error/ViewReplyError.htm", true);
			else
			{
				try
				{
					replyID = int.Parse(Request["ReplyID"]);
					topicID = int.Parse(Request["TopicID"]);
				}
				catch
				{
					Response.Redirect("../Error/ViewReplyError.htm", true);
					return;
				}
				Reply_DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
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
		#endregion

		private void Reply_DataBind()
		{
			// The pager is linked to the list before binding, so it drives the paging of this
			// bind.
			pagingCtrl.CtrlDataList = replyList;
			// On the first request, a ReplyID at index 2 sets PageNo 3. If the ID appears twice
			// the last match wins; if it is absent, PageNo is left unchanged.
			Altatro.Classes.Message.Reply[] replies = (new Altatro.InterService.ReplyService()).ViewReply(topicID);
			// The first request opens on the page of the reply asked for; post backs keep the pager's page.
			for(int i=0;!IsPostBack && i<replies.Length;i++)
				if(replies[i].UniqueID==replyID)
					replyList.PageNo=i+1;
			this.replyList.DataSource = replies;
			this.replyList.DataBind();
		}
	}
}
