/*
 * Prev, next and go-to controls that drive an AfrDataList given through CtrlDataList. The current
 * page number and page count are mirrored into view state, and every handler that moves the list
 * copies its PageNo back afterward so the two stay in step.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Components;

namespace Altatro.WebForum.PageCtrl
{
	public class PagingCtrl : System.Web.UI.UserControl
	{
		protected Altatro.Components.AfrDataList afrDataList=null;
		protected System.Web.UI.HtmlControls.HtmlInputImage prev;
		protected System.Web.UI.HtmlControls.HtmlInputImage next;
		protected System.Web.UI.HtmlControls.HtmlInputText pageNo;
		protected System.Web.UI.HtmlControls.HtmlInputButton goTo;

		private const string VK_PageNo="PageNo";
		private const string VK_PageCount="PageCount";

		/// <summary>
		/// Reads 0 until Page_Load or a handler first stores a value.
		/// </summary>
		public int PageNo
		{
			get
			{
				if(this.ViewState[VK_PageNo]==null)return 0;
				else return (int)this.ViewState[VK_PageNo];
			}
			set{this.ViewState[VK_PageNo]=value;}
		}

		public int PageCount
		{
			get
			{
				if(this.ViewState[VK_PageCount]==null)return 0;
				else return (int)this.ViewState[VK_PageCount];
			}
			set{this.ViewState[VK_PageCount]=value;}
		}


		/// <summary>
		/// Requires CtrlDataList to be set before this Load runs; a null list makes these reads
		/// throw.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PageNo=afrDataList.PageNo;
			PageCount=afrDataList.PageCount;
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
			prev.ServerClick+=new ImageClickEventHandler(Prev_ServerClick);
			next.ServerClick+=new ImageClickEventHandler(Next_ServerClick);
			goTo.ServerClick+=new EventHandler(Go_ServerClick);

		}

		public AfrDataList CtrlDataList
		{
			get{return this.afrDataList;}
			set{this.afrDataList=value;}
		}

		private void Prev_ServerClick(object sender, ImageClickEventArgs e)
		{
			afrDataList.PrevPage();
			PageNo=afrDataList.PageNo;
		}

		private void Next_ServerClick(object sender, ImageClickEventArgs e)
		{
			afrDataList.NextPage();
			PageNo=afrDataList.PageNo;
		}

		/// <summary>
		/// Input that int.Parse rejects, such as empty text or "x", leaves the list untouched; "3"
		/// sets PageNo to 3 and rebinds before the number is copied back.
		/// </summary>
		private void Go_ServerClick(object sender, EventArgs e)
		{
			try
			{
				afrDataList.PageNo=Int32.Parse(pageNo.Value);
			}
			catch
			{
				return;
			}
			afrDataList.DataBind();
			PageNo=afrDataList.PageNo;
		}

	}
}
