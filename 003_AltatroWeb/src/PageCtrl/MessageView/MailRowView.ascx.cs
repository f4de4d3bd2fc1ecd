/*
 * One row in the mail list. The page assigns ThisMail before binding and later reads IsChecked to
 * gather the IDs of the mail to delete.
 */
namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		MailRowView 的摘要说明。
	/// </summary>
	public class MailRowView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox checkBox;
		private Mail mail = null;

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

		public Mail ThisMail
		{
			get
			{
				return mail;
			}
			set
			{
				mail = value;
			}
		}

		/// <summary>
		/// Read by the delete handler after postback values are loaded, so it reflects the box the
		/// user ticked.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return checkBox.Checked;
			}
		}
	}
}
