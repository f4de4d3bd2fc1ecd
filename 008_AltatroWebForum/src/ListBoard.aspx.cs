/*
 * Shows the boards of one board class, chosen by the BoardClassID query value, and passes that id
 * to the location bar. RegisterNumber and OnlineUsersNumber give the page live counts of
 * registered and online users.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Altatro.InterService;

using Altatro.Components;


using Altatro.WebForum.PageCtrl;

namespace Altatro.WebForum
{
	public class ListBoard : System.Web.UI.Page
	{
		protected LocationBar locationBar;
		protected AfrDataList classList;

		private int boardClassID=-1;

		Hashtable boardClassHash=new Hashtable();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An empty value skips parsing, and a missing or non-numeric value makes int.Parse
			// throw, which is swallowed, so in all three cases the id stays -1 ("?BoardClassID=3"
			// gives 3, "abc" gives -1).
			if(Request["BoardClassID"]!="")
			{
				try
				{
					boardClassID=int.Parse(Request["BoardClassID"]);
				}
				catch
				{
				}
			}
			locationBar.BoardClassID=boardClassID;
			Class_DataBind();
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
		}

		private void Class_DataBind()
		{
			classList.DataSource=
				new BoardService().ListBoard(boardClassID);
			classList.DataBind();
		}

		/// <summary>
		/// Each read makes a new service call; nothing is cached between reads.
		/// </summary>
		protected int RegisterNumber
		{
			get
			{
				return new RegUserService().CountRegUser();
			}
		}

		protected int OnlineUsersNumber
		{
			get
			{
				return new OnlineUserService(
					Application).CountOnlineUser();
			}
		}
	}
}
