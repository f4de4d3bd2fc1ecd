/*
 * One row of a favourites list. The host sets ThisFavorite before ThisTopic or Level are read,
 * since both go through it. IsChecked reports the row's check box, and the level link stores the
 * level picked in selectLevel for the current visitor, then reloads the page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Altatro.Classes;
using Altatro.Classes.Message;
using Altatro.Classes.User;

namespace Altatro.WebForum.PageCtrl.MessageView
{
	/// <summary>
	///		FavoriteRowView 的摘要说明。
	/// </summary>
	public class FavoriteRowView : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox isChecked;
		protected System.Web.UI.HtmlControls.HtmlSelect selectLevel;
		protected System.Web.UI.HtmlControls.HtmlAnchor putLevel;
		private Favorite favorite = null; 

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
			this.putLevel.ServerClick += new System.EventHandler(this.PutLevel_ServerClick);
		}
		#endregion

		public Favorite ThisFavorite
		{
			get
			{
				return this.favorite;
			}
			set
			{
				this.favorite = value;
			}
		}
		
		public Topic ThisTopic
		{
			get
			{
				return this.favorite.FavoriteTopic;
			}
		}

		public FavoriteLevel Level
		{
			get
			{
				return this.favorite.Level;
			}
		}

		public bool IsChecked
		{
			get
			{
				return this.isChecked.Checked;
			}
		}
		private void PutLevel_ServerClick(object sender, System.EventArgs e)
		{
			(new Altatro.InterService.FavoriteService()).PutFavoriteLevel(Visitor.Current.UserName, this.ThisTopic.UniqueID, (FavoriteLevel)Enum.Parse(typeof(FavoriteLevel), this.selectLevel.Value, false));
			// Redirecting to the same URL reloads the list, so it shows the new level.
			Response.Redirect(Request.Url.AbsoluteUri, true);
		}
	}
}
