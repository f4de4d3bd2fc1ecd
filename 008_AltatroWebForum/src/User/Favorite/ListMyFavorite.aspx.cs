/*
 * Lists favorite topics from FavoriteService and removes the checked ones. Page_Load binds the
 * list on every request, postbacks included, so the delete handler walks the rows of that fresh
 * bind, gathers their topic ids, passes them to RemoveTopic in one call and redirects to a success
 * or error page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.User;
using Altatro.Classes.Message;
using Altatro.WebForum.PageCtrl.MessageView;
using Altatro.InterService;

using Altatro.Components;


namespace Altatro.WebForum.User.Favorite
{
	public class ListMyFavorite : System.Web.UI.Page
	{
		protected AfrDataList afrDataList;
		protected HtmlInputImage delete;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Favorite_DataBind();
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
			delete.ServerClick+=new ImageClickEventHandler(Delete_ServerClick);
		}

		private void Favorite_DataBind()
		{
			afrDataList.DataSource=
				new FavoriteService().ListFavorite();
			afrDataList.DataBind();
		}

		private void Delete_ServerClick(object sender, ImageClickEventArgs e)
		{
			ArrayList aList=new ArrayList();
			// Rows that are not FavoriteRowView are skipped; if rows with ids 14 and 30 are
			// checked the array is {14, 30}, and with none checked it is empty.
			foreach(Control c in afrDataList.Items)
			{
				FavoriteRowView r=c as FavoriteRowView;
				if(r!=null&&r.IsChecked)
					aList.Add(r.ThisTopic.UniqueID);
			}
			try
			{
				// ToArray(typeof(int)) needs every UniqueID to be a boxed int.
				new FavoriteService().RemoveTopic((int[])aList.ToArray(typeof(int)));
			}
			catch(Exception ex)
			{
				Response.Redirect("../../Error/RemoveTopicError.htm",true);
				Response.Write(ex.Message);
				Response.Write(ex.StackTrace);
				return;
			}
			Response.Redirect("./RemoveTopicOK.htm",true);
		}
	}
}
