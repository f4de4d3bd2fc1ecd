/*
 * Shows a single reply of a topic while paging through all of that topic's replies. Page_Load
 * parses ReplyID and TopicID and redirects to an error page if either is missing or invalid. On
 * the first request it moves the pager to the requested reply, and then it binds the reply at the
 * pager's start position. ReplyDataBind is also handed to the pager as its page method for later
 * page changes.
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
	using MessageView = Altatro.Web.PageCtrl.MessageView;

	public class ViewReply : System.Web.UI.Page
	{
		private int replyID, topicID;

		protected Altatro.Web.PageCtrl.PagingCtrl pagingCtrl;
		protected System.Web.UI.HtmlControls.HtmlContainerControl replyDiv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["ReplyID"]==null || Request["TopicID"]==null)
				Response.Redirect("/Altatro/Error/ViewReplyError.htm",true);
			else
			{
				//前面用IsNumeric检验的话，Request["TopicID"]其实还是会抛出异常
				//实验的时候，该异常被调试器捕获，但是现实世界却也还是另一回事
				//所以，又加上一道陷阱，当心啊
				try
				{
					replyID=int.Parse(Request["ReplyID"]);
					topicID=int.Parse(Request["TopicID"]);
				}
				catch(Exception)
				{
					Response.Redirect("/Altatro/Error/ViewReplyError.htm",true);
					return;
				}

				// Only the first request sets the page from ReplyID; postbacks keep whatever page
				// the pager already holds.
				if(!IsPostBack)
					InitPagingCtrl();

				pagingCtrl.PageMethod =new PagingCtrl.PageDataBind(ReplyDataBind);
				ReplyDataBind(pagingCtrl.StartPos,pagingCtrl.PageSize);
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
		}
		#endregion

		private void InitPagingCtrl()
		{
			
			Reply[] replies=new ReplyService().ViewReply(topicID);
			// PageNo advances with each reply and the loop stops on the match, so a ReplyID at
			// index 2 leaves page 3. With no match, PageNo ends at replies.Length, the last page.
			for(int i=0;i<replies.Length;i++)
			{
				pagingCtrl.PageNo=i+1;
				if(replies[i].UniqueID==replyID)
					break;
			}
			pagingCtrl.RecordCount=replies.Length;
		}

		private void ReplyDataBind(int startPos,int pageSize)
		{
			replyDiv.Controls.Clear();

			Reply[] replies=new ReplyService().ViewReply(topicID);
			// A topic with no replies leaves the reply area empty.
			if(replies.Length<=0)
				return;
			// The start position (one reply a page) is the array index, clamped to 0..Length-1.
			startPos=Math.Max(0,Math.Min(startPos,replies.Length-1));
			
			MessageView.ReplyView reply=(MessageView.ReplyView)LoadControl("/Altatro/PageCtrl/MessageView/ReplyView.ascx");
			reply.ThisReply=replies[startPos];
			reply.DataBind();
			replyDiv.Controls.Add(reply);
		}
	}
}
