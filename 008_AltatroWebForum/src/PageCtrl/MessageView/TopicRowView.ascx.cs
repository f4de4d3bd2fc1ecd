	/*
	 * One topic row whose title link opens the topic. The host sets ThisTopic, which the click
	 * handler reads for the author, the id and the click count.
	 */
	namespace Altatro.WebForum.PageCtrl.MessageView
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes;
	using Altatro.Classes.Message;
	using Altatro.Classes.User;

	/// <summary>
	///		TopicRowView 的摘要说明。
	/// </summary>
	public class TopicRowView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlAnchor title;
		private Topic topic = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			this.title.ServerClick += new System.EventHandler(this.Title_ServerClick);
		}
		#endregion

		public Topic ThisTopic
		{
			get
			{
				return topic;
			}
			set
			{
				topic = value;
			}
		}

		private void Title_ServerClick(object sender, System.EventArgs e)
		{
			// Clicks by the author are not counted. Otherwise the in-memory Clicked is raised
			// alongside the stored count.
			if(Visitor.Current.UserName!=topic.FromUser.UserName)
			{
				(new Altatro.InterService.TopicService()).IncrementClicked(topic.UniqueID);
				topic.Clicked++;
			}
			// The true argument ends the request here, so nothing after the redirect runs.
			Response.Redirect("~/Html/ViewTopic.aspx?TopicID=" + topic.UniqueID, true);
		}
}
}
