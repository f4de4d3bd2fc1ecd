/*
 * Confirmation page shown after a new topic is posted. It parses BoardID from the request for the
 * markup and redirects to the board list when the value is absent or not an integer.
 */
namespace Altatro.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class PostNewTopicOK : System.Web.UI.Page
	{
		/// <summary>
		/// Holds -1 until Page_Load parses the query value; the BoardID property returns it.
		/// </summary>
		private int boardID=-1;
		
		//properties
		protected int BoardID
		{	
			get { return boardID; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["BoardID"]==null)
				Response.Redirect("/Altatro/ListBoard.aspx",true);
			else
			{
				try
				{
					boardID=int.Parse(Request["BoardID"]);
				}
				catch(Exception)
				{
					Response.Redirect("/Altatro/ListBoard.aspx",true);
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
