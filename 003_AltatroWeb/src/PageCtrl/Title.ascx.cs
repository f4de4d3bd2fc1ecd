/*
 * A header control with two flags that tell whether the source archive or the documentation
 * archive in the site root was written within the last seven days. Each read maps the virtual path
 * and checks the file on disk again, and a missing file counts as not new.
 */
namespace Altatro.Web.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;

	/// <summary>
	///		Title 的摘要说明。
	/// </summary>
	public class Title : System.Web.UI.UserControl
	{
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


		protected bool SourceIsNew
		{
			get
			{
				FileInfo file = new FileInfo(Server.MapPath("~/Altatro.rar"));
				if (! file.Exists)
				{
					return false;
				}
				else
				{
					// Measured against local time: a file written 6 days 23 hours ago counts as
					// new, and one written 7 days 1 hour ago does not.
					return ((System.DateTime.Now - file.LastWriteTime) <= System.TimeSpan.FromDays(7));
				}
			}
		}

		protected bool DevDocIsNew
		{
			get
			{
				FileInfo file = new FileInfo(Server.MapPath("~/DevDoc.rar"));
				if (!file.Exists)
				{         
					return false;
				}
				else
				{
					return ((System.DateTime.Now - file.LastWriteTime) <= System.TimeSpan.FromDays(7));
				}
			}
		}
	}
}
