/*
 * Code-behind for the default page. During OnInit it attaches Page_Load to the Load event, and
 * Page_Load does nothing, so the page renders only its markup.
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
	/// <summary>
	/// 缺省页面的代码后置类。
	/// </summary>
	public class Default : Page
	{
		// 页面的加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit runs, so Page_Load is attached by the time the
			// page lifecycle reaches Load.
			InitializeComponent();
			base.OnInit(e);
		}
		
		// 设计器所需的方法，请不要使用代码编辑器修改该方法
		// 它的内容
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
