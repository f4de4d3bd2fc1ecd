/*
 * Topic search page. A click on the image button runs TopicService.Search with the trimmed key.
 * TopicDataBind then fills topicsDiv with one TopicRowView for each topic on the current page of
 * the list returned by GetSearchTopics. The pager is given TopicDataBind as its page method, and
 * Page_Load binds once on every request before the click handler, which binds again from page one.
 */
namespace Altatro.Web
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Altatro.Classes.Message;
	using Altatro.InterService;
	using Altatro.Web.PageCtrl;
	using Altatro.Web.PageCtrl.MessageView;

	public class SearchTopic : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputText key;
		protected System.Web.UI.HtmlControls.HtmlInputImage post;

		protected Altatro.Web.PageCtrl.PagingCtrl pagingCtrl;

		//浏览控件
		protected System.Web.UI.HtmlControls.HtmlContainerControl topicsDiv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			pagingCtrl.PageMethod =new PagingCtrl.PageDataBind(TopicDataBind);
			TopicDataBind(pagingCtrl.StartPos,pagingCtrl.PageSize);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);

		}
		#endregion

		//methods
		private void TopicDataBind(int startPos,int pageSize)
		{
			// Clearing first matters because a search postback binds twice, once in Page_Load and
			// again in Post_ServerClick.
			topicsDiv.Controls.Clear();
			
			TopicService topicService=new TopicService();
			Topic[] topics=topicService.GetSearchTopics();
			if(topics==null)
				return;
			
			pagingCtrl.RecordCount=topics.Length;
			// Shows indices startPos to startPos+pageSize-1 and stops at the end of the array:
			// with 25 topics, start 20 and size 10, rows 20 to 24 appear.
			for(int i=startPos;i<startPos+pageSize;i++)
			{
				if(i>=topics.Length)
					break;
				TopicRowView control=(TopicRowView)LoadControl("/Altatro/PageCtrl/MessageView/TopicRowView.ascx");
				control.ThisTopic=topics[i];
				control.DataBind();
				topicsDiv.Controls.Add(control);
			}
		}

		#region event handlers

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(key.Value.Trim().Length<=0)
				return;
			
			TopicService topicService=new TopicService();
			topicService.Search(key.Value.Trim());
			// A new search starts again at the first page, and the pager shows it.
			pagingCtrl.PageNo=1;
			TopicDataBind(0,pagingCtrl.PageSize);
		}
		#endregion

	}
}
