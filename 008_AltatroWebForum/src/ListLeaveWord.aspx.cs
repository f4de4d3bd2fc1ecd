/*
 * Lists leave-word messages with paging and posts a new one. Page_Load binds the list on every
 * request, and the post button builds a LeaveWord from the current visitor and the trimmed text,
 * hands it to LeaveWordService, and redirects to a success or error page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.Message;
using Altatro.Classes.User;

using Altatro.InterService;

using Altatro.Components;


using Altatro.WebForum.PageCtrl;

namespace Altatro.WebForum
{
	public class ListLeaveWord : System.Web.UI.Page
	{
		protected PagingCtrl pagingCtrl;
		protected AfrDataList afrDataList;
		protected HtmlTextArea content;
		protected HtmlInputImage post;

		private void Page_Load(object sender, System.EventArgs e)
		{
			LeaveWordDataBind();
		}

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

			post.ServerClick+=new ImageClickEventHandler(Post_ServerClick);
		}

		private void LeaveWordDataBind()
		{
			// Must be set here, in the page's Load, because PagingCtrl reads its data list in its
			// own Load, which runs after the page's.
			pagingCtrl.CtrlDataList=afrDataList;
			afrDataList.DataSource=
				new LeaveWordService().List();
			afrDataList.DataBind();
		}

		private void Post_ServerClick(object sender, ImageClickEventArgs e)
		{
			LeaveWord l=new LeaveWord();
			l.FromUser=
				new RegUser(Visitor.Current);
			l.Content=
				new TextContent(content.Value.Trim());

			try
			{
				new LeaveWordService().PostNew(l);
			}
			catch(Exception ex)
			{
				Response.Redirect("Error/PostNewLeaveWordError.htm",true);
				Response.Write(ex.Message);
				return;
			}
			Response.Redirect("PostNewLeaveWordOK.htm",true);
		}
	}
}
