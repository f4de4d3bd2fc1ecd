namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		ReplyView：一条回复的全部内容。
	/// </summary>
	public class ReplyView : System.Web.UI.UserControl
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
