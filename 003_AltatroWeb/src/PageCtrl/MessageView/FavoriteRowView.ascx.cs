/*
 * One row in the favorites list. The page sets ThisTopic, the row shows the topic together with
 * the name of its board, and the page later reads IsChecked to collect the rows to remove.
 */
namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;
	using Altatro.InterService;

	/// <summary>
	///		FavoriteRowView 的摘要说明。
	/// </summary>
	public class FavoriteRowView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox checkBox;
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

		protected string BoardName
		{
			get
			{
				// Looked up from the topic's board ID on each read, so ThisTopic must be set
				// before the row is bound.
				return new CommonService().GetBoardName(topic.BoardID);
			}
		}

		public bool IsChecked
		{
			get
			{
				// Holds the posted check box state once postback data has been loaded.
				return checkBox.Checked;
			}
		}
	}
}
