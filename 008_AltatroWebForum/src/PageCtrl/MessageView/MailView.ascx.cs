namespace Altatro.WebForum.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		MailView：一封邮件的全部内容。
	/// </summary>
	public class MailView : System.Web.UI.UserControl
	{
		private Mail item = null;

		/// <summary>
		/// Must be set before DataBind: the markup binds to it.
		/// </summary>
		public Mail ThisMail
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
