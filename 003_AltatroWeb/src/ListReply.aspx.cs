/*
 * Lists the replies of one topic, sorted into three groups. Page_Load requires a numeric TopicID
 * and sends the browser to an error page if it is missing or unparsable. ReplyDataBind renders
 * each reply with a ReplyRowView and places it in the today, recent or past container. The TopicID
 * property exposes the parsed ID to the markup.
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
	using Altatro.Web.PageCtrl.MessageView;
	/// <summary>
	/// 回复列表页面的代码后置类。
	/// </summary>
	public class ListReply : Page
	{
		protected HtmlContainerControl pastReplysDiv;
		protected HtmlContainerControl recentReplysDiv;
		protected HtmlContainerControl todayReplysDiv;

		/// <summary>
		/// Stays -1 unless the query value parses.
		/// </summary>
		private int topicID = -1;

		// 页面的加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect with endResponse true stops the request, so ReplyDataBind is never reached
			// without an ID.
			if (Request["TopicID"] == null)
				Response.Redirect("/Altatro/Error/ListReplyError.htm", true);
			else
			{
				try
				{
					topicID = int.Parse(Request["TopicID"]);
				}
				catch
				{
					Response.Redirect("/Altatro/Error/ListReplyError.htm", true);
					// The return keeps ReplyDataBind from running after a parse failure.
					return;
				}
				ReplyDataBind();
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
		}
		#endregion

		private void ReplyDataBind()
		{
			pastReplysDiv.Controls.Clear();
			recentReplysDiv.Controls.Clear();
			todayReplysDiv.Controls.Clear();
			ReplyService rs = new ReplyService();
			Reply[] replyList = rs.ListReply(topicID);
			for (int i = 0; i < replyList.Length; i ++)
			{
				ReplyRowView newReplyRowView_ascx = (ReplyRowView)LoadControl("/Altatro/PageCtrl/MessageView/ReplyRowView.ascx");
				newReplyRowView_ascx.ThisReply = replyList[i];
				newReplyRowView_ascx.DataBind();
				// "Today" is tested first, so a reply counted as today's never falls into the
				// recent group. Anything matching neither check goes to past.
				if (CommonService.IsTodayMessage(replyList[i].PostTime))
					todayReplysDiv.Controls.Add(newReplyRowView_ascx);
				else if (CommonService.IsRecentMessage(replyList[i].PostTime))
					recentReplysDiv.Controls.Add(newReplyRowView_ascx);
				else
					pastReplysDiv.Controls.Add(newReplyRowView_ascx);
			}
		}

		protected int TopicID
		{
			get
			{
				return topicID;
			}
		}
	}
}
