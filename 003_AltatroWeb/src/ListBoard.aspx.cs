/*
 * Builds the forum board list page. An optional BoardClassID narrows the page to one class, and -1
 * means every class. BoardClass_DataBind creates one BoardClassView per class and records it in
 * boardClassHash by class ID. Board_DataBind then puts a BoardView for each board into its class
 * view's BoardDiv, so it must run second. OnlineUsers_DataBind reads the shared online table,
 * shows signed-in names as links and counts guests.
 */
namespace Altatro.Web
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Altatro.Classes.Forum;
	using Altatro.InterService;
	using Altatro.Web.PageCtrl;
	/// <summary>
	/// 论坛版块列表页面的代码后置类。
	/// </summary>
	public class ListBoard : Page
	{
		protected LocationBar locationBar;
		protected HtmlContainerControl boardClassDiv;
		protected HtmlContainerControl onlineUsersDiv;

		/// <summary>
		/// -1 means no class filter. It stays -1 when the query value is empty or not a number.
		/// </summary>
		private int boardClassID = -1;

		/// <summary>
		/// 关联哈希表，以论坛类别编号为关键字，保存论坛类别视图控件实例
		/// </summary>
		private Hashtable boardClassHash = new Hashtable();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An empty value skips parsing. A missing value (null) or non-numeric text makes
			// int.Parse throw, the empty catch swallows it, and the ID stays -1.
			if (Request["BoardClassID"] != "")
			{
				try
				{
					boardClassID = int.Parse(Request["BoardClassID"]);
				}
				catch
				{}
			}
			locationBar.BoardClassID = boardClassID;
			// The order matters: Board_DataBind looks up the class views that BoardClass_DataBind
			// stored in boardClassHash.
			BoardClass_DataBind();
			Board_DataBind();
			OnlineUsers_DataBind();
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

		private void BoardClass_DataBind()
		{
			boardClassDiv.Controls.Clear();
			BoardClassService bcs = new BoardClassService();
			BoardClass[] boardClassList = bcs.List(boardClassID);
			for (int i = 0; i < boardClassList.Length; i ++)
			{
				// With a class selected, any class whose UniqueID differs is skipped, even though
				// List already received the ID. With -1 every class is rendered.
				if (boardClassID != -1 && boardClassList[i].UniqueID != boardClassID)
					//当启用单一论坛类别视图时
					continue;
				BoardClassView newBoardClassView_ascx = (BoardClassView)LoadControl("/Altatro/PageCtrl/BoardClassView.ascx");
				newBoardClassView_ascx.ThisBoardClass = boardClassList[i];
				// Hashtable.Add throws ArgumentException if two classes share a UniqueID.
				boardClassHash.Add(boardClassList[i].UniqueID, newBoardClassView_ascx);
				newBoardClassView_ascx.DataBind();
				boardClassDiv.Controls.Add(newBoardClassView_ascx);
			}
		}

		private void Board_DataBind()
		{
			BoardService bs = new BoardService();
			Board[] boardList = bs.List(boardClassID);
			for (int i = 0; i < boardList.Length; i ++)
			{
				if (boardClassID != -1 && boardList[i].BoardClassID != boardClassID)
					//当启用单一论坛类别视图时
					continue;
				BoardView newBoardView_ascx = (BoardView)LoadControl("/Altatro/PageCtrl/BoardView.ascx");
				newBoardView_ascx.ThisBoard = boardList[i];
				newBoardView_ascx.DataBind();
				int newBoardClassID = boardList[i].BoardClassID;
				((BoardClassView)boardClassHash[newBoardClassID]).BoardDiv.Controls.Add(newBoardView_ascx);
			}
		}

		/// <summary>
		/// 获取当前的注册用户总人数
		/// </summary>
		protected int RegisterNumber
		{
			get
			{
				// Each read of the property makes a new service call, so every use in markup
				// counts again.
				return new CommonService().CountRegUserNumber();
			}
		}

		/// <summary>
		/// 获取当前的在线人数
		/// </summary>
		protected int OnlineUsersNumber
		{
			get
			{
				// The table is null until some session has started, so 0 is shown then. Otherwise
				// the count is the number of distinct addresses, guests included.
				if (Application[Global.KEY_ONLINEUSERS] == null)
					return 0;
				return ((Hashtable)Application[Global.KEY_ONLINEUSERS]).Count;
			}
		}

		private void OnlineUsers_DataBind()
		{
			onlineUsersDiv.Controls.Clear();
			Hashtable cachedOnlineUsers = (Hashtable)Application[Global.KEY_ONLINEUSERS];
			int GuestNumber = 0;
			// Session_Start, Session_End and the sign-in pages change the table under the same lock.
			Application.Lock();
			// An entry of "" counts as a guest. Any other value becomes a link to that user's info
			// page, followed by a full-width comma separator.
			foreach (String thisUserName in cachedOnlineUsers.Values)
				if (thisUserName.Equals(""))
					//来宾用户
					GuestNumber ++;
				else
				{
					HtmlAnchor newOnlineUserHref = new HtmlAnchor();
					newOnlineUserHref.InnerText = thisUserName;
					newOnlineUserHref.HRef = "/Altatro/User/UserInfo.aspx?UserName=" + thisUserName;
					onlineUsersDiv.Controls.Add(newOnlineUserHref);
					onlineUsersDiv.Controls.Add(new LiteralControl("，"));
				}
			Application.UnLock();
			// "N0" formats the number with group separators and no decimals, e.g. 1234 becomes
			// "1,234" under an en-US culture.
			onlineUsersDiv.Controls.Add(new LiteralControl("来宾 (" + GuestNumber.ToString("N0") + ")"));
		}
	}
}
