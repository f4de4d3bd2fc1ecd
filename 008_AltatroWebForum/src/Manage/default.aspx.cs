/*
 * Lets a board manager change a topic's level, flag it classic or move it between boards, with the
 * topic typed in as a number. Guests are sent away on every request. The first request fills
 * fromBoard with the boards the visitor manages and toBoard with every board listed. Post backs
 * check again that the visitor manages at least one board. Each click handler parses the form
 * fields, calls TopicService and redirects to an OK or error page.
 */
namespace Altatro.WebForum.Manage
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes;
	using Altatro.Classes.User;

	/// <summary>
	///		default 的摘要说明。
	/// </summary>
	public class Default : System.Web.UI.Page
	{

		protected System.Web.UI.HtmlControls.HtmlInputText topicID;
		protected System.Web.UI.HtmlControls.HtmlSelect topicLevels;
		protected System.Web.UI.HtmlControls.HtmlInputImage putTopicLevel;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox isClassic;
		protected System.Web.UI.HtmlControls.HtmlInputImage putClassic;
		protected System.Web.UI.HtmlControls.HtmlSelect fromBoard;
		protected System.Web.UI.HtmlControls.HtmlSelect toBoard;
		protected System.Web.UI.HtmlControls.HtmlInputImage moveTopic;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Visitor.Current.IsGuest)
				Response.Redirect("../Error/CanNotManageBoard.html", true);
			if(!IsPostBack)
				Board_DataBind();
			else
			{
				// A post back is a manager's too: the click handlers below check no rights.
				Altatro.Classes.Forum.Board[] boards = (new Altatro.InterService.BoardService()).LoadManageBoard(Visitor.Current.UserName);
				if(boards==null || boards.Length<=0)
					Response.Redirect("../Error/CanNotManageBoard.html", true);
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
			this.putTopicLevel.ServerClick += new System.Web.UI.ImageClickEventHandler(this.PutTopicLevel_ServerClick);
			this.putClassic.ServerClick += new System.Web.UI.ImageClickEventHandler(this.PutClassic_ServerClick);
			this.moveTopic.ServerClick += new System.Web.UI.ImageClickEventHandler(this.MoveTopic_ServerClick);

		}
		#endregion

		private void Board_DataBind()
		{
			Altatro.Classes.Forum.Board[] boards = (new Altatro.InterService.BoardService()).LoadManageBoard(Visitor.Current.UserName);
			// boardbox is indexed as a list of BoardList items, each itself a list of boards; the
			// loops at the end flatten them into toBoard.
			Altatro.Classes.Collections.BoardBox boardbox = (new Altatro.InterService.BoardService()).ListBoard(-1);

			// A visitor who manages no board ends here, before either list is filled.
			if(boards==null || boards.Length<=0)
				Response.Redirect("../Error/CanNotManageBoard.html", true);
			else
			{
				foreach(Altatro.Classes.Forum.Board board in boards)
				{
					string id = board.UniqueID.ToString();
					string name = board.BoardName;
					this.fromBoard.Items.Add(new ListItem(name, id));
				}
				
				// With no boards returned, toBoard stays empty while fromBoard is already filled.
				if(boardbox==null || boardbox.Count<=0)
					return;
				else
				{
					for(int j=0; j<boardbox.Count; j++)
					{
						Altatro.Classes.Collections.BoardList boardlist = boardbox[j];
						for(int i=0; i<boardlist.Count; i++)
						{
							Altatro.Classes.Forum.Board board = boardlist[i];
							string id = board.UniqueID.ToString();
							string name = board.BoardName;
							this.toBoard.Items.Add(new ListItem(name, id));
						}
					}
				}
			}
		}

		#region Server Event

		private void PutTopicLevel_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				int id = int.Parse(this.topicID.Value);
				// The level text must match a TopicLevel name exactly, case included, since
				// ignoreCase is false; a numeric string also parses into the enum.
				Altatro.Classes.Message.TopicLevel level = (Altatro.Classes.Message.TopicLevel)Enum.Parse(typeof(Altatro.Classes.Message.TopicLevel),this.topicLevels.Value,false);
				(new Altatro.InterService.TopicService()).PutTopicLevel(id, level);
			}
			catch(Exception ex)
			{
				// A bad number in topicID, an unknown level or a service failure all land on this
				// error page.
				Response.Redirect("../Error/PutTopicLevelError.htm", true);
				Response.Write(ex.Message);
				Response.Write(ex.StackTrace);
				return;
			}
			Response.Redirect("PutTopicLevelOK.htm", true);
		}

		private void PutClassic_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// The checked state of isClassic is sent as the new flag, so clearing the box
				// unflags the topic.
				int id = int.Parse(this.topicID.Value);
				(new Altatro.InterService.TopicService()).PutTopicClassic(id, this.isClassic.Checked);
			}
			catch(Exception ex)
			{
				Response.Redirect("../Error/PutClassicError.htm", true);
				Response.Write(ex.Message);
				Response.Write(ex.StackTrace);
				return;
			}
			Response.Redirect("PutClassicOK.htm", true);
		}

		private void MoveTopic_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				int topicid = int.Parse(this.topicID.Value);
				int fromid = int.Parse(this.fromBoard.Value);
				int toid = int.Parse(this.toBoard.Value);

				// Same source and target, or a non-positive id, returns quietly without any
				// redirect, so the page simply renders again.
				if(fromid==toid || fromid<=0 || toid<=0)
					return;
				else
					(new Altatro.InterService.TopicService()).MoveTopic(topicid, fromid, toid);
			}
			catch(Exception ex)
			{
				Response.Redirect("../Error/MoveTopicError.htm", true);
				Response.Write(ex.Message);
				Response.Write(ex.StackTrace);
				return;
			}
			Response.Redirect("MoveTopicOK.htm", true);
		}
		#endregion
	}
}
