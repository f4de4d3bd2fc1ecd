/*
 * Shows leave-word messages one page at a time and accepts new ones. LeaveWordDataBind fetches the
 * full list, gives its length to PagingCtrl, and renders only the current window. Page_Load binds
 * the window the pager currently points at and registers the same method as PageMethod, so the
 * pager can rebind with new positions. Post_ServerClick builds a LeaveWord from the current
 * visitor and the trimmed text, then sends the browser to an error or confirmation page.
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
	/// 留言纪录列表页面的代码后置类。
	/// </summary>
	public class ListLeaveWord : Page
	{
		protected PagingCtrl pagingCtrl;
		protected HtmlContainerControl leaveWordDiv;
		protected HtmlTextArea content;
		protected HtmlInputImage post;

		// 页面的加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			LeaveWordDataBind(pagingCtrl.StartPos, pagingCtrl.PageSize);
			pagingCtrl.PageMethod = new Altatro.Web.PageCtrl.PagingCtrl.PageDataBind(LeaveWordDataBind);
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
			this.post.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Post_ServerClick);
		}
		#endregion

		private void LeaveWordDataBind(int startPos, int pageSize)
		{
			leaveWordDiv.Controls.Clear();
			LeaveWordService lws = new LeaveWordService();
			LeaveWord[] leaveWordList = lws.List();
			pagingCtrl.RecordCount = leaveWordList.Length;
			// The window is [startPos, startPos + pageSize), clipped to the list. Example:
			// startPos 20, pageSize 10 and 25 records render indices 20 to 24.
			for (int i = startPos; i < startPos + pageSize && i < leaveWordList.Length; i ++)
			{
				LeaveWordView newLeaveWordView_ascx = (LeaveWordView)LoadControl("/Altatro/PageCtrl/MessageView/LeaveWordView.ascx");
				newLeaveWordView_ascx.ThisLeaveWord = leaveWordList[i];
				newLeaveWordView_ascx.DataBind();
				leaveWordDiv.Controls.Add(newLeaveWordView_ascx);
			}
		}

		private void Post_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LeaveWord leaveWord = new LeaveWord();
			leaveWord.FromUser = new RegUser(Visitor.Current);
			leaveWord.Content = new TextContent(content.Value.Trim());
			try
			{
				LeaveWordService lws = new LeaveWordService();
				lws.PostNew(leaveWord);
			}
			catch (Exception ex)
			{
				// Redirect with endResponse true ends the request at this point.
				Response.Redirect("/Altatro/Error/PostNewLeaveWordError.htm", true);
				Response.Write(ex.Message);
				return;
			}
			// The success redirect stays outside the try because Redirect(…, true) throws
			// ThreadAbortException, which catch (Exception) would otherwise intercept.
			Response.Redirect("./PostNewLeaveWordOK.htm", true);
		}
	}
}
