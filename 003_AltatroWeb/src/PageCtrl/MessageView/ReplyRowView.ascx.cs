namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		ReplyRowView：回复列表中的一行（标题、作者、时间）。
	/// </summary>
	public class ReplyRowView : System.Web.UI.UserControl
	{
		private Reply item = null;

		/// <summary>
		/// Must be set before DataBind: the markup binds to it.
		/// </summary>
		public Reply ThisReply
		{
			get
			{
				return item;
			}
			set
			{
				item = value;
			}
		}
	}
}
