/*
 * Keeps a board class ID and a board ID, each held at zero or above, and turns them into display
 * names through CommonService each time a name is read. Setting BoardID also looks up BoardClassID
 * and overwrites it, so if both are assigned, BoardID must come last.
 */
namespace Altatro.Web.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.InterService;

	/// <summary>
	///		LocationBar 的摘要说明。
	/// </summary>
	public class LocationBar : System.Web.UI.UserControl
	{
		private int boardClassID = 0;
		private int boardID = 0;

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

		public int BoardClassID
		{
			get
			{
				return boardClassID;
			}
			set
			{
				// Zero or negative values are stored as 0.
				boardClassID = value > 0 ? value : 0;
			}
		}

		public string BoardClassName
		{
			get
			{
				// No caching: every read makes a new service call.
				return new CommonService().GetBoardClassName(boardClassID);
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
				boardID = value > 0 ? value : 0;
				// The class lookup is passed the raw value rather than the clamped one, so a
				// negative ID still reaches the service.
				boardClassID = new CommonService().GetBoardClassID(value);
			}
		}

		public string BoardName
		{
			get
			{
				return new CommonService().GetBoardName(boardID);
			}
		}
	}
}
