/*
 * Lists the topics of one board with paging, and lets signed-in visitors post a new topic with an
 * attached file. Page_Load requires a numeric BoardID and sends the browser to an error page
 * otherwise. An optional ClassicFlag is passed to the topic service. TopicDataBind fetches all
 * topics, gives the count to PagingCtrl and renders the current window; the pager also calls it
 * back as PageMethod. Post_ServerClick builds a Topic from the form and current visitor and hands
 * it to TopicService with the uploaded file.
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
	using Altatro.Classes.Message;
	using Altatro.Classes.User;
	using Altatro.InterService;
	using Altatro.Web.PageCtrl;
	using Altatro.Web.PageCtrl.MessageView;
	/// <summary>
	/// 论坛主题列表页面的代码后置类。
	/// </summary>
	public class ListTopic : Page
	{
		protected LocationBar locationBar;
		protected PagingCtrl pagingCtrl;
		protected HtmlContainerControl topicDiv;
		protected HtmlInputFile upload;
		protected HtmlInputText title;
		protected HtmlTextArea content;
		protected HtmlInputImage post;

		// 主题列表所属的版块编号
		private int boardID = -1;
		// 是否经典模式显示
		private bool classicFlag = false;

		// 页面的加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect(url) ends the response just like Redirect(url, true).
			if (Request["BoardID"] == null)
				Response.Redirect("/Altatro/Error/ListTopicError.htm");
			else
			{
				try
				{
					boardID = int.Parse(Request["BoardID"]);
				}
				catch
				{
					Response.Redirect("/Altatro/Error/ListTopicError.htm");
					return;
				}
				if (Request["ClassicFlag"] != null)
				{
					try
					{
						// bool.Parse accepts "true" or "false" in any letter case. Any other text
						// keeps the default of false.
						classicFlag = bool.Parse(Request["ClassicFlag"]);
					}
					catch
					{}
				}
				// PageMethod is set before the first bind, so the pager has its callback before it
				// renders.
				pagingCtrl.PageMethod = new Altatro.Web.PageCtrl.PagingCtrl.PageDataBind(TopicDataBind);
				TopicDataBind(pagingCtrl.StartPos, pagingCtrl.PageSize);
				locationBar.BoardID = boardID;
			}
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
			if (CanPostNewTopic)
				this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);
		}
		#endregion

		private void TopicDataBind(int startPos, int pageSize)
		{
			topicDiv.Controls.Clear();
			TopicService ts = new TopicService();
			Topic[] topicList = ts.ListBoardTopic(boardID, classicFlag);
			pagingCtrl.RecordCount = topicList.Length;
			// Same window rule as the other pagers: indices from startPos up to startPos +
			// pageSize - 1, clipped to the list length.
			for (int i = startPos; i < startPos + pageSize && i < topicList.Length; i ++)
			{
				TopicRowView newTopicRowView_ascx = (TopicRowView)LoadControl("/Altatro/PageCtrl/MessageView/TopicRowView.ascx");
				newTopicRowView_ascx.ThisTopic = topicList[i];
				newTopicRowView_ascx.DataBind();
				topicDiv.Controls.Add(newTopicRowView_ascx);
			}
		}

		protected int BoardID
		{
			get
			{
				return boardID;
			}
		}

		protected bool CanPostNewTopic
		{
			get
			{
				//暂时版块是否是否允许发表主题不进行控制
				return !Visitor.Current.IsGuest;
			}
		}

		protected int MaxFileSize
		{
			get
			{
				// Exposes the upload service's size limit to the markup.
				return UploadService.MAX_FILE_SIZE;
			}
		}

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Topic topic = new Topic();
			topic.BoardID = boardID;
			topic.Title = title.Value.Trim();
			topic.FromUser = new RegUser(Visitor.Current);
			topic.Content = new TextContent(content.Value.Trim());
			try
			{
				TopicService ts = new TopicService();
				ts.PostNewTopic(topic, upload.PostedFile);
			}
			catch (Exception ex)
			{
				Response.Redirect("/Altatro/Error/PostNewTopicError.htm", true);
				Response.Write(ex.Message);
				return;
			}
			// The success page gets the BoardID so it can link back to the board. The redirect
			// stays outside the try so its ThreadAbortException is not caught.
			Response.Redirect("./PostNewTopicOK.aspx?BoardID=" + boardID, true);
		}
	}
}
