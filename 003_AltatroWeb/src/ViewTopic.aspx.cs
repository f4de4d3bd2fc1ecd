/*
 * Shows a topic with all its replies and lets a visitor answer it or add it to favourites.
 * Page_Load parses BoardID and TopicID and redirects to an error page if they are missing or not
 * integers. TopicDataBind then renders the topic with TopicView, and ReplyDataBind adds one
 * ReplyView for each reply. The post and favourite button handlers run after Page_Load. On success
 * they redirect to a confirmation page, and on failure they write the exception message into the
 * response.
 */
namespace Altatro.Web
{
	using System;
	using Altatro.Classes.Message;
	using Altatro.InterService;
	using Altatro.Classes.User;
	using Altatro.Web.PageCtrl;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.Web.PageCtrl.MessageView;

	public class ViewTopic : System.Web.UI.Page
	{
		/// <summary>
		/// Parsed from the query in Page_Load. It is passed to PostNewReply and placed in the
		/// confirmation URL, while topicID selects the topic, its replies and the favourite.
		/// </summary>
		private int boardID=-1;
		protected Altatro.Web.PageCtrl.LocationBar locationBar;
		private int topicID=-1;
		
		protected System.Web.UI.HtmlControls.HtmlInputImage addFavorite;
		
		//浏览控件
		protected System.Web.UI.HtmlControls.HtmlContainerControl topicDiv;
		protected System.Web.UI.HtmlControls.HtmlContainerControl replyArrayDiv;

		//发表控件
		protected System.Web.UI.HtmlControls.HtmlInputText title;
		protected System.Web.UI.HtmlControls.HtmlInputFile upload;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlInputImage post;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["BoardID"]==null || Request["TopicID"]==null)
				Response.Redirect("/Altatro/Error/ViewTopicError.htm",true);
			else
			{
				//前面用IsNumeric检验的话，Request["TopicID"]其实还是会抛出异常
				//实验的时候，该异常被调试器捕获，但是现实世界却也还是另一回事
				//所以，又加上一道陷阱，当心啊
				
				try
				{
					boardID=int.Parse(Request["BoardID"]);
					topicID=int.Parse(Request["TopicID"]);
				}
				catch(Exception)
				{
					Response.Redirect("/Altatro/Error/ViewTopicError.htm",true);
					return;
				}
				
				// The topic and replies are bound on every request, so a postback whose posting or
				// favourite fails still shows them under the error text.
				TopicDataBind();
				ReplyDataBind();

			}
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
			this.addFavorite.ServerClick += new System.Web.UI.ImageClickEventHandler(this.AddFavorite_ServerClick);
			this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);
		}
		#endregion

		//methods
		private void TopicDataBind()
		{
			topicDiv.Controls.Clear();

			TopicService topicService =new TopicService();

			Topic topic=topicService.ViewTopic(topicID);
			// An ID that matches no topic is sent to the same error page as a bad query string.
			if(topic==null)
			{
				Response.Redirect("/Altatro/Error/ViewTopicError.htm",true);
				return;
			}
			
			//添加主题帖
			
			TopicView control=(TopicView)LoadControl("/Altatro/PageCtrl/MessageView/TopicView.ascx");
			control.ThisTopic=topic;
			control.DataBind();
			topicDiv.Controls.Add(control);
			// The location bar takes the board from the loaded topic, not from the BoardID query
			// value.
			locationBar.BoardID=topic.BoardID;
			// The reply title is pre-filled on the first request, e.g. topic "Hello" gives "Re: Hello";
			// the user may edit it before posting.
			if(!IsPostBack)
				title.Value="Re: "+topic.Title;
		}

		private void ReplyDataBind()
		{
			replyArrayDiv.Controls.Clear();

			Reply[] replies=new ReplyService().ViewReply(topicID);
			if(replies==null || replies.Length<=0)
				return;
			for(int i=0;i<replies.Length;i++)
			{
				ReplyView control=(ReplyView)LoadControl("/Altatro/PageCtrl/MessageView/ReplyView.ascx");
				control.ThisReply=replies[i];
				control.DataBind();
				replyArrayDiv.Controls.Add(control);
			}
		}

		#region properties
		protected bool CanPostNewReply
		{
			get { return !Visitor.Current.IsGuest; }
		}
		
		protected int MaxFileSize
		{
			get { return UploadService.MAX_FILE_SIZE; }
		}
		#endregion

		#region event handlers
		#region post reply
		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The reply is built from the form fields, with title and content trimmed and the
			// current visitor as author. The uploaded file and boardID go to PostNewReply along
			// with it.
			Reply reply=new Reply();
			reply.TopicID=topicID;
			reply.Title=title.Value.Trim();
			reply.FromUser=new RegUser(Visitor.Current);
			reply.Content=new TextContent(content.Value.Trim());
			try
			{
				new ReplyService().PostNewReply(reply,upload.PostedFile,boardID);
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				
				return;
			}
			
			// Reached only after a successful post, so the confirmation page gets the board and
			// topic IDs it requires in its query string.
			Response.Redirect("./PostNewReplyOK.aspx"+
				"?BoardID="+boardID+
				"&TopicID="+topicID,true);
		}
		#endregion
		
		#region add favorite
		private void AddFavorite_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Any failure of AddTopic is shown as its message instead of redirecting to the
				// confirmation page.
				new FavoriteService().AddTopic(topicID);
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				return;
			}

			Response.Redirect("./AddFavoriteOK.htm",true);
		}
		#endregion
		
		#endregion

	}
}
