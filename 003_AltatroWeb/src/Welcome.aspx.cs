/*
 * Welcome page whose only logic is CountRegUser, which asks CommonService for the number of
 * registered users.
 */
namespace Altatro.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Altatro.InterService;

	public class Welcome : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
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

		//properties
		protected int CountRegUser
		{
			get 
			{ 
				// Every read of the property makes a new service call; the count is not cached in
				// the page.
				return new CommonService().CountRegUserNumber(); 
			}
		}
	}
}
