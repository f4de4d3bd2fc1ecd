/*
 * A pager that keeps its record count, page number and page size in view state so they survive
 * postbacks. It calls back into its host through the PageMethod delegate, passing a start offset
 * and a page size. The host must assign PageMethod on every request before the button events fire,
 * as ListMyTopic does in Page_Load. Prev and Next move one page and stay within the valid range;
 * Go jumps to the typed page number.
 */
namespace Altatro.Web.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		PagingCtrl 的摘要说明。
	/// </summary>
	public class PagingCtrl : System.Web.UI.UserControl
	{
		#region 页面绑定方法
		/// <summary>
		/// The host implements this signature: startPos is a zero-based record offset, and pageSize
		/// is the number of records to show.
		/// </summary>
		public delegate void PageDataBind(int startPos, int pageSize);
		public PageDataBind PageMethod;
		#endregion

		protected System.Web.UI.HtmlControls.HtmlInputImage prev;
		protected System.Web.UI.HtmlControls.HtmlInputImage next;
		protected System.Web.UI.HtmlControls.HtmlInputText pageNo;
		protected System.Web.UI.HtmlControls.HtmlInputButton go;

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
			this.prev.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Prev_ServerClick);
			this.next.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Next_ServerClick);
			this.go.ServerClick += new System.EventHandler(this.Go_ServerClick);

		}
		#endregion

		#region 参数
		public int RecordCount
		{
			get
			{
				if (ViewState["RecordCount"] == null)
				{
					return 0;
				}
				return (int) ViewState["RecordCount"];
			}
			set
			{
				// Negative counts are ignored and the previous value is kept.
				if (value < 0)
				{
					return;
				}
				ViewState["RecordCount"] = value;
				ViewState.Remove("PageCount");
			}
		}

		public int PageNo
		{
			get
			{
				if (ViewState["PageNo"] == null)
				{
					return 1;
				}
				return (int) ViewState["PageNo"];
			}
			set
			{
				if (value < 1)
				{
					return;
				}
				ViewState["PageNo"] = value;
			}
		}

		public int PageSize
		{
			get
			{
				if (ViewState["PageSize"] == null)
				{
					// Defaults to 40 records per page. A size of 0 is accepted, and PageCount then
					// reports a single page.
					return 40;
				}
				return (int) ViewState["PageSize"];
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				ViewState["PageSize"] = value;
				ViewState.Remove("PageCount");
			}
		}

		public int PageCount
		{
			get
			{
				// Cached in view state until RecordCount or PageSize is set again.
				if (ViewState["PageCount"] != null)
				{
					return (int) ViewState["PageCount"];
				}
				if (RecordCount <= 0 || PageSize <= 0)
				{
					return 1;
				}
				// Ceiling division: 95 records at 40 per page gives 2 full pages with 15 left
				// over, so 3 pages.
				int pageCount = RecordCount / PageSize;
				if (RecordCount % PageSize != 0)
				{
					++pageCount;
				}
				ViewState["PageCount"] = pageCount;
				return pageCount;
			}
		}

		public int StartPos
		{
			get
			{
				// Zero-based offset of the first record: page 3 at 40 per page starts at 80.
				return (PageNo - 1) * PageSize;
			}
		}
		#endregion

		#region 事件响应
		private void TurnNextPage(int step)
		{
			// The PageNo setter ignores values below 1, so stepping back from page 1 leaves it at
			// 1. The upper check pulls a step past the last page back to PageCount.
			PageNo += step;
			if (PageNo < 1)
			{
				PageNo = 1;
			}
			else if (PageNo > PageCount)
			{
				PageNo = PageCount;
			}
		}

		private void Prev_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TurnNextPage(-1);
			PageMethod(StartPos, PageSize);
		}

		private void Next_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TurnNextPage(1);
			PageMethod(StartPos, PageSize);
		}

		private void Go_ServerClick(object sender, System.EventArgs e)
		{
			try
			{
				// Text that does not parse ends the handler without rebinding. A parsed number
				// below 1 is dropped by the setter, so the current page is bound again. A parsed
				// number above PageCount is not checked here.
				PageNo = Int32.Parse(pageNo.Value);
			}
			catch
			{
				return;
			}
			PageMethod(StartPos, PageSize);
		}
		#endregion
	}
}
