/*
 * Renders one forum board in a list and reports whether its latest topic is from today or from the
 * last two days. The host assigns ThisBoard, and every member after that reads board. Clicks on
 * either the topic image or the topic anchor go through one handler. That handler counts a view of
 * the latest topic unless the visitor wrote it, then redirects to the topic view page.
 */
namespace Altatro.Web.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.User;
	using Altatro.Classes.Message;
	using Altatro.Classes.Forum;
	using Altatro.InterService;

	#region BoardView 列表样式的版块视图

	/// <summary>
	///	BoardView 的摘要说明。
	/// </summary>
	public class BoardView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputImage topicImage;
		protected System.Web.UI.HtmlControls.HtmlAnchor topicAnchor;
		private Board	board = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			this.topicImage.ServerClick += new System.Web.UI.ImageClickEventHandler(this.TopicImage_ServerClick);
			this.topicAnchor.ServerClick += new System.EventHandler(this.TopicAnchor_ServerClick);

		}
		#endregion

		#region attribute

		public Board ThisBoard
		{
			get
			{
				return board;
			}
			set
			{
				board = value;
			}
		}

		/// <summary>
		/// True only when the board has at least one topic and a last topic that was posted on
		/// today's calendar date; the Date comparison already covers Year and Month. Example: a
		/// post at 23:50 yesterday, checked at 00:10 today, gives false.
		/// </summary>
		protected bool HasTopicToday
		{
			get
			{
				if (board.TopicNum <= 0 || board.LastTopic == null)
				{
					return false;
				}

				DateTime day = board.LastTopic.PostTime;
				DateTime now = System.DateTime.Now;

				return ((day.Year == now.Year)
							&& (day.Month == now.Month)
							&& (day.Date == now.Date));
			}
		}

		/// <summary>
		/// Unlike HasTopicToday, this measures elapsed time rather than the calendar: a post made
		/// 47 hours ago counts as new, and one made 49 hours ago does not.
		/// </summary>
		protected bool HasNewTopic
		{
			get
			{
				if (board.TopicNum <= 0 || board.LastTopic == null)
				{
					return false;
				}
				return System.DateTime.Now - board.LastTopic.PostTime <= 
					System.TimeSpan.FromDays(2); 
			}
		}
		#endregion


		private void TopicImage_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Topic_OnClick();
		}
		private void TopicAnchor_ServerClick(object sender, System.EventArgs e)
		{
			Topic_OnClick();
		}

		#region private method
		/// <summary>
		/// Views by the topic's own author are not counted. The redirect uses a relative path, so
		/// it resolves against the page that hosts this control.
		/// </summary>
		private void Topic_OnClick()
		{
			if (!this.board.LastTopic.FromUser.UserName.Equals(Visitor.Current.UserName))
			{
				TopicService topicService = new TopicService();
				topicService.IncrementClicked(board.LastTopic.UniqueID);
			}
			Response.Redirect("./ViewTopic.aspx?BoardID=" + board.UniqueID + "&TopicID=" + board.LastTopic.UniqueID);
		}
		#endregion
	}
	#endregion
}
