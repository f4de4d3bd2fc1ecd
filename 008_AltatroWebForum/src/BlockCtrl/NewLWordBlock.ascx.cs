/*
 * Lists leave-word entries. On every load the DataList is bound to whatever
 * LeaveWordService.ListLWord returns for the MaxRecord limit. That limit is kept in view state, so
 * a value set by the host page survives post backs.
 */
namespace Altatro.WebForum.BlockCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		NewLWordBlock 的摘要说明。
	/// </summary>
	public class NewLWordBlock : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList newLWordDataList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			NewLWord_DataBind();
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

		/// <summary>
		/// Reads 4 while unset. The setter stores negatives as 0, so setting -3 and then reading
		/// gives 0.
		/// </summary>
		public int MaxRecord
		{
			get
			{
				if(this.ViewState["MaxRecord"] == null)
					return 4;
				else
					return (int)this.ViewState["MaxRecord"];
			}
			set
			{
				this.ViewState["MaxRecord"] = value<0?0:value;
			}
		}

		private void NewLWord_DataBind()
		{
			this.newLWordDataList.DataSource = (new Altatro.InterService.LeaveWordService()).ListLWord(MaxRecord);
			this.newLWordDataList.DataBind();
		}
	}
}
