/*
 * Shows the content of a single topic. DataBind checks the content type: text content gets a
 * TextContentView that is loaded, bound and added to contentViewSpan. A missing topic or missing
 * content produces an inline notice instead, and vote content adds nothing here.
 */
namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.Forum;
	using Altatro.Classes.Message;

	/// <summary>
	///		TopicView 的摘要说明。
	/// </summary>
	public class TopicView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlContainerControl contentViewSpan;
		private Topic topic = null;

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
		}
		#endregion

		public Topic ThisTopic
		{
			get
			{
				return topic;
			}
			set
			{
				topic = value;
			}
		}

		public override void DataBind()
		{
			base.DataBind();
			
			// Writes a fixed notice into the span and stops, without adding any child control.
			if (topic == null || topic.Content == null)
			{
				contentViewSpan.InnerHtml = "主题对象或Content属性为空，无法读取内容视图";
				return;
			}

			if (topic.Content is VoteContent)
			{   
                return;
			}

			// Any content that is not a VoteContent is cast to TextContent. The child is loaded by
			// absolute virtual path and bound before it is added, so its DataBind runs with
			// ThisContent already set.
			TextContentView ctrl = (TextContentView) LoadControl("/Altatro/PageCtrl/MessageView/TextContentView.ascx");
			ctrl.ThisContent = (TextContent) topic.Content;
			ctrl.DataBind();
			contentViewSpan.Controls.Add(ctrl);
		}

	}
}
