/*
 * Signs the visitor out through RegUserService and marks the client address as guest ("") in the
 * shared online table under the application lock. The entry stays, so the address still counts as
 * online.
 */
namespace Altatro.Web.User
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.InterService;
	/// <summary>
	/// 用户退出页面的代码后置类。
	/// </summary>
	public class Logout : Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			RegUserService rus = new RegUserService();
			rus.Logout();
			Hashtable cachedOnlineUsers = (Hashtable)Application[Global.KEY_ONLINEUSERS];
			Application.Lock();
			if (cachedOnlineUsers != null)
				cachedOnlineUsers[Request.UserHostAddress] = "";
			Application.UnLock();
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
	}
}
