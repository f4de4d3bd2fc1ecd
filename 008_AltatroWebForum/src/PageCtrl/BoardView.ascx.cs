/*
 * Shows one board with its latest topic. The host sets ThisBoard first, and HasTopicToday and
 * HasNewTopic read it for the markup. The image and the link both go through Topic_OnClick, which
 * counts a click unless the visitor wrote the topic and then opens it.
 */
namespace Altatro.WebForum.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.Forum;
	using Altatro.Classes.User;

	/// <summary>
	///		BoardView 的摘要说明。
	/// </summary>
	public class BoardView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputImage topicImage;
		protected System.Web.UI.HtmlControls.HtmlAnchor topicAnchor;

		private Board board = null;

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
			this.topicImage.ServerClick += new System.Web.UI.ImageClickEventHandler(this.TopicImage_ServerClick);
			this.topicAnchor.ServerClick += new System.EventHandler(this.TopicAnchor_ServerClick);
		}
		#endregion

		#region 属性
		public Board ThisBoard
		{
			get
			{
				return this.board;
			}
			set
			{
				board = value;
			}
		}

		protected bool HasTopicToday
		{
			get
			{
				if(this.board.TopicNum > 0 && this.board.LastTopic!=null)
				{
					DateTime t1 = this.board.LastTopic.PostTime;
					DateTime t2 = DateTime.Now;
					// Matching dates means the same calendar day by the server clock. For example,
					// a post at 23:50 yesterday gives false at 00:10 today.
					return t1.Year==t2.Year && t1.Month==t2.Month && t1.Date==t2.Date;
				}
				else
					return false;
			}
		}

		protected bool HasNewTopic
		{
			get
			{
				// Two days are measured back from now: a topic posted 47 hours ago counts as new,
				// one posted 49 hours ago does not.
				if(this.board.TopicNum > 0 && this.board.LastTopic!=null)
					return DateTime.Now - this.board.LastTopic.PostTime <= TimeSpan.FromDays(2);
				else
					return false;
			}
		}

		#endregion
		
		#region Server Event

		private void TopicImage_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Topic_OnClick();
		}

		private void TopicAnchor_ServerClick(object sender, System.EventArgs e)
		{
			Topic_OnClick();
		}
		
		private void Topic_OnClick()
		{
			// Opening one's own topic does not raise its click count.
			if(!this.board.LastTopic.FromUser.UserName.Equals(Visitor.Current.UserName))
				(new Altatro.InterService.TopicService()).IncrementClicked(this.board.LastTopic.UniqueID);
			Response.Redirect("Html/ViewTopic.aspx?BoardID=" + this.board.UniqueID + "&TopicID=" + this.board.LastTopic.UniqueID);
		}
		#endregion
	}
}
