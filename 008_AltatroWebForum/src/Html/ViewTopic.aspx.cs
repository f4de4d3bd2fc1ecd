/*
 * Shows one topic with its replies and caches the rendered page as a static HTML file for each
 * topic. Page_Load reads TopicID from the request. On a first request where Topic_<id>.html
 * already exists it redirects there; otherwise it binds the topic and then the replies. Render
 * copies the output into that file, and posting a reply deletes the file so the next plain view
 * renders afresh. Both ids live in fields that start at -1.
 */
namespace Altatro.WebForum.Html
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Altatro.Components;
	using Altatro.Classes;
	using Altatro.Classes.Message;
	using Altatro.Classes.User;

	using Altatro.InterService;

	/// <summary>
	///		ViewTopic 的摘要说明。
	/// </summary>
	public class ViewTopic : System.Web.UI.Page
	{
		protected Altatro.WebForum.PageCtrl.LocationBar locationBar;
		protected System.Web.UI.HtmlControls.HtmlInputImage addFavorite;
		protected Altatro.WebForum.PageCtrl.MessageView.TopicView topicView;
		protected Altatro.Components.AfrDataList replyList;
		protected System.Web.UI.HtmlControls.HtmlInputText title;
		protected System.Web.UI.HtmlControls.HtmlInputFile upload;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlInputImage post;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request["TopicID"]==null)
				Response.Redirect("../Error/ViewTopicError.htm", true);
			else
			{
				try
				{
					// A missing id and one that int.Parse rejects (letters, overflow) both end at
					// the same error page.
					topicID = int.Parse(Request["TopicID"]);
				}
				catch
				{
					Response.Redirect("../Error/ViewTopicError.htm", true);
					return;
				}
				// On post backs the cached file is skipped, so the click handlers get a live page
				// to run in.
				if(!IsPostBack && (new System.IO.FileInfo(Server.MapPath(HtmlFileName))).Exists)
					Response.Redirect(HtmlFileName);
				else
				{
					Topic_DataBind();
					Reply_DataBind();
				}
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

			this.addFavorite.ServerClick += new System.Web.UI.ImageClickEventHandler(AddFavorite_ServerClick);
			this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);
		}
		#endregion


		private void Topic_DataBind()
		{
			Topic topic = (new TopicService()).ViewTopic(topicID);
			if(topic == null)
				Response.Redirect("../Error/ViewTopicError.htm", true);
			else
			{
				this.topicView.ThisTopic = topic;
				this.topicView.DataBind();
				// boardID is kept for Post_ServerClick. That handler runs after Load, so this line
				// has already set the value by then.
				boardID = topic.BoardID;
				locationBar.BoardID = boardID;
				// Only the first view prefills the reply title, e.g. "Re: Hello"; post backs keep
				// what the user typed.
				if(!IsPostBack)
					title.Value = "Re: " + topic.Title;
			}
		}

		private void Reply_DataBind()
		{
			this.replyList.DataSource = (new Altatro.InterService.ReplyService()).ViewReply(topicID);
			this.replyList.DataBind();

		}

		private string HtmlFileName
		{
			get
			{
				// For topic 42 this gives "./Topic_42.html", the same name that Render writes and
				// Post_ServerClick deletes.
				return "./Topic_" + topicID + ".html";
			}
		}

		#region 属性
		protected bool CanPostNewReply
		{
			get
			{
				// Guests may not reply; any visitor who is not a guest may.
				return !Visitor.Current.IsGuest;
			}
		}
		protected int MaxFileSize
		{
			get
			{
				return UploadService.MAX_FILE_SIZE;
			}
		}
		#endregion

		#region Server Event

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!CanPostNewReply)
				Response.Redirect("../Error/PostNewReplyError.htm", true);
			else
			{
				Reply reply = new Reply();
				reply.TopicID = topicID;
				reply.Title = title.Value.Trim();
				reply.FromUser = new RegUser(Visitor.Current);
				
				reply.Content = new Altatro.Classes.Message.TextContent(content.Value.Trim());

				try
				{
					(new ReplyService()).PostNewReply(reply, upload.PostedFile, boardID);
				}
				catch(Exception ex)
				{
					Response.Write(ex.Message);
					Response.Write(ex.StackTrace);
					return;
				}
				// Dropping the cached page makes the next plain view of the topic render again,
				// now with the new reply.
				System.IO.FileInfo htmlFile = new System.IO.FileInfo(Server.MapPath(HtmlFileName));
				if(htmlFile.Exists)
					htmlFile.Delete();
				Response.Redirect("./PostNewReplyOK.aspx?TopicID=" + topicID, true);
			}
		}

		private void AddFavorite_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				(new Altatro.InterService.FavoriteService()).AddTopic(topicID);
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				return;
			}
			Response.Redirect("./AddFavoriteOK.htm", true);

		}

		#endregion

		protected override void Render(HtmlTextWriter writer)
		{
			// The page is written to a file of this request's own and then moved into place, so two
			// requests rendering one topic do not share a file and no request reads half a page.
			string tempFile = Server.MapPath("./Topic_" + topicID + "_" + Guid.NewGuid().ToString("N") + ".html");
			try
			{
				using(System.IO.StreamWriter fileWriter = new System.IO.StreamWriter(tempFile, false, System.Text.Encoding.UTF8))
				{
					base.Render(new FetchHtmlWriter(writer, fileWriter));
					fileWriter.Flush();
				}
				try
				{
					// When the target already exists, File.Move throws IOException. The page just
					// rendered still goes to the browser, and its own file is removed by the
					// finally.
					System.IO.File.Move(tempFile, Server.MapPath(HtmlFileName));
				}
				catch(System.IO.IOException)
				{
					// Another request has put the page there first.
				}
			}
			finally
			{
				// After a successful move the temporary name no longer exists, and File.Delete on
				// a missing file does nothing.
				System.IO.File.Delete(tempFile);
			}
		}

		#region 变量及常量

		private int boardID = -1, topicID = -1;

		#endregion
	}
}
