/*
 * Confirmation page shown after a reply is posted. It reads BoardID and TopicID from the request
 * and exposes them to the markup through the matching properties. If either value is missing or
 * not an integer, the visitor is sent to the board list.
 */
namespace Altatro.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class PostNewReplyOK : System.Web.UI.Page
	{
		/// <summary>
		/// Both fields hold -1 until Page_Load parses the request values.
		/// </summary>
		private int boardID=-1,topicID=-1;

		// properties
		protected int BoardID
		{	
			get { return boardID; }
		}

		protected int TopicID
		{	
			get { return topicID; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["BoardID"]==null || Request["TopicID"]==null)
				Response.Redirect("/Altatro/ListBoard.aspx",true);
			else
			{
				//前面用IsNumeric检验的话，Request["TopicID"]其实还是会抛出异常
				//实验的时候，该异常被调试器捕获，但是现实世界却也还是另一回事
				//所以，又加上一道陷阱，当心啊
				try
				{
					// A value such as "abc", or one outside the int range, makes int.Parse throw,
					// and the catch below redirects.
					boardID=int.Parse(Request["BoardID"]);
					topicID=int.Parse(Request["TopicID"]);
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
