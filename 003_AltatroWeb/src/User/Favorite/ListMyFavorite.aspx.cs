/*
 * Lists the current user's favorite topics as FavoriteRowView rows and removes the checked ones.
 * Page_Load rebuilds the rows on every request, postbacks included, so the rows and their topics
 * exist again before the delete handler walks them and reads each check box. A successful removal
 * redirects to a confirmation page. A failure writes the error message into the response.
 */
namespace Altatro.Web.User.Favorite
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using Altatro.Classes.User;
	using Altatro.Classes.Message;
	using Altatro.InterService;
	using System.Web.UI;
	using Altatro.Web.PageCtrl.MessageView;
	using Altatro.Web.PageCtrl;
	using System.Web.SessionState;


	/// <summary>
	///		ListMyFavorite 的摘要说明。
	/// </summary>
	public class ListMyFavorite : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlContainerControl topicsDiv;
		protected System.Web.UI.HtmlControls.HtmlInputImage delete;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Favorite_DataBind();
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
			this.delete.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Delete_ServerClick);
		}
		#endregion

		private void Favorite_DataBind()
		{
			// Cleared first so that binding again does not stack duplicate rows.
			topicsDiv.Controls.Clear();

			Topic[] topics = new FavoriteService().List();

			for (int i=0; i < topics.Length; i++)
			{
				FavoriteRowView ctrl = (FavoriteRowView) LoadControl("/Altatro/PageCtrl/MessageView/FavoriteRowView.ascx");
				ctrl.ThisTopic = topics[i];
				ctrl.DataBind();
				topicsDiv.Controls.Add(ctrl);
			}
		}

		private void Delete_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ArrayList uniqueIDs = new ArrayList();

			// The foreach casts every child to FavoriteRowView, so topicsDiv must hold only such
			// rows, as Favorite_DataBind ensures.
			foreach (FavoriteRowView ctrl in topicsDiv.Controls)
			{
				if (ctrl.IsChecked)
				{
					uniqueIDs.Add(ctrl.ThisTopic.UniqueID);
				}
			}

			try
			{
				// ToArray with typeof(int) yields an int[]; when nothing is checked, an empty
				// array is passed to the service.
				new FavoriteService().RemoveTopic((int[]) uniqueIDs.ToArray(typeof(int)));
			}
			catch (Exception except)
			{
				Response.Write(except.Message);
				return;
			}

			Response.Redirect("./RemoveTopicOK.htm", true);
		}
	}
}
