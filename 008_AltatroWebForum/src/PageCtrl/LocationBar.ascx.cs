/*
 * Holds the board class and board for a location bar. Setting BoardID also looks up its class
 * through CommonService. The name properties ask the service afresh on every read, with nothing
 * cached.
 */
namespace Altatro.WebForum.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.Forum;
	using Altatro.InterService;
	
	/// <summary>
	///		LocationBar 的摘要说明。
	/// </summary>
	public class LocationBar : System.Web.UI.UserControl
	{
		private int boardClassID = 0, boardID = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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

		public int BoardClassID
		{
			get
			{
				return boardClassID;
			}
			set
			{
				// Zero and negatives are stored as 0, e.g. -5 becomes 0.
				boardClassID = value>0?value:0;
			}
		}

		public string BoardClassName
		{
			get
			{
				CommonService commService = new CommonService();
				return commService.GetBoardClassName(boardClassID);
			}
		}

		public int BoardID
		{
			get
			{
				return boardID;
			}
			set
			{
				boardID = value>0?value:0;
				CommonService commService = new CommonService();
				// The class lookup receives value as given and replaces any BoardClassID set
				// earlier, so set BoardClassID after BoardID to override it.
				boardClassID = commService.GetBoardClassID(value);
			}
		}

		public string BoardName
		{
			get
			{
				CommonService commService = new CommonService();
				return commService.GetBoardName(boardID);
			}
		}
	}
}
