/*
 * Lists the current user's own topics one page at a time. Page_Load gives MyTopicDataBind to the
 * pager as its callback and then binds the current page. On a postback the pager's buttons
 * therefore find PageMethod set and rebind with the new offset. Each bind fetches the full list
 * from the service but builds rows only for the requested slice.
 */
namespace Altatro.Web.User.Favorite
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.User;
	using Altatro.Classes.Message;
	using Altatro.InterService;
	using System.Web.UI;
	using Altatro.Web.PageCtrl.MessageView;
	using Altatro.Web.PageCtrl;
	using System.Web.SessionState;


	/// <summary>
	///	ListMyTopic 的摘要说明。
	/// </summary>
	public class ListMyTopic : System.Web.UI.Page
	{
		protected Altatro.Web.PageCtrl.LocationBar locationBar;
		protected Altatro.Web.PageCtrl.PagingCtrl pagingCtrl;
		protected System.Web.UI.HtmlControls.HtmlContainerControl topicDiv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			pagingCtrl.PageMethod = new PagingCtrl.PageDataBind(MyTopicDataBind);

			MyTopicDataBind(pagingCtrl.StartPos, pagingCtrl.PageSize);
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
		}
		#endregion

		private void MyTopicDataBind(int startPos, int pageSize)
		{
			topicDiv.Controls.Clear();

			Topic[] myTopics = new FavoriteService().ListMyTopic();
			// Updated on every bind, so the pager's page count follows the size of the list just
			// fetched.
			pagingCtrl.RecordCount = myTopics.Length;

			// Example: 95 topics with a start of 80 and a size of 40 give rows 80 to 94. A start
			// past the end gives no rows.
			for (int i = startPos; i < startPos + pageSize && i < myTopics.Length ; i++)
			{
				TopicRowView ctrl = (TopicRowView) LoadControl("/Altatro/PageCtrl/MessageView/TopicRowView.ascx");
				ctrl.ThisTopic = myTopics[i];
				ctrl.DataBind();
				topicDiv.Controls.Add(ctrl);
			}
		}
	}
}
