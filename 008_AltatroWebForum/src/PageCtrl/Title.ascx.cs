/*
 * Header control that reports whether either of two downloadable archives in the site root changed
 * within the last seven days, comparing each file's last write time with the current local time.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace Altatro.WebForum.PageCtrl
{
	public class Title : System.Web.UI.UserControl
	{
		protected bool SourceIsNew
		{
			get
			{
				FileInfo fileInfo=
					new FileInfo(Server.MapPath("~/Altatro.rar"));
				// A missing file counts as not new; otherwise a file written 6 days ago gives true
				// and one written 8 days ago gives false.
				if(!fileInfo.Exists)return false;
				TimeSpan lasttime=
					DateTime.Now - fileInfo.LastWriteTime;
				return (lasttime <= TimeSpan.FromDays(7));
			}
		}

		protected bool DevDocIsNew
		{
			get
			{
				FileInfo fileInfo=
					new System.IO.FileInfo(Server.MapPath("~/DevDoc.rar"));
				if(!fileInfo.Exists)return false;
				TimeSpan lasttime=
					DateTime.Now - fileInfo.LastWriteTime;
				return (lasttime <= TimeSpan.FromDays(7));			
			}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web 窗体设计器生成的代码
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
		}
		#endregion
	}
}
